// The directory attributes an imported user's name is made of (not in the code; written from
// UserDirectoryImportTemplate.addDirectoryUser).
namespace DirectoryHelper.ImportManager
{
    public enum UserNameTemplate
    {
        /// <summary>cn</summary>
        CommonName,
        /// <summary>sAMAccountName</summary>
        sAMAccountName,
        /// <summary>sn</summary>
        SN,
        /// <summary>"sn, givenName"</summary>
        SNGN,
    }
}

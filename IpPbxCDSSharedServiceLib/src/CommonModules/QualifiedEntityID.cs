using System;


namespace IpPbxCDSSharedServiceLib.CommonModules
{
    /// <summary>
    /// The numbers are explicit. User and Group are the only types the authorization manager builds
    /// or checks.
    /// </summary>
    [Serializable()]
    public enum QualilifiedEntityType
    {
        /// <summary>
        /// JTAPI like object id for peer devices: A simple user   
        /// </summary>
        User = 0,
        
        /// <summary>
        /// Presence server object group identifier.
        /// </summary>
        Group = 1,

        /// <summary>
        /// Global entry i.e. not personal entry / phonebook entry in RVC, JTAPI address identifier object type
        /// </summary>
        GlobalPhoneBookEntry = 2,

        /// <summary>
        /// Personal phone book entry in RVC this corresponds to JTAPI Terminal identifier object type
        /// </summary>
        PersonalPhoneBookentry = 3,

        /// <summary>
        /// Reserved for later use
        /// </summary>
        Site = 4,

        /// <summary>
        /// This type is not used for configurations and shall not be utilized for any use for anything else than being the return value in error situations.        
        /// </summary>
        Unknown = 5,

        /// <summary>
        /// Email address
        /// </summary>
        UserEmailAddress = 6,

        /// <summary>
        /// Identifies the Bitmap of a user
        /// </summary>
        UserBitmap = 7
    }


    /// <summary>
    /// Checks whether a number is possibly a internal/ public/ external number, these autosets are temporary structures
    /// to implement peer to peer TAPI redirect without having to consult a third resource.
    /// </summary>
    [Serializable()]
    public enum  QualilifiedEntityNumberType
    {
        /// <summary>
        /// Zero is the default value of an uninitialized field, so such a number reads as Unknown.
        /// </summary>
        Unknown = 0,

        InternalNumber = 1,

        PublicNumber = 2,

        ExternalNumber = 3
    }
}

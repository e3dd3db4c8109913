using SWConfigDataSharedLib.Security;
using RenviLix.Security;
using RenviLix.Transport.Users;

namespace RenviLix.WebServices
{
    /// <summary>
    /// The password policy as the facades check it: passwords arrive encrypted (SCrypt DES),
    /// user entries are checked where their policy is on and they carry a new password (not the
    /// mask StringHide sends for an unchanged one). The rules are the shared library's.
    /// </summary>
    internal static class PasswordPolicy
    {
        public static void CheckPasswordPolicy(string userName, string password)
        {
            SWConfigDataSharedLib.Security.PasswordPolicy.CheckPasswordPolicy(userName, password);
        }

        public static void CheckPasswordPolicy(string userName, byte[] encryptedPassword)
        {
            CheckPasswordPolicy(userName, new SCrypt().DecryptDES(encryptedPassword));
        }

        public static void CheckPasswordPolicy(TUserEnum.TUserEntry entry)
        {
            if (entry == null || entry.m_PasswordPolicyEnabled == 0 || entry.m_IpPbxPassword_Is_Null
                || entry.m_IpPbxPassword == null || StringHide.IsHiddenStringDES(entry.m_IpPbxPassword))
                return;
            CheckPasswordPolicy(entry.m_Name, entry.m_IpPbxPassword);
        }

        public static void CheckPasswordPolicy(TUserEnum tEnum)
        {
            if (tEnum == null || tEnum.UsersEntries == null)
                return;
            foreach (TUserEnum.TUserEntry entry in tEnum.UsersEntries)
                CheckPasswordPolicy(entry);
        }
    }
}

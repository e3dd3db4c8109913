using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>
    /// Windows logon helpers: logs an account on (for impersonation) and splits an identity's
    /// name into user and domain.
    /// </summary>
    public static class Security
    {
        private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The identity of the account after a logon with the password; null when the logon
        /// fails or this system has no Windows logon.
        /// </summary>
        public static WindowsIdentity GetLogonUser(string userName, string domain, string password)
        {
            IntPtr token = IntPtr.Zero;
            try
            {
                if (!LogonUser(userName, domain, password, LOGON32_LOGON_NETWORK_CLEARTEXT, LOGON32_PROVIDER_DEFAULT, out token))
                    return null;
                return new WindowsIdentity(token);
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
            finally
            {
                if (token != IntPtr.Zero)
                {
                    try { CloseHandle(token); } catch (DllNotFoundException) { }
                }
            }
        }

        /// <summary>The account name without its domain ("DOMAIN\user" gives "user").</summary>
        public static string GetUserName(WindowsIdentity identity)
        {
            string name = identity.Name ?? string.Empty;
            int pos = name.IndexOf('\\');
            return pos < 0 ? name : name.Substring(pos + 1);
        }

        /// <summary>The domain of the account ("DOMAIN\user" gives "DOMAIN"; "" without one).</summary>
        public static string GetDomainName(WindowsIdentity identity)
        {
            string name = identity.Name ?? string.Empty;
            int pos = name.IndexOf('\\');
            return pos < 0 ? string.Empty : name.Substring(0, pos);
        }
    }
}

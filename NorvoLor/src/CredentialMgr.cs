using System.ComponentModel;
using System.Net;
using AdysTech.CredentialManager;

namespace NorvoLor
{
    public static class CredentialMgr
    {
        /// <summary>
        /// The target for which to get credentials.
        /// </summary>
        private const string CredentialTarget = "VelvodexMeeting";

        /// <summary>
        /// Reads credentials, i.e. username and password, from windows credential manager.
        /// </summary>
        /// <returns>If successful a tuple (username, password), otherwise null
        /// will be returned.</returns>
        public static System.Tuple<string, string> GetCredential()
        {
            var getCredendials = CredentialManager.GetCredentials(CredentialTarget, CredentialType.Generic);

            // No stored entry for the target means the caller must prompt.
            if (getCredendials == null)
            {
                return null;
            }

            return new System.Tuple<string, string>(getCredendials.UserName, getCredendials.Password);
        }

        /// <summary>
        /// Stores username and password in the windows credential manager.
        /// </summary>
        /// <param name="username">The user name to save.</param>
        /// <param name="password">The password to save.</param>
        /// <returns>True in case of success, false otherwise.</returns>
        public static bool SetCredentials(string username, string password)
        {
            NetworkCredential credentialsToSet = new NetworkCredential(username, password);

            try
            {
                // Only Win32Exception is caught. Other exceptions reach the caller.
                CredentialManager.SaveCredentials(CredentialTarget, credentialsToSet);
                return true;
            }
            catch (Win32Exception)
            {
                // error saving the credentials
                return false;
            }
        }

        /// <summary>
        /// Removes username and password from windows credential manager.
        /// </summary>
        /// <returns>True in case of success, false otherwise.</returns>
        public static bool RemoveCredentials()
        {
            try
            {
                // Any exception counts as a failure to remove.
                return CredentialManager.RemoveCredentials(CredentialTarget);
            }
            catch (System.Exception)
            {
                // error deleting the credentials
                return false;
            }
        }
    }
}

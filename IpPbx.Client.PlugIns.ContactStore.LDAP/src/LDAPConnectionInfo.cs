using System.DirectoryServices;

namespace IpPbx.Client.PlugIns.ContactStore.LDAP
{
    /// <summary>
    /// Connection settings for the directory; the defaults are empty strings and port 0, and
    /// callers must fill them before use.
    /// </summary>
    public class LDAPConnectionInfo
    {
        public LDAPConnectionInfo()
        {
            Username = string.Empty;
            Password = string.Empty;
            Host = string.Empty;
            Port = 0;
            BaseDN = string.Empty;
            // ServerBind is the only authentication flag set by default.
            Authentication = AuthenticationTypes.ServerBind;
            // This value is in milliseconds.
            ConnectionTestTimeout = 2000;  // 2s
            // Zero means one attempt with no retry, assuming the count adds to the first attempt.
            ConnectionTestRetryCount = 0;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public ushort Port { get; set; }
        public string BaseDN { get; set; }
        public AuthenticationTypes Authentication { get; set; }
        /// <summary>
        /// This is not set by the constructor, so it starts as false until a caller sets it.
        /// </summary>
        public bool IsConnectionInfoValid { get; set; }

        /// <summary>
        /// Defines time in ms of test connection latency before changing to next host.
        /// </summary>
        public int ConnectionTestTimeout { get; set; }

        /// <summary>
        /// Defines number of retries (Timeout per retry).
        /// </summary>
        public int ConnectionTestRetryCount { get; set; }
    }
}

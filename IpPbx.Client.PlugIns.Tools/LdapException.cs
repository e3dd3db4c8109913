using System;
using System.Runtime.Serialization;

namespace IpPbx.Client.PlugIns.Tools
{
    /// <summary>
    /// A failure to reach or use the LDAP server.
    /// </summary>
    [Serializable]
    public class LdapException : Exception
    {
        public LdapException() { }

        public LdapException(string message) : base(message) { }

        public LdapException(string message, Exception innerException) : base(message, innerException) { }

        protected LdapException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

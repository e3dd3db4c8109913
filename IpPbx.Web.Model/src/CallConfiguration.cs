// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    public class CallConfiguration
    {
        public bool IsOwnNumberSuppressed { get; set; }

        public bool IsRedialImmediatelyEnabled { get; set; }

        public bool IsSecondCallEnabled { get; set; }

        /// <summary>
        /// Set by the administrator; a client cannot change it.
        /// </summary>
        public DefaultMediaEncryptionType DefaultMediaEncryptionType { get; set; }

        public ICollection<LineKeyConfiguration> LineKeyConfiguration { get; set; }

        /// <summary>
        /// Set by the administrator; a client cannot add or remove numbers.
        /// </summary>
        public ICollection<string> UserIntrusionNumbers { get; set; }
    }
}

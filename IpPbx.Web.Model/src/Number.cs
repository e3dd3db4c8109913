// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// An internal number the user can be reached on, with its public numbers.
    /// </summary>
    public class Number
    {
        public string InternalNumber { get; set; }

        /// <summary>
        /// The name of the user or group the number belongs to.
        /// </summary>
        public string Owner { get; set; }

        public NumberType Type { get; set; }

        public ICollection<string> PublicNumbers { get; set; }
    }
}

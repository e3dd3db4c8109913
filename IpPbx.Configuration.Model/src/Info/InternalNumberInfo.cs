// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System.Collections.Generic;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>An internal number, the user or group it belongs to and the public numbers mapped to it.</summary>
    public class InternalNumberInfo
    {
        public string InternalNumber { get; set; }

        /// <summary>Id of the owning user, or of the owning group where IsGroup.</summary>
        public int? PrincipalId { get; set; }

        public string PrincipalName { get; set; }
        public bool IsGroup { get; set; }
        public bool IsFaxNumber { get; set; }

        /// <summary>true for numbers not shown in number lists (fax numbers).</summary>
        public bool Hide { get; set; }

        public List<string> PublicNumbers { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// One entry of the feature list: the feature, its id in the database and its texts.
    /// </summary>
    public class FeatureInfo
    {
        public Feature FeatureID { get; set; }

        public Guid FeatureGuid { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The feature profile of a user (also the FeatureProfile entity of IpPbx.Web.Controller), with the features it
    /// enables.
    /// </summary>
    public class FeatureProfile
    {
        public int FeatureProfileId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Filled from the profile's feature rows, not a column of the profile.
        /// </summary>
        [NotMapped]
        public ICollection<Feature> EnabledFeatures { get; set; }
    }
}

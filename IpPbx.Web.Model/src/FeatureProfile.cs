// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The feature profile of a user (also the FeatureProfile entity of 018), with the features it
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

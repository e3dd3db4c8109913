using System;
using System.Collections.Generic;

namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The feature profiles the cloud defines for the tenant.</summary>
    public class FeatureProfileInfoList {
        public List<FeatureProfileTenantInfo> FeatureProfiles { get; set; } = new List<FeatureProfileTenantInfo>();
    }

    /// <summary>
    /// A feature profile of the tenant: its names, feature ids and user limit; a profile with a
    /// replacement is replaced by that profile (its users move there).
    /// </summary>
    public class FeatureProfileTenantInfo {
        public Guid FeatureProfileId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool DefaultProfile { get; set; }

        /// <summary>Most users the profile may hold; null for no limit.</summary>
        public int? MaxUsers { get; set; }

        public Guid? ReplacementProfileId { get; set; }
        public string ReplacementProfileName { get; set; }
        public List<Guid> FeatureProfileEntries { get; set; } = new List<Guid>();
    }
}

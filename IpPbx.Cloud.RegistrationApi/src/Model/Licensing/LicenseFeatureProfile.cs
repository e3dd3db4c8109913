using System;
using System.Collections.Generic;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A feature profile as the licence document defines it: its global id, names and the ids of its features.</summary>
    public class LicenseFeatureProfile {
        public Guid GlobalProfileId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public List<Guid> FeatureProfileEntries { get; set; } = new List<Guid>();
    }
}

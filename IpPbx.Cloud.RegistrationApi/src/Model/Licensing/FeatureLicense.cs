using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A licence for a tenant feature or a user add-on feature.</summary>
    public class FeatureLicense : License {
        public Guid FeatureId { get; set; }
    }
}

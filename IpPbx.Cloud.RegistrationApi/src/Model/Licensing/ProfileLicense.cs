using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A licence for users of a feature profile, named by the profile's global id.</summary>
    public class ProfileLicense : License {
        public Guid GlobalFeatureProfileId { get; set; }
    }
}

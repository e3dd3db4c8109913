using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>The users of the source profile move to the destination profile (both global profile ids).</summary>
    public class LicenseFeatureProfileReplacement {
        public Guid SourceProfile { get; set; }
        public Guid DestinationProfile { get; set; }
    }
}

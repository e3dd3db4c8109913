using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A licensed feature as shown to administrators: how many are licensed and until when.</summary>
    public class FeatureLicenseInfo {
        public Guid FeatureId { get; set; }
        public string FeatureName { get; set; }
        public int Amount { get; set; }
        public DateTime? ExpirationDate { get; set; }

        /// <summary>The licence as shown under the feature's (localized) name.</summary>
        public static FeatureLicenseInfo ToInfo(FeatureLicense license, string featureName) {
            return new FeatureLicenseInfo {
                FeatureId = license.FeatureId,
                FeatureName = featureName,
                Amount = license.Amount,
                ExpirationDate = license.ExpirationDate
            };
        }
    }
}

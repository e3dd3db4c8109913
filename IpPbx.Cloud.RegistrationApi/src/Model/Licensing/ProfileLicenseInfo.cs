using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A licensed feature profile as shown to administrators: how many users it may hold and until when.</summary>
    public class ProfileLicenseInfo {
        public Guid GlobalFeatureProfileId { get; set; }
        public string ProfileName { get; set; }
        public int Amount { get; set; }
        public DateTime? ExpirationDate { get; set; }

        /// <summary>The licence as shown under the profile's name.</summary>
        public static ProfileLicenseInfo ToInfo(ProfileLicense license, string profileName) {
            return new ProfileLicenseInfo {
                GlobalFeatureProfileId = license.GlobalFeatureProfileId,
                ProfileName = profileName,
                Amount = license.Amount,
                ExpirationDate = license.ExpirationDate
            };
        }
    }
}

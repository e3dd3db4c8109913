using System;
using System.Runtime.Serialization;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>
    /// One licence of a licence document: how many of something are licensed, of which kind and
    /// until when. FeatureLicense and ProfileLicense say what is licensed.
    /// </summary>
    [KnownType(typeof(FeatureLicense))]
    [KnownType(typeof(ProfileLicense))]
    public abstract class License {
        /// <summary>The licence's id in the billing system.</summary>
        public string BssLicenseId { get; set; }

        public LicenseType LicenseType { get; set; }

        public int Amount { get; set; }

        /// <summary>Last day the licence counts; null when it does not expire.</summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>Newest product version a perpetual licence covers.</summary>
        public IpPbx.Web.Model.Version VersionLimit { get; set; }
    }
}

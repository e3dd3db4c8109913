using System.Collections.Generic;

namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The SIP provider profiles the licence server holds for the instance; Changed is false when Hash matches what the instance sent.</summary>
    public class SipProviderProfileInfoList {
        public bool Changed { get; set; }
        public string Hash { get; set; }
        public List<SipProviderProfileInfo> ProviderProfiles { get; set; } = new List<SipProviderProfileInfo>();
    }

    /// <summary>One SIP provider profile: the provider, the kind of trunk it is for and the profile's settings.</summary>
    public class SipProviderProfileInfo {
        public string ProviderID { get; set; }
        public string ProviderName { get; set; }
        public PortBundleType PortBundleType { get; set; }
        public string ProfileType { get; set; }

        /// <summary>The profile's settings as XML.</summary>
        public string Node { get; set; }
    }
}

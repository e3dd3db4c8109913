using System.Collections.Generic;

namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The administrator profiles the licence server holds for the instance; Changed is false when Hash matches what the instance sent.</summary>
    public class AdminProfileInfoList {
        public bool Changed { get; set; }
        public string Hash { get; set; }
        public List<AdminProfileInfo> AdminProfiles { get; set; } = new List<AdminProfileInfo>();
    }

    /// <summary>An administrator profile and the API roles it grants.</summary>
    public class AdminProfileInfo {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool Hidden { get; set; }
        public short Type { get; set; }
        public bool SystemProfile { get; set; }
        public short RequiredSecurityLevel { get; set; }
        public List<string> ApiRoleNames { get; set; } = new List<string>();
    }
}

using System;
using System.Collections.Generic;

namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>What a PBX instance reports when it registers with the licence server: where it runs and what it has configured.</summary>
    public class TenantPbxInstanceRegisterParametersV2 {
        public string TenantName { get; set; }
        public string Address { get; set; }
        public int NumberConfiguredDevices { get; set; }
        public int NumberConfiguredUsers { get; set; }
        public int NumberConfiguredConferenceRooms { get; set; }
        public int NumberConfiguredFaxChannels { get; set; }
        public string PbxVersion { get; set; }
        public DateTime StartTime { get; set; }
        public string DatabaseConnection { get; set; }
        public List<TenantFeatureProfileUsage> FeatureProfileUsages { get; set; } = new List<TenantFeatureProfileUsage>();

        /// <summary>Date of the newest licence document the instance holds; null when it holds none.</summary>
        public DateTimeOffset? LastDocumentFrom { get; set; }

        public string MachineHash { get; set; }
    }

    /// <summary>How many users a feature profile has.</summary>
    public class TenantFeatureProfileUsage {
        public string Name { get; set; }
        public int UserCount { get; set; }
    }
}

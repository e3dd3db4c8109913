// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System.Collections.Generic;

namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>
    /// A snapshot of the server's health (login/systemhealth): database schema versions, seconds since
    /// the last server ping and the last call, logged-on devices and their firmware, licence state, and
    /// which services confirmed their configuration.
    /// </summary>
    public class SystemHealthInfo
    {
        public string ExpectedSchemaVersion { get; set; }
        public string ActualSchemaVersion { get; set; }
        public int SecondsSinceLastServerPing { get; set; }
        public int SecondsSinceLastCall { get; set; }
        public int NumberUserDevices { get; set; }
        public int NumberTrunkDevices { get; set; }

        /// <summary>"Name: ..., Version: ..." of each kind of user device logged on.</summary>
        public List<string> FirmwareVersions { get; set; }

        public string ServerType { get; set; }

        /// <summary>The last registration with the licence server (round-trip format), empty when there was none.</summary>
        public string LastRegistration { get; set; }

        public bool Licensed { get; set; }
        public List<ServiceConfigurationLoadedConfirmation> ServiceConfigurationLoadedConfirmations { get; set; }
    }

    /// <summary>A service's confirmation that it loaded its configuration (DateTime in round-trip format).</summary>
    public class ServiceConfigurationLoadedConfirmation
    {
        public string ServiceName { get; set; }
        public string DateTime { get; set; }
        public bool WithoutErrors { get; set; }
    }
}

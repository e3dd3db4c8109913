using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>A PBX instance's request for its licence document (or its reactivation code).</summary>
    public class LicenseRequest {
        public string TenantInstanceId { get; set; }
        public string IpPbxVersion { get; set; }

        /// <summary>true when an administrator asked for the document.</summary>
        public bool Manual { get; set; }

        /// <summary>Date of the newest document the instance holds; null when it holds none.</summary>
        public DateTimeOffset? LastDocumentFrom { get; set; }

        public string MachineHash { get; set; }
    }
}

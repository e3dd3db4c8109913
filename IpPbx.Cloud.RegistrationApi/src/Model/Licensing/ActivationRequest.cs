using System;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>
    /// What a PBX instance sends to the licence server to be activated. The licence server returns
    /// the activation document with the instance's certificate protected by ChallengePassword.
    /// </summary>
    public class ActivationRequest {
        public ActivationType Type { get; set; }

        /// <summary>The purchased activation key (standard activation only).</summary>
        public string ActivationKey { get; set; }

        public string InstanceId { get; set; }

        /// <summary>Hash identifying this machine and the licence server it talks to.</summary>
        public string MachineHash { get; set; }

        public string ChallengePassword { get; set; }

        /// <summary>Serial number of the server's enterprise licence (trusted relation only).</summary>
        public string ServerSerialNumber { get; set; }

        /// <summary>Code for activating again after the hardware changed (trusted relation only).</summary>
        public string ReactivationCode { get; set; }

        public DateTime RequestDate { get; set; }
    }
}

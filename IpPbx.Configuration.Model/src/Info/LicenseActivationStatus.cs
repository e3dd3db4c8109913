// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>Whether the instance is activated with the licence server, licensed, and running an evaluation.</summary>
    public class LicenseActivationStatus
    {
        public bool IsActivated { get; set; }

        public bool IsLicensed { get; set; }

        public bool IsEvaluation { get; set; }
    }
}

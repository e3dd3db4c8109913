// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>The provisioning settings whose change subscribers are told of: the URL devices are provisioned from.</summary>
    public class ProvisioningSettings
    {
        public string ProvisioningUrl { get; set; }
    }
}

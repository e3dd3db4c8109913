// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.RedirectProvisioningService
{
    /// <summary>Whether a device is registered at the zero-touch (redirect) provisioning service.</summary>
    public class DeviceStatusResponse
    {
        public bool Registered { get; set; }
        public string Message { get; set; }
    }
}

// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System.Collections.Generic;

namespace IpPbx.Configuration.Model.RedirectProvisioningService
{
    /// <summary>The provisioning service's answer to a registration, update or unregistration: its message and the devices it handled.</summary>
    public class DeviceRegistrationResponse
    {
        public string Message { get; set; }
        public List<DeviceRegistrationInfo> Devices { get; set; } = new List<DeviceRegistrationInfo>();
    }
}

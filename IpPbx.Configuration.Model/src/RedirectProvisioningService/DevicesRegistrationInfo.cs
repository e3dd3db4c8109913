// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System.Collections.Generic;

namespace IpPbx.Configuration.Model.RedirectProvisioningService
{
    /// <summary>The devices to be registered at, updated at or unregistered from the zero-touch (redirect) provisioning service.</summary>
    public class DevicesRegistrationInfo
    {
        public List<DeviceRegistrationInfo> Devices { get; set; } = new List<DeviceRegistrationInfo>();
    }

    /// <summary>A device as the provisioning service knows it: vendor id, device type id and MAC address (hex without delimiters).</summary>
    public class DeviceRegistrationInfo
    {
        public string VendorId { get; set; }
        public string DeviceTypeId { get; set; }
        public string MacAddress { get; set; }
    }
}

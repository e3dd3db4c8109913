/*
 * Describes one device type supported by a vendor: its identity, picture, key layout limits,
 * supported key functions, logo support, provisioning event and default firmware.
 */
using System.Collections.Generic;

namespace IpPbx.DCF.Provisioning.Model
{
    public enum ProvisioningEventType
    {
        UaProfile = 0,
        CheckSync = 1,
        ContactMe = 2,
        /// <summary>
        /// None is 3, not 0, so an unset ProvisioningEvent reads as UaProfile.
        /// </summary>
        None = 3,
    }


    public class VendorDeviceInfo
    {
        public DeviceClass DeviceClass { get; set; }

        public string VendorName { get; set; }

        public string DeviceTypeName { get; set; }

        public string PictureName { get; set; }

        public string DeviceTypeId { get; set; }

        public int ProgrammableKeysCount { get; set; }

        public int MaxKeyModuleCount { get; set; }

        /// <summary>
        /// Unlike SupportedKeyFunctions, this is a single string rather than a collection.
        /// </summary>
        public string SupportedKeyModules { get; set; }

        public IEnumerable<DeviceKeyFunction> SupportedKeyFunctions { get; set; }

        public bool SupportsLogoOnDevice { get; set; }

        public ProvisioningEventType ProvisioningEvent { get; set; }

        public string DefaultFirmwareUrl { get; set; }

        public string DefaultFirmwareVersion { get; set; }
    }
}

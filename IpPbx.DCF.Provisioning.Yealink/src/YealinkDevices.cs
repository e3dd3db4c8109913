using System.Collections.Generic;
using System.Linq;
using IpPbx.DCF.Provisioning.Model;

namespace IpPbx.DCF.Provisioning.Yealink
{
    /// <summary>
    /// The device types this plug-in provisions. DeviceTypeId is the model as the phone reports it in its
    /// SIP user agent ("Yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5"), VendorName the vendor part of it.
    /// No firmware image ships with the plug-in, so the default firmware URL and version stay unset.
    /// </summary>
    public static class YealinkDevices
    {
        public const string VendorName = "Yealink";

        /// <summary>
        /// The key functions YeaLinkLineKeyConverter maps to a phone key type, plus the hoteling log-off key.
        /// </summary>
        private static readonly DeviceKeyFunction[] KeyFunctions =
        {
            DeviceKeyFunction.NotInUse,
            DeviceKeyFunction.ThreeWayConferenceAuxiliary,
            DeviceKeyFunction.LocalHold,
            DeviceKeyFunction.DND,
            DeviceKeyFunction.SingleCallAppearanceFeature,
            DeviceKeyFunction.Auxiliary,
            DeviceKeyFunction.MakeCallFacility,
            DeviceKeyFunction.LineAuxiliary,
            DeviceKeyFunction.HotelingLogoff
        };

        public static ICollection<VendorDeviceInfo> GetAll()
        {
            return new List<VendorDeviceInfo>
            {
                Phone("SIP-T48S", 29, 6, "EXP40"),
                Phone("SIP-T46S", 27, 6, "EXP40"),
                Phone("SIP-T42S", 15, 0, string.Empty),
                Phone("SIP-T41S", 15, 0, string.Empty),
                // Conference phones: no programmable keys.
                Phone("SIP-CP920", 0, 0, string.Empty),
                Phone("SIP-CP960", 0, 0, string.Empty)
            };
        }

        private static VendorDeviceInfo Phone(string deviceTypeId, int keys, int maxKeyModules, string keyModules)
        {
            return new VendorDeviceInfo
            {
                DeviceClass = DeviceClass.Phone,
                VendorName = VendorName,
                DeviceTypeId = deviceTypeId,
                DeviceTypeName = deviceTypeId.Substring("SIP-".Length),
                PictureName = deviceTypeId + ".png",
                ProgrammableKeysCount = keys,
                MaxKeyModuleCount = maxKeyModules,
                SupportedKeyModules = keyModules,
                SupportedKeyFunctions = keys > 0 ? KeyFunctions.ToList() : new List<DeviceKeyFunction>(),
                // The wallpaper is written for every phone in the common file (ConfigureWallpaperSettings).
                SupportsLogoOnDevice = true,
                // Phones re-read their files on a SIP NOTIFY check-sync.
                ProvisioningEvent = ProvisioningEventType.CheckSync
            };
        }
    }
}

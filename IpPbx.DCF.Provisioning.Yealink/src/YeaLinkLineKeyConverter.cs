/*
 * Maps a device key function from the provisioning model to the phone's function key type. Any
 * value without an explicit case, and NotInUse as well, becomes NotAvailable.
 */
using IpPbx.DCF.Provisioning.Model;

namespace IpPbx.DCF.Provisioning.Yealink {
    public static class YeaLinkLineKeyConverter {
        public static YeaLinkFunctionKeyType ConvertVelvodexLineKeyToYeaLinkLineKey(DeviceKeyFunction velvodexLineKeyFunction, bool isInternalNumber) {

            switch (velvodexLineKeyFunction) {
                case DeviceKeyFunction.NotInUse:
                    return YeaLinkFunctionKeyType.NotAvailable;
                case DeviceKeyFunction.ThreeWayConferenceAuxiliary:
                    return YeaLinkFunctionKeyType.Conference;
                case DeviceKeyFunction.LocalHold:
                    return YeaLinkFunctionKeyType.Hold;
                case DeviceKeyFunction.DND:
                    return YeaLinkFunctionKeyType.DND;
                case DeviceKeyFunction.SingleCallAppearanceFeature:
                    // isInternalNumber is only consulted here. An internal number gets a busy-lamp
                    // key, and any other number gets a plain speed dial.
                    return isInternalNumber ? YeaLinkFunctionKeyType.BLF : YeaLinkFunctionKeyType.SpeedDial;
                case DeviceKeyFunction.Auxiliary:
                    // Auxiliary keys always become BLF, whatever isInternalNumber says.
                    return YeaLinkFunctionKeyType.BLF;
                // Has no direct phone equivalent, so it becomes a custom key; the hoteling log-off key is
                // a custom key bound to its EDK entry.
                case DeviceKeyFunction.MakeCallFacility:
                case DeviceKeyFunction.HotelingLogoff:
                    return YeaLinkFunctionKeyType.Custom;
                case DeviceKeyFunction.LineAuxiliary:
                    return YeaLinkFunctionKeyType.Line;
                // Unlisted or newly added enum values fall through to NotAvailable instead of
                // throwing, so such keys end up unused.
                default:
                    return YeaLinkFunctionKeyType.NotAvailable;
            }
        }
    }
}

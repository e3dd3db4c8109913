/*
 * Describes a programmable key by its module and index position, its function from
 * DeviceKeyFunction, and its label and number text.
 */
namespace IpPbx.DCF.Provisioning.Model
{
    public class DeviceKey
    {
        public int KeyModule { get; set; }
        public int KeyIndex { get; set; }
        public DeviceKeyFunction Function { get; set; }
        public string Label { get; set; }
        public string DialNumber { get; set; }
        public bool BlfNumber { get; set; }
        public string InternalNumber { get; set; }
    }

    public enum DeviceClass
    {
        Phone = 0,
        KeyModule = 1,
        OpenStage = 2
    }

    public enum DeviceKeyFunction
    {
        None = 0,
        /// <summary>
        /// Only None and SpeedDial are numbered explicitly. The rest count up from 1, so
        /// DoNotDisturb is 2 and DirectedCallPickup is 22, and inserting a member renumbers every
        /// member after it.
        /// </summary>
        SpeedDial = 1,
        DoNotDisturb,
        Mute,
        Hold,
        CallTransfer,
        Conference,
        Redial,
        RingerOff,
        Headset,
        CallPickup,
        LogonLogoff,
        InternalNumber,
        NotInUse,
        ThreeWayConferenceAuxiliary,
        LocalHold,
        /// <summary>
        /// DND is a separate member from DoNotDisturb, with value 16.
        /// </summary>
        DND,
        SingleCallAppearanceFeature,
        Auxiliary,
        MakeCallFacility,
        LineAuxiliary,
        HotelingLogoff,
        DirectedCallPickup,
    }
}

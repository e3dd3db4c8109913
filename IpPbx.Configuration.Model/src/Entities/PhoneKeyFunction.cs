// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>Function of a desk phone key.</summary>
    public enum PhoneKeyFunction
    {
        None = 0,
        Default,
        Line,
        SpeedDial,
        DirectCallBusyLamp,
        CallPickup,
        DirectedCallPickup,
        CallForward,
        DND,
        Hold,
        Transfer,
        Parking,
        Redial,
        Hotline,
        Headset,
        Speaker,
        Timer,
        Custom,
        UserDefined,
        Reserved,
    }
}

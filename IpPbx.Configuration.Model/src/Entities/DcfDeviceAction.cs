// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>What a desk phone is told to do the next time it connects.</summary>
    public enum DcfDeviceAction
    {
        Nothing = 0,
        Update = 1,
        Reconnect = 2,
        NoRequestedAction = 3,
    }
}

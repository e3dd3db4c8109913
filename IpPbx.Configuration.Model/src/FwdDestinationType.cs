// The configuration store model (IpPbx.Configuration.Model), written from its callers (ConfigurationTasks).
namespace IpPbx.Configuration.Model
{
    /// <summary>
    /// Where a user's forwarding (DefaultFwd, FwdOnBusy, FwdOnNoAnswer, FwdSecCall) goes; 0 is no forwarding.
    /// </summary>
    public enum FwdDestinationType : short
    {
        NONE = 0,
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model.Enum
{
    /// <summary>A switch as the user profile and the forwarding columns store it: 0 off, 1 on.</summary>
    public enum OperatingMode
    {
        Disabled = 0,
        Enabled = 1,
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>An employee's presence: the status, the away text and whether calls are forwarded.</summary>
    public class Presence
    {
        public PresenceStatus Status { get; set; }

        public string StatusText { get; set; }

        public bool IsForwardingEnabled { get; set; }
    }
}

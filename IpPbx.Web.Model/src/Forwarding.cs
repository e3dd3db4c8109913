// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// One forwarding: its state, its destination number and (for no reply) the timeout.
    /// </summary>
    public class Forwarding
    {
        public ForwardingState State { get; set; }

        public string Number { get; set; }

        public int? Timeout { get; set; }
    }
}

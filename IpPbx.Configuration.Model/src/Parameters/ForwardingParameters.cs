// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using IpPbx.Web.Model;

namespace IpPbx.Configuration.Model.Parameters
{
    /// <summary>One forwarding an administrator sets for users: which one, its state, number and timeout.</summary>
    public class ForwardingParameters
    {
        public ParamForwardingType ForwardingType { get; set; }
        public ForwardingState State { get; set; }
        public string Number { get; set; }
        public int? Timeout { get; set; }
    }

    public enum ParamForwardingType
    {
        Unconditional,
        Busy,
        NoReply
    }
}

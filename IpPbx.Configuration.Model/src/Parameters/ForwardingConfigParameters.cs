// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Parameters
{
    /// <summary>A user's forwardings as IIppbxServerFacade.SetForwardingConfig sets them: each on or off with its number.</summary>
    public class ForwardingConfigParameters
    {
        public bool DefaultForwardingEnabled { get; set; }
        public string DefaultForwardingNumber { get; set; }
        public bool ForwardOnBusyEnabled { get; set; }
        public string ForwardOnBusyNumber { get; set; }
        public bool ForwardOnNoAnswerEnabled { get; set; }
        public string ForwardOnNoAnswerNumber { get; set; }
        public int? ForwardOnNoAnswerTimeout { get; set; }
    }
}

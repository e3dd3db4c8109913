// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model.Events
{
    /// <summary>An event the cloud sends to the PBX instance: its type and event name as text.</summary>
    public class InstanceEvent
    {
        public string Type { get; set; }

        public string Event { get; set; }
    }
}

// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using IpPbx.DCF.Provisioning.Model;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>What the server needs to tell a desk phone to fetch its provisioning again.</summary>
    public class DcfProvisioningNotifyInfo
    {
        public ProvisioningEventType? EventType { get; set; }
        public string SipUserId { get; set; }
        public string SipRegisterCallId { get; set; }

        /// <summary>Provisioning address the phone is sent to.</summary>
        public string Uri { get; set; }
    }
}

using System.Runtime.Serialization;
using IpPbx.DCF.Provisioning.Model;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A provisioning event of the desk phone a user uses as system phone, as NotifyUserSystemPhoneChanged
    /// sends it to the subscribers: the user's SIP identity and session and the provisioning URL.
    /// </summary>
    [DataContract]
    public class TUserSystemPhone
    {
        [DataMember]
        public int UserID { get; set; }
        [DataMember]
        public string SipUserId { get; set; }
        [DataMember]
        public string SipSessionId { get; set; }
        [DataMember]
        public string ProvUrl { get; set; }
        [DataMember]
        public ProvisioningEventType EventType { get; set; }
    }
}

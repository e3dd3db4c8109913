// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// Remote inquiry of the voicemail box. The PIN travels in plain text and is stored encrypted.
    /// </summary>
    public class RemoteInquiryConfiguration
    {
        public bool? Enabled { get; set; }

        public bool? UsePIN { get; set; }

        public string PIN { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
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

// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// What a client registers with at the SIP server (POST user/{userId}/sipregistertoken).
    /// </summary>
    public class SipRegisterToken
    {
        public string SipRegisterId { get; set; }

        /// <summary>The pre-shared key of the SIP registration, as ASCII bytes.</summary>
        public byte[] PresharedKey { get; set; }
    }
}

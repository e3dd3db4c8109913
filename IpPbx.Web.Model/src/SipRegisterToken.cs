// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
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

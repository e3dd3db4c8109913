// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The answer of login/tenantinfo: where a client of an organizational account connects and
    /// authenticates.
    /// </summary>
    public class TenantInfo
    {
        public string AppUriId { get; set; }

        public string ClientID { get; set; }

        public string ConnectorEndpoint { get; set; }

        public int[] ConnectorPorts { get; set; }

        public string FallbackConnectorEndpoint { get; set; }

        public int[] FallbackConnectorPorts { get; set; }

        public string AuthenticationEndpoint { get; set; }

        public int[] AuthenticationPorts { get; set; }

        public string FallbackAuthenticationEndpoint { get; set; }

        public int[] FallbackAuthenticationPorts { get; set; }

        public string OnlineHelpUri { get; set; }

        public string TenantDomain { get; set; }

        public string TenantAuthenticationDomain { get; set; }

        public int TenantId { get; set; }

        public int UserId { get; set; }

        public string OemId { get; set; }

        public bool TwoFactorAuthEnabledRequired { get; set; }

        public string TenantName { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// A presence publication of one device (POST user/{userId}/presencepublication). A
    /// PeriodInSeconds of 0 revokes it; a device keeps one publication per type.
    /// </summary>
    public class PresencePublication
    {
        /// <summary>
        /// Identifies the publishing device (an installation id or the SIP session id).
        /// </summary>
        public string DeviceUuid { get; set; }

        public PresencePublicationType Type { get; set; }

        public int PeriodInSeconds { get; set; }
    }
}

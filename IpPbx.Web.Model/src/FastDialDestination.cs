// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>The number a mobile device's fast dial calls, set for the device's id.</summary>
    public class FastDialDestination
    {
        public string MobileId { get; set; }

        public string Number { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// Base of IpPbx.Web.Controller's FaxConfigurationEntity.
    /// </summary>
    public class FaxConfiguration
    {
        public string FaxStationId { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// Base of 018's FaxConfigurationEntity.
    /// </summary>
    public class FaxConfiguration
    {
        public string FaxStationId { get; set; }
    }
}

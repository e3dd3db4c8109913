// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    public class CtiConfiguration
    {
        public string ControlledNumber { get; set; }

        public bool? IsDeliveryTo3pccEnabled { get; set; }

        public bool? UseAsSystemPhone { get; set; }
    }
}

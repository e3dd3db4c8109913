// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    public class CtiConfiguration
    {
        public string ControlledNumber { get; set; }

        public bool? IsDeliveryTo3pccEnabled { get; set; }

        public bool? UseAsSystemPhone { get; set; }
    }
}

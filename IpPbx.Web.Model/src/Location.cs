// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The dialling location of a user (also the Locations entity of IpPbx.Web.Controller).
    /// </summary>
    public class Location
    {
        public int LocationId { get; set; }

        public string PublicAccessPrefix { get; set; }

        public string LongDistCallPrefix { get; set; }

        public string InternationalCallPrefix { get; set; }

        public string CountryCode { get; set; }

        public string AreaCode { get; set; }
    }
}

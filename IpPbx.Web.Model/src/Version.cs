// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services, the
// licence documents of IpPbx.Cloud.RegistrationApi).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// A version as the REST API reports it (apiversion, serviceversion) and a licence's version limit.
    /// </summary>
    public class Version
    {
        public int Major { get; set; }

        public int Minor { get; set; }

        public int Build { get; set; }

        public int Revision { get; set; }

        public System.Version ToSystemVersion()
        {
            return new System.Version(Major, Minor, Build, Revision);
        }

        public override string ToString()
        {
            return ToSystemVersion().ToString();
        }
    }
}

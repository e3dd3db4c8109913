// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// A group the user is member of (also the Groups entity of IpPbx.Web.Controller).
    /// </summary>
    public class Group
    {
        public int GroupId { get; set; }

        public string Name { get; set; }
    }
}

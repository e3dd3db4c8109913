// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// A group the user is member of (also the Groups entity of 018).
    /// </summary>
    public class Group
    {
        public int GroupId { get; set; }

        public string Name { get; set; }
    }
}

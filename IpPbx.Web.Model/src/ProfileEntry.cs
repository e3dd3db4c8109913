// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// One key-value pair of the user profile (user/{userId}/userprofile).
    /// </summary>
    public class ProfileEntry
    {
        public string Key { get; set; }

        public int? ValueInt { get; set; }

        public string ValueString { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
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

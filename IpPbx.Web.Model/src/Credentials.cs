// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The body of login/acquiretoken.
    /// </summary>
    public class Credentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}

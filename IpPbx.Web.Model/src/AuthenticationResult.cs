// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The answer of login/acquiretoken, windowslogin/acquiretoken and login/refreshtoken: a JWT
    /// bearer token, the token to refresh it with, and the id of the signed-in user.
    /// </summary>
    public class AuthenticationResult
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public int UserId { get; set; }
    }
}

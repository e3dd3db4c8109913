// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The first login step's answer (login/acquirefirstfactortoken): the user, a token that only the
    /// second factor turns into a full one, and, on the first login, the new pre-shared key of the
    /// second factor.
    /// </summary>
    public class FirstFactorAuthenticationResult
    {
        public int UserId { get; set; }

        public string AccessToken { get; set; }

        /// <summary>Set only when the key was created by this call.</summary>
        public string SharedKey { get; set; }
    }
}

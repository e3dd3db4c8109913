// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The second login step (login/acquiretokenbytwofactors): the token of the first factor and the
    /// time-based PIN of the second.
    /// </summary>
    public class TwoFactorCredentials
    {
        public string FirstFactorAccessToken { get; set; }

        public string SecondFactor { get; set; }
    }
}

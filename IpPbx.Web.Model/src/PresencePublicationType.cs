// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    public enum PresencePublicationType
    {
        LoggedIn = 1,
        Speaking = 2
    }
}

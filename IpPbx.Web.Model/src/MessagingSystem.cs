// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The chat/messaging system configured for the installation (GlobalConfig).
    /// </summary>
    public enum MessagingSystem
    {
        Cmi = 0,
        CPaaS = 1
    }
}

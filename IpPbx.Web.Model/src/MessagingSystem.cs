// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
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

// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The optional body of windowslogin/acquiretoken: the PBX account to use when the Windows user
    /// has more than one.
    /// </summary>
    public class WindowsLoginCredentials
    {
        public string UserName { get; set; }
    }
}

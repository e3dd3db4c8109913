// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// Permissions a user can be given.
    /// </summary>
    public enum Permission
    {
        UseAsSystemPhone,
        FindMe,
        Grr,
        LastLoginInformation
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>Whom a stored file belongs to; the number is the file store's scope (a user's own files are 1).</summary>
    public enum Scope
    {
        User = 1,
    }
}

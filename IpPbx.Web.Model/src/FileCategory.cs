// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The category of a file of the user's file store; the stored category text is the member's
    /// name, and a text no member has reads as unknown.
    /// </summary>
    public enum FileCategory
    {
        unknown = 0,
    }
}

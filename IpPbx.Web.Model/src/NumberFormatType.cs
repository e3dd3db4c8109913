// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The form of a canonical number: an internal number, a full international one ("+...") or a
    /// local one.
    /// </summary>
    public enum NumberFormatType
    {
        Internal,
        Full,
        Local
    }
}

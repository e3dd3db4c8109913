// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// Stored as a short in the call configuration; the values pass through unchanged.
    /// </summary>
    public enum DefaultMediaEncryptionType : short
    {
        None = 0
    }
}

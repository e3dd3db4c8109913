// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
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

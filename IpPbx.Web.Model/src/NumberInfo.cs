// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// A number to be made canonical (user/{userId}/makenumbercanonical): the number as entered, the
    /// location whose dialling rules apply (0: the user's), and the canonical number with its format.
    /// </summary>
    public class NumberInfo
    {
        public string SourceNumber { get; set; }

        public int LocationId { get; set; }

        public string CanonicalNumber { get; set; }

        public NumberFormatType NumberFormat { get; set; }
    }
}

// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// Why a number is listed for a user.
    /// </summary>
    public enum NumberType
    {
        /// <summary>The user's own number.</summary>
        Default = 0,

        /// <summary>A number of a group the user is member of.</summary>
        Member,

        /// <summary>A number the user substitutes for someone else.</summary>
        Substituted,

        /// <summary>A number that receives faxes.</summary>
        FaxReceipt,

        Internal,

        Private,

        Public
    }
}

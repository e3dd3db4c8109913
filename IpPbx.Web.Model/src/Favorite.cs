// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// One favorite of the user's favorite list, optionally pointing at an employee.
    /// </summary>
    public class Favorite
    {
        public int FavoriteId { get; set; }

        /// <summary>
        /// The place in the list; favorites are matched by it when a list is saved.
        /// </summary>
        public int Index { get; set; }

        public string Number { get; set; }

        public string Label { get; set; }

        public bool IsDialImmediatelyEnabled { get; set; }

        public bool IsDirectCallEnabled { get; set; }

        public Employee Employee { get; set; }
    }
}

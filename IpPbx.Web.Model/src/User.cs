// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// Everything about the signed-in user (GET user/{userId}).
    /// </summary>
    public class User
    {
        /// <summary>
        /// No constructor fills the members, so on a new User every reference, each collection
        /// included, stays null until the caller or a deserializer sets it.
        /// </summary>
        public int UserId { get; set; }

        public string Name { get; set; }

        public string UniquePrincipalName { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        public bool IsLocked { get; set; }

        public string EmailAddress { get; set; }

        public Location Location { get; set; }

        public Tenant Tenant { get; set; }

        public FeatureProfile FeatureProfile { get; set; }

        /// <summary>
        /// The collections are typed as ICollection, so any list type a serializer or caller
        /// supplies can be assigned.
        /// </summary>
        public ICollection<Permission> EnabledPermissions { get; set; }

        public ICollection<Group> Groups { get; set; }

        public ICollection<Number> Numbers { get; set; }

        public ICollection<Favorite> Favorites { get; set; }

        public ForwardingConfiguration ForwardingConfiguration { get; set; }

        public CallConfiguration CallConfiguration { get; set; }

        public FaxConfiguration FaxConfiguration { get; set; }

        public CtiConfiguration CtiConfiguration { get; set; }

        public ChatConfiguration ChatConfiguration { get; set; }

        public PresenceConfiguration PresenceConfiguration { get; set; }

        public RemoteInquiryConfiguration RemoteInquiryConfiguration { get; set; }

        public MessagingSystem MessagingSystem { get; set; }
    }
}

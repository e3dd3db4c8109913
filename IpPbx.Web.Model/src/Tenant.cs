// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The tenant of a user (also the ClientTenantView entity of IpPbx.Web.Controller).
    /// </summary>
    public class Tenant
    {
        public int TenantId { get; set; }

        public string Name { get; set; }

        public string DomainName { get; set; }

        public string ResellerName { get; set; }

        /// <summary>
        /// Identifies one server in a set of linked installations. Set by the caller; the tenant view
        /// has no such column.
        /// </summary>
        [NotMapped]
        public int SiteId { get; set; }
    }
}

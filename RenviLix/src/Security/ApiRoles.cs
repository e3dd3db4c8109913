using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using System.Linq;
using System.Security.Principal;

namespace RenviLix.Security
{
    /// <summary>
    /// Helper to get the information about permission levels from a principal.
    /// See class BuildInRoles for the available permission levels.
    /// </summary>
    public class ApiRoles
    {
        /// <summary>
        /// Returns a value indicating whether the principal contains the role corresponding to the permissions of a Server Administrator.
        /// </summary>
        public static bool IsServerAdmin(IPrincipal principal)
        {
            // Checks membership of the eServerAdministrators role via its enum name as the role
            // string.
            if (principal.IsInRole(BuildInRoles.eServerAdministrators.ToString())) return true;
            return false;
        }
        /// <summary>
        /// Returns a value indicating whether the principal contains the role corresponding to the permissions of a Provider Administrator.
        /// </summary>
        public static bool IsProviderAdmin(IPrincipal principal)
        {
            // This check, like the reseller and tenant ones below, tests the same
            // eServerAdministrators role.
            if (principal.IsInRole(BuildInRoles.eServerAdministrators.ToString())) return true;
            return false;
        }
        /// <summary>
        /// Returns a value indicating whether the principal contains the role corresponding to the permissions of a Reseller Administrator.
        /// </summary>
        public static bool IsResellerAdmin(IPrincipal principal)
        {
            if (principal.IsInRole(BuildInRoles.eServerAdministrators.ToString())) return true;
            return false;
        }
        /// <summary>
        /// Returns a value indicating whether the principal contains the role corresponding to the permissions of a Tenant Administrator.
        /// </summary>
        public static bool IsTenantAdmin(IPrincipal principal)
        {
            if (principal.IsInRole(BuildInRoles.eServerAdministrators.ToString())) return true;
            return false;
        }
    }
}

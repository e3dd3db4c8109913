/*
 * Plain data holder for a user's id, admin flag, administrative profile name and built-in API
 * roles.
 */
using LanvaNex.Datamanager;
using System.Collections.Generic;

namespace RenviLix.Security
{
    public class UserApiRoles
    {
        public ICollection<BuildInRoles> ApiRoles { get; set; }

        public string AdministrativeProfile { get; set; }

        public bool IsAdmin { get; set; }

        public int UserId { get; set; }
    }
}

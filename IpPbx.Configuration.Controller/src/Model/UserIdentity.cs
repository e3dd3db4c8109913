/*
 * Carries a user's identity for validation and display: id, name, login, tenant domain, admin
 * profile name, security level and e-mail address. It derives a principal name from the login and
 * tenant domain.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class UserIdentity
    {
        #region Properties

        /// <summary>
        /// Required on a non-nullable int or short never fails, because a value type is never null.
        /// </summary>
        [Required]
        [Display(Name = "User ID")]
        public int UserId { get; set; }

        /// <summary>
        /// Required with AllowEmptyStrings rejects only null, so an empty string passes;
        /// TenantDomain and AdminProfileName follow the same rule.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(80)]
        [StringLength(80)]
        [Display(Name = "Name")]
        public string Name { get; set; }
        
        [MaxLength(80)]
        [StringLength(80)]
        [Display(Name = "Login")]
        public string Login { get; set; }
        
        [Required(AllowEmptyStrings = true)]
        [MaxLength(120)]
        [StringLength(120)]
        [Display(Name = "Tenant domain")]
        public string TenantDomain { get; set; }
        
        [Required(AllowEmptyStrings = true)]
        [MaxLength(100)]
        [StringLength(100)]
        [Display(Name = "Admin profile name")]
        public string AdminProfileName { get; set; }

        [Required]
        [Display(Name = "Required security level")]
        public short RequiredSecurityLevel { get; set; }

        [MaxLength(256)]
        [StringLength(256)]
        [Display(Name = "User email address")]
        public string UserEmailAddress { get; set; }

        /// <summary>
        /// Login + "@" + TenantDomain
        /// </summary>
        public string UniquePrincipalName
        {
            get
            {
                // Login "user1" with TenantDomain "tenantA" gives "user1@tenantA". A null or empty
                // Login gives null, and a null TenantDomain still yields "user1@".
                return !string.IsNullOrEmpty(Login) ? Login + "@" + TenantDomain : null;
            }
        }

        #endregion
    }
}

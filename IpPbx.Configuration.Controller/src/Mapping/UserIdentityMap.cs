/*
 * Maps the read-only UserIdentity entity onto the UserIdentityView view, keyed by user id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the UserIdentityView view (read only).
    /// </summary>
    public class UserIdentityMap : EntityTypeConfiguration<UserIdentity>
    {
        public UserIdentityMap()
        {
            HasKey(t => t.UserId);
            // The key value comes from the view's data, so nothing is generated for it.
            Property(t => t.UserId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // A view: a user's login, tenant domain and administrator profile.
            ToTable("UserIdentityView");
            // Entity Framework treats the view like a table, so queries work, but saving a changed
            // or added UserIdentity would issue SQL against the view.
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Login).HasColumnName("Login");
            Property(t => t.TenantDomain).HasColumnName("TenantDomain");
            Property(t => t.AdminProfileName).HasColumnName("AdminProfileName");
            Property(t => t.RequiredSecurityLevel).HasColumnName("RequiredSecurityLevel");
            Property(t => t.UserEmailAddress).HasColumnName("UserEmailAddress");
        }
    }
}

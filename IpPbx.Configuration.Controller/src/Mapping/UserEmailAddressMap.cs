/*
 * Configures how Entity Framework maps UserEmailAddress to UserEmailAddresses and links each
 * address to its user.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the UserEmailAddresses table; each address belongs to one user.
    /// </summary>
    public class UserEmailAddressMap : EntityTypeConfiguration<UserEmailAddress>
    {
        public UserEmailAddressMap()
        {
            HasKey(t => t.EntryID);
            // Address must be present and at most 256 characters long.
            Property(t => t.Address).IsRequired().HasMaxLength(256);

            ToTable("UserEmailAddresses");
            Property(t => t.EntryID).HasColumnName("EntryID");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Address).HasColumnName("Address");
            Property(t => t.Type).HasColumnName("Type");

            // A required link means every address must have a UserID of an existing user, and the
            // user's UserEmailAddresses collection holds the addresses that point to it.
            HasRequired(t => t.User)
                .WithMany(t => t.UserEmailAddresses)
                .HasForeignKey(d => d.UserID);
        }
    }
}

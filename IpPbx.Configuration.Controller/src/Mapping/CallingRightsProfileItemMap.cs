/*
 * Maps the calling-rights profile item entity onto the ProfileItem table, keyed by ProfileItemID.
 * CalledParty is required and holds at most 128 characters. Each item belongs to exactly one
 * profile through the non-nullable ProfileID, and the profile's ProfileItems collection gathers
 * its items.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class CallingRightsProfileItemMap : EntityTypeConfiguration<CallingRightsProfileItem>
    {
        public CallingRightsProfileItemMap()
        {
            // Primary Key
            this.HasKey(t => t.ProfileItemID);

            this.Property(t => t.CalledParty)
                .IsRequired()
                .HasMaxLength(128);

            // The prefix may be null; only a string longer than 10 characters is rejected.
            this.Property(t => t.PublicAccessPrefix)
                .HasMaxLength(10);

            // Table & Column Mappings
            this.ToTable("ProfileItem");
            this.Property(t => t.ProfileItemID).HasColumnName("ProfileItemID");
            this.Property(t => t.ProfileID).HasColumnName("ProfileID");
            this.Property(t => t.CalledParty).HasColumnName("CalledParty");
            this.Property(t => t.Deny).HasColumnName("Deny");
            this.Property(t => t.PortBundleID).HasColumnName("PortBundleID");
            this.Property(t => t.PublicAccessPrefix).HasColumnName("PublicAccessPrefix");

            // Relationships
            this.HasRequired(t => t.Profile)
                .WithMany(t => t.ProfileItems)
                .HasForeignKey(d => d.ProfileID);

        }
    }
}

/*
 * Maps the calling-rights profile entity onto the Profiles table, keyed by ProfileID, with Name
 * (up to 30 characters) and Description (up to 256) both required. The link to its items is
 * configured from the item side, in the ProfileItem mapping.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class CallingRightsProfileMap : EntityTypeConfiguration<CallingRightsProfile>
    {
        public CallingRightsProfileMap()
        {
            // Primary Key
            this.HasKey(t => t.ProfileID);

            this.Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(30);

            this.Property(t => t.Description)
                .IsRequired()
                .HasMaxLength(256);

            // Table & Column Mappings
            this.ToTable("Profiles");
            this.Property(t => t.ProfileID).HasColumnName("ProfileID");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Description).HasColumnName("Description");
        }
    }
}

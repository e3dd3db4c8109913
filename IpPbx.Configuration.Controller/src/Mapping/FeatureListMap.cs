/*
 * Maps feature list entries to the FeatureList table for Entity Framework, keyed by FeatureID,
 * with a required name and an optional description.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using IpPbx.Configuration.Controller.Model;

    public class FeatureListMap : EntityTypeConfiguration<FeatureListEntry>
    {
        public FeatureListMap()
        {
            // Primary Key
            this.HasKey(t => t.FeatureID);

            // Properties
            this.Property(t => t.Name)
                
                .IsRequired()
                .HasMaxLength(50);

            // Description may be null and holds up to 2048 characters, while Name is required and
            // capped at 50; longer values fail Entity Framework validation before saving.
            this.Property(t => t.Description)
                .HasMaxLength(2048);

            // Table & Column Mappings
            this.ToTable("FeatureList");
            this.Property(t => t.FeatureID).HasColumnName("FeatureID");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Description).HasColumnName("Description");
        }
    }
}

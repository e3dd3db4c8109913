/*
 * Maps FeatureListEntry to the FeatureList table with FeatureID as the key, a required name of at
 * most 50 characters and an optional description.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class FeatureListEntryMap : EntityTypeConfiguration<FeatureListEntry>
    {
        public FeatureListEntryMap()
        {
            // Primary Key
            this.HasKey(t => t.FeatureID);

            // Properties
            this.Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            // There is no IsRequired here, so Description may be null, but values longer than 2048
            // characters fail validation on save.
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

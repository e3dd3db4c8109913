using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    /// <summary>
    /// Provides a mapping for the <see cref="FeatureEntity"/>.
    /// </summary>
    public class FeatureEntityMap : EntityTypeConfiguration<FeatureEntity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureEntityMap"/> class.
        /// </summary>
        public FeatureEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryId);

            // Properties
            this.Property(t => t.EntryId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Each FeatureProfileEntry row links one feature to one profile; both IDs are
            // required.
            this.Property(t => t.FeatureProfileId)
                .IsRequired();

            // No unique constraint is configured here, so this map does not stop one feature
            // appearing twice in a profile.
            this.Property(t => t.FeatureId)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("FeatureProfileEntry");
            this.Property(t => t.EntryId).HasColumnName("EntryID");
            this.Property(t => t.FeatureProfileId).HasColumnName("FeatureProfileID");
            // No navigation to FeatureProfile is configured, so the link exists only through the
            // FeatureProfileID value.
            this.Property(t => t.FeatureId).HasColumnName("FeatureID");
        }
    }
}

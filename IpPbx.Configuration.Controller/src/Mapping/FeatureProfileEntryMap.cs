/*
 * Maps rows that hold a FeatureID under a feature profile to the FeatureProfileEntry table; each
 * row belongs to exactly one profile, which lists its rows through FeatureProfileEntries.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using IpPbx.Configuration.Controller.Model;

    public class FeatureProfileEntryMap : EntityTypeConfiguration<FeatureProfileEntry>
    {
        public FeatureProfileEntryMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryID);

            // Table & Column Mappings
            this.ToTable("FeatureProfileEntry");
            this.Property(t => t.EntryID).HasColumnName("EntryID");
            this.Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");
            // FeatureID is mapped only as a plain column; this class sets up no navigation or
            // foreign key for it.
            this.Property(t => t.FeatureID).HasColumnName("FeatureID");

            // Relationships
            this.HasRequired(t => t.FeatureProfile)
                .WithMany(t => t.FeatureProfileEntries)
                .HasForeignKey(d => d.FeatureProfileID);

        }
    }
}

/*
 * Maps feature profiles to the FeatureProfile table for Entity Framework, keyed by
 * FeatureProfileID, with a required Name and DisplayName and an optional Description.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using IpPbx.Configuration.Controller.Model;

    public class FeatureProfileMap : EntityTypeConfiguration<FeatureProfile>
    {
        public FeatureProfileMap()
        {
            // Primary Key
            this.HasKey(t => t.FeatureProfileID);

            // Properties
            this.Property(t => t.Name)
              
                .IsRequired()
                .HasMaxLength(50);

            this.Property(t => t.Description)
                .HasMaxLength(256);

            // DisplayName allows 128 characters, more than the 50 for Name, and both must be
            // non-null to pass validation.
            this.Property(t => t.DisplayName)
                
                .IsRequired()
                .HasMaxLength(128);

            // Table & Column Mappings
            this.ToTable("FeatureProfile");
            this.Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Description).HasColumnName("Description");
            this.Property(t => t.DisplayName).HasColumnName("DisplayName");
            // GlobalId gets only a column name here, so its SQL type, length and nullability
            // follow Entity Framework conventions for the property's type.
            this.Property(t => t.GlobalId).HasColumnName("GlobalId");
        }
    }
}

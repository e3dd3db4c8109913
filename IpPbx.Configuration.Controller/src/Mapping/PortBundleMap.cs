/*
 * Maps PortBundle entities to the PortBundle table and sets length and required limits on its
 * string columns. This configuration declares no relationships, so here LocationID and ProfileID
 * are only plain columns. Ports attach to a bundle through the mapping that configures Port.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class PortBundleMap : EntityTypeConfiguration<Model.PortBundle>
    {
        public PortBundleMap()
        {
            // primary key
            HasKey(t => t.PortBundleID);

            // Name cannot be null and holds at most 50 characters.
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            // AccessPrefix is not marked required, so it may be null. When set, it holds at most
            // 10 characters.
            Property(t => t.AccessPrefix)
                .HasMaxLength(10);

            // ProviderID is stored as a string, not a number. It is required and holds at most 50
            // characters.
            Property(t => t.ProviderID)
                .IsRequired()
                .HasMaxLength(50);

            // ProviderSettingsName is required in every row, whatever
            // CustomProviderSettingsEnabled holds.
            Property(t => t.ProviderSettingsName)
                .IsRequired()
                .HasMaxLength(60);

            Property(t => t.Description)
                .HasMaxLength(256);

            // Each of the four number-conversion columns is optional and limited to 50 characters.
            Property(t => t.OutBoundCalledNumberConversion)
                .HasMaxLength(50);

            Property(t => t.OutBoundCallingNumberConversion)
                .HasMaxLength(50);

            Property(t => t.InBoundCalledNumberConversion)
                .HasMaxLength(50);

            Property(t => t.InBoundCallingNumberConversion)
                .HasMaxLength(50);

            // Its limit is 30 characters, wider than the 10 allowed for AccessPrefix above.
            Property(t => t.MasterPBXPublicAccessPrefix)
                .HasMaxLength(30);

            // table & column mappings
            ToTable("PortBundle");
            // Each HasColumnName string fixes the database column name. A property can be renamed
            // in code without breaking the mapping, as long as this string stays the same.
            Property(t => t.PortBundleID).HasColumnName("PortBundleID");
            Property(t => t.LocationID).HasColumnName("LocationID");
            Property(t => t.ProfileID).HasColumnName("ProfileID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.AccessPrefix).HasColumnName("AccessPrefix");
            Property(t => t.PortBundleType).HasColumnName("PortBundleType");
            Property(t => t.ProviderID).HasColumnName("ProviderID");
            Property(t => t.CustomProviderSettingsEnabled).HasColumnName("CustomProviderSettingsEnabled");
            Property(t => t.ProviderSettingsName).HasColumnName("ProviderSettingsName");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.OutBoundCalledNumberConversion).HasColumnName("OutBoundCalledNumberConversion");
            Property(t => t.OutBoundCallingNumberConversion).HasColumnName("OutBoundCallingNumberConversion");
            Property(t => t.InBoundCalledNumberConversion).HasColumnName("InBoundCalledNumberConversion");
            Property(t => t.InBoundCallingNumberConversion).HasColumnName("InBoundCallingNumberConversion");
            Property(t => t.EnableCallRecording).HasColumnName("EnableCallRecording");
            Property(t => t.MasterPBXPublicAccessPrefix).HasColumnName("MasterPBXPublicAccessPrefix");
        }
    }
}

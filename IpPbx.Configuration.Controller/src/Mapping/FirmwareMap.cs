/*
 * Maps firmware entries to the Firmware table for Entity Framework, keyed by EntryID, with a
 * required phone ID, file type and version, plus Enabled and FileID columns.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System;
    using System.Data.Entity.ModelConfiguration;
    using IpPbx.Configuration.Controller.Model;

    public class FirmwareMap : EntityTypeConfiguration<Firmware>
    {
        public FirmwareMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryID);

            // Properties
            this.Property(t => t.PhoneID)
                
                .IsRequired()
                .HasMaxLength(60);

            // FileType is required but given no length cap, unlike PhoneID at 60 and Version at
            // 20.
            this.Property(t => t.FileType)
                
                .IsRequired();

            this.Property(t => t.Version)
                
                .IsRequired()
                .HasMaxLength(20);

            // Table & Column Mappings
            this.ToTable("Firmware");
            this.Property(t => t.EntryID).HasColumnName("EntryID");
            this.Property(t => t.PhoneID).HasColumnName("PhoneID");
            this.Property(t => t.FileType).HasColumnName("FileType");
            this.Property(t => t.Version).HasColumnName("Version");
            this.Property(t => t.Enabled).HasColumnName("Enabled");
            this.Property(t => t.FileID).HasColumnName("FileID");

            // SupportsLogoOnDevice is excluded from the model: it has no column, is never loaded
            // from or saved to the table, and cannot be used in queries translated to SQL.
            this.Ignore(t => t.SupportsLogoOnDevice);
        }
    }
}

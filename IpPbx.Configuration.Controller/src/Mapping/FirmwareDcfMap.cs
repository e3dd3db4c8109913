/*
 * Maps firmware records identified by vendor and device type to the FirmwareDcf table for Entity
 * Framework, together with a version, a URL field, update and sync flags and LastSync.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using IpPbx.Configuration.Controller.Model;

    public class FirmwareDcfMap : EntityTypeConfiguration<FirmwareDcf>
    {
        public FirmwareDcfMap()
        {
            // Primary Key
            this.HasKey(t => t.Id);

            // Properties
            this.Property(t => t.VendorId)
                
                .IsRequired()
                .HasMaxLength(20);

            // VendorId and DeviceTypeId are both required and capped at 20 characters; FwVersion
            // below shares the cap but may be null.
            this.Property(t => t.DeviceTypeId)
                
                .IsRequired()
                .HasMaxLength(20);

            this.Property(t => t.FwVersion)
                .HasMaxLength(20);

            // FwUrl gets no length cap, so its column size follows convention for its type.
            this.Property(t => t.FwUrl);

            this.Property(t => t.UpdateEnabled);

            // Table & Column Mappings
            this.ToTable("FirmwareDcf");
            this.Property(t => t.Id).HasColumnName("Id");
            this.Property(t => t.VendorId).HasColumnName("VendorId");
            this.Property(t => t.DeviceTypeId).HasColumnName("DeviceTypeId");
            this.Property(t => t.FwVersion).HasColumnName("FwVersion");
            this.Property(t => t.FwUrl).HasColumnName("FwUrl");
            this.Property(t => t.UpdateEnabled).HasColumnName("UpdateEnabled");
            // AutoSyncEnabled and LastSync appear only in the column mappings, so their type and
            // nullability follow convention.
            this.Property(t => t.AutoSyncEnabled).HasColumnName("AutoSyncEnabled");
            this.Property(t => t.LastSync).HasColumnName("LastSync");
        }
    }
}

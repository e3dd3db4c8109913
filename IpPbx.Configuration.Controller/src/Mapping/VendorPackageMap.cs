/*
 * Maps VendorPackage to the VendorPackage table, keyed by package id and version together.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class VendorPackageMap : EntityTypeConfiguration<VendorPackage>
    {
        public VendorPackageMap()
        {
            // Primary Key
            HasKey(
                t => new
                {
                    t.PackageId,
                    t.Version
                });

            Property(t => t.PackageId)
                .IsRequired()
                .HasMaxLength(128);

            Property(t => t.Version)
                .IsRequired()
                .HasMaxLength(20);

            // VendorName may not be null and is limited to 128 characters.
            Property(t => t.VendorName)
                .IsRequired()
                .HasMaxLength(128);

            ToTable("VendorPackage");
            Property(t => t.PackageId).HasColumnName("PackageId");
            Property(t => t.Version).HasColumnName("Version");
            Property(t => t.State).HasColumnName("State");
            Property(t => t.VendorName).HasColumnName("VendorName");
            // State and FileID map without length or required rules.
            Property(t => t.FileID).HasColumnName("FileID");
        }
    }
}

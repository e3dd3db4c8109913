using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the LicenseData table: activation key, activation and licence documents, reseller info and reactivation code.
    /// </summary>
    public class LicenseDataMap : EntityTypeConfiguration<LicenseData>
    {
        public LicenseDataMap()
        {
            // One row per kind of licence data.
            HasKey(t => t.LicenseDataType);
            Property(t => t.LicenseDataType).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.LicenseDataValue).IsMaxLength();

            ToTable("LicenseData");
            Property(t => t.LicenseDataType).HasColumnName("LicenseDataType");
            Property(t => t.LicenseDataValue).HasColumnName("LicenseDataValue");
        }
    }
}

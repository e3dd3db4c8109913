/*
 * Maps FaxConfigurationEntity to the FaxClientLocalConfig table, with an identity key and each
 * property tied to a named column. The station ID, the internal number and the four notification
 * flags are marked required, so their columns are created NOT NULL.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class FaxConfigurationEntityMap : EntityTypeConfiguration<FaxConfigurationEntity>
    {
        public FaxConfigurationEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.SettingId);

            // With identity set, inserts leave SettingId out, and Entity Framework reads the value
            // the database assigns back into the entity after saving.
            this.Property(t => t.SettingId).
                HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FaxClientLocalConfig");

            this.Property(t => t.SettingId).HasColumnName("SettingID");
            this.Property(t => t.UserId).HasColumnName("UserID");
            // The property name and column name differ here, so renaming either side means this
            // mapping must change to match.
            this.Property(t => t.FaxStationId).HasColumnName("StationID")
                .IsRequired();
            this.Property(t => t.InternalNumber).HasColumnName("InternalNumber")
                .IsRequired();
            this.Property(t => t.FailedNotificationToPrinterEnabled).HasColumnName("FailedNotificationToPrinterEnabled")
                .IsRequired();
            this.Property(t => t.SucceedConfirmationToPrinterEnabled).HasColumnName("SucceedConfirmationToPrinterEnabled")
                .IsRequired();
            this.Property(t => t.FailedNotificationToEmailEnabled).HasColumnName("FailedNotificationToEmailEnabled")
                .IsRequired();
            this.Property(t => t.SucceedConfirmationToEmailEnabled).HasColumnName("SucceedConfirmationToEmailEnabled")
                .IsRequired();
        }
    }
}

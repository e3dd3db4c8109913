/*
 * Configures how Entity Framework maps UserDcfDevice to the UserDcfDevice table: a generated Id
 * key, length limits on the device strings, and a column for each setting.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the UserDcfDevice table, the desk phones assigned to users.
    /// </summary>
    public class UserDcfDeviceMap : EntityTypeConfiguration<UserDcfDevice>
    {
        public UserDcfDeviceMap()
        {
            HasKey(t => t.Id);
            // The database assigns Id on insert; the value is set on the entity after SaveChanges.
            Property(t => t.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Seventeen characters fit a MAC address written as six byte pairs with separators,
            // for example "00:11:22:33:44:55".
            Property(t => t.MacAddress).IsRequired().HasMaxLength(17);
            // Pin, PhoneID and FirmwareVersion are optional; only MacAddress is required.
            Property(t => t.Pin).HasMaxLength(16);
            Property(t => t.PhoneID).HasMaxLength(128);
            Property(t => t.FirmwareVersion).HasMaxLength(50);

            ToTable("UserDcfDevice");
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.MacAddress).HasColumnName("MacAddress");
            Property(t => t.Pin).HasColumnName("Pin");
            // Columns with no further configuration keep Entity Framework's conventions for type
            // and nullability.
            Property(t => t.PinRetries).HasColumnName("PinRetries");
            Property(t => t.PhoneID).HasColumnName("PhoneID");
            Property(t => t.FirmwareVersion).HasColumnName("FirmwareVersion");
            Property(t => t.VendorType).HasColumnName("VendorType");
            Property(t => t.ProvisioningEvent).HasColumnName("ProvisioningEvent");
            Property(t => t.ActionOnNextConnect).HasColumnName("ActionOnNextConnect");
            Property(t => t.KeyModule).HasColumnName("KeyModule");
            Property(t => t.ConfiguredKeyModules).HasColumnName("ConfiguredKeyModules");
            Property(t => t.SupportedKeyModules).HasColumnName("SupportedKeyModules");
            Property(t => t.MaxNumberOfKeyModules).HasColumnName("MaxNumberOfKeyModules");
            Property(t => t.FirmwareUpdateEnabled).HasColumnName("FirmwareUpdateEnabled");
            Property(t => t.LastKeyDeployment).HasColumnName("LastKeyDeployment");
            Property(t => t.LastKeyModification).HasColumnName("LastKeyModification");
        }
    }
}

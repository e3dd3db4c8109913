/*
 * Entity Framework 6 configuration that reads device information from a database view into
 * DcfDeviceInfo, keyed by the device Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Info;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the DcfDeviceInfoView view (read only).
    /// </summary>
    public class DcfDeviceInfoViewMap : EntityTypeConfiguration<DcfDeviceInfo>
    {
        public DcfDeviceInfoViewMap()
        {
            HasKey(t => t.Id);
            // None stops EF from expecting a generated key, which a view cannot supply; each view
            // row needs a distinct Id, because EF returns one object per key.
            Property(t => t.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // A view: the device joined with its user's name, internal number and SIP user id.
            ToTable("DcfDeviceInfoView");
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Number).HasColumnName("Number");
            Property(t => t.MacAddress).HasColumnName("MacAddress");
            Property(t => t.PhoneID).HasColumnName("PhoneID");
            Property(t => t.FirmwareVersion).HasColumnName("FirmwareVersion");
            Property(t => t.KeyModule).HasColumnName("KeyModule");
            Property(t => t.ConfiguredKeyModules).HasColumnName("ConfiguredKeyModules");
            Property(t => t.LastKeyDeployment).HasColumnName("LastKeyDeployment");
            // Several property names differ from their columns only in casing, such as UserId to
            // UserID and SipUserId to SIPUserID.
            Property(t => t.SipUserId).HasColumnName("SIPUserID");
        }
    }
}

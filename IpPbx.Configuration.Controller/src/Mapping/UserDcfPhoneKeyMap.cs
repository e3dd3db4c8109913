/*
 * Configures how Entity Framework maps UserDcfPhoneKey to the UserDcfPhoneKey table. It sets a
 * generated Id key and limits Label to 256 characters. It also keeps InternalNumber out of the
 * table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the UserDcfPhoneKey table, the programmed keys of desk phones.
    /// </summary>
    public class UserDcfPhoneKeyMap : EntityTypeConfiguration<UserDcfPhoneKey>
    {
        public UserDcfPhoneKeyMap()
        {
            HasKey(t => t.Id);
            Property(t => t.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Label).HasMaxLength(256);

            ToTable("UserDcfPhoneKey");
            Property(t => t.Id).HasColumnName("Id");
            // The property DeviceId is mapped to the column DeviceID.
            Property(t => t.DeviceId).HasColumnName("DeviceID");
            Property(t => t.KeyModule).HasColumnName("KeyModule");
            Property(t => t.KeyIndex).HasColumnName("KeyIndex");
            Property(t => t.Function).HasColumnName("Function");
            Property(t => t.Label).HasColumnName("Label");
            Property(t => t.SpeedDialIndex).HasColumnName("SpeedDialIndex");

            // The monitored number of a busy-lamp key lives in InternalNumberPhoneKeyContent.
            Ignore(t => t.InternalNumber);
        }
    }
}

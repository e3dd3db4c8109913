/*
 * Maps UserPresenceEntity onto UserPresenceData, one row per user keyed by UserId, with the two
 * text fields limited to 512 characters. UserId is set to None, which overrides the convention
 * that makes an int key an identity. The caller must therefore set UserId before inserting, and a
 * second row with the same id violates the key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class UserPresenceEntityMap : EntityTypeConfiguration<UserPresenceEntity>
    {
        public UserPresenceEntityMap()
        {
            // Primary Key
            HasKey(t => t.UserId);

            // Properties
            Property(t => t.UserId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Over-length texts fail Entity Framework validation on save.
            Property(t => t.AwayText)
                .HasMaxLength(512);

            Property(t => t.AppointmentText)
                .HasMaxLength(512);

            // Table & Column Mappings
            ToTable("UserPresenceData");
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.IsAway).HasColumnName("IsAway");
            Property(t => t.DoNotDisturb).HasColumnName("DoNotDisturb");
            Property(t => t.AwayText).HasColumnName("AwayText");
            Property(t => t.ExpirationDate).HasColumnName("ExpirationDate");
            Property(t => t.AppointmentText).HasColumnName("AppointmentText");
            Property(t => t.AppointmentExpirationDate).HasColumnName("AppointmentExpirationDate");
        }
    }
}

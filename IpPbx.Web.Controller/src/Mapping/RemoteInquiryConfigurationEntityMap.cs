/*
 * Maps RemoteInquiryConfigurationEntity onto ClientRemoteInquiryConfigurationView, one row per
 * user keyed by UserID. Each row holds the enabled flag, an optional PIN of up to 256 characters
 * and whether the PIN is used.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Web.Controller.Mapping
{
    public class RemoteInquiryConfigurationEntityMap : EntityTypeConfiguration<RemoteInquiryConfigurationEntity>
    {
        public RemoteInquiryConfigurationEntityMap()
        {
            // Primary Key
            HasKey(t => t.UserId);

            // Properties
            Property(t => t.PIN)
                .HasMaxLength(256);

            // Table & Column Mappings
            ToTable("ClientRemoteInquiryConfigurationView");
            // Because it is marked identity, Entity Framework never sends UserId on insert and
            // takes the value the database returns instead.
            Property(t => t.UserId).HasColumnName("UserID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Enabled).HasColumnName("Enabled");
            Property(t => t.PIN).HasColumnName("PIN");
            Property(t => t.UsePIN).HasColumnName("UsePIN");
        }
    }
}

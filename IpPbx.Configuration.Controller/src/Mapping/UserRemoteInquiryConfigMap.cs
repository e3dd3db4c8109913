/*
 * Maps UserRemoteInquiryConfig onto ClientRemoteInquiryConfigurationView, one row per UserID
 * holding an enabled flag, a use-PIN flag and a PIN of up to 256 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserRemoteInquiryConfigMap : EntityTypeConfiguration<UserRemoteInquiryConfig>
    {
        public UserRemoteInquiryConfigMap()
        {
            // Primary Key
            this.HasKey(t => t.UserId);

            // Properties
            this.Property(t => t.PIN)
                .HasMaxLength(256);

            // Table & Column Mappings
            this.ToTable("ClientRemoteInquiryConfigurationView");
            // UserId is marked Identity, so Entity Framework leaves it out of inserts and reads
            // back the value the database produces.
            this.Property(t => t.UserId).HasColumnName("UserID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Enabled).HasColumnName("Enabled");
            this.Property(t => t.UsePIN).HasColumnName("UsePIN");
            this.Property(t => t.PIN).HasColumnName("PIN");
        }
    }
}

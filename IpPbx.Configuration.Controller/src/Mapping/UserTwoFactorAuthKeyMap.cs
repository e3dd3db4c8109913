/*
 * Configures Entity Framework to keep one two-factor key row per user in the UserTwoFactorAuthKey
 * table, storing only the encrypted form of the preshared key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserTwoFactorAuthKeyMap : EntityTypeConfiguration<UserTwoFactorAuthKey>
    {
        public UserTwoFactorAuthKeyMap()
        {
            // Primary Key
            HasKey(t => t.UserId);

            // UserId is written as given rather than generated, and as the whole key it allows
            // only one row per user.
            Property(t => t.UserId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(t => t.PresharedKeyEncrypted)
                .IsRequired()
                .HasMaxLength(2000);

            Property(t => t.Thumbprint)
                .IsRequired()
                .HasMaxLength(80);

            // As a row version the column is filled by the database and used as a concurrency
            // token, so saving a row changed since it was read fails.
            Property(t => t.Timestamp)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // PresharedKey has no column; only PresharedKeyEncrypted is persisted.
            Ignore(t => t.PresharedKey);

            // Table & Column Mappings
            ToTable("UserTwoFactorAuthKey");
            Property(t => t.UserId).HasColumnName("UserId");
            Property(t => t.CreatedAt).HasColumnName("CreatedAt");
            Property(t => t.LastUsedAt).HasColumnName("LastUsedAt");
            Property(t => t.PresharedKeyEncrypted).HasColumnName("PresharedKeyEncrypted");
            Property(t => t.Thumbprint).HasColumnName("Thumbprint");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

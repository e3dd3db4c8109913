/*
 * Entity Framework 6 configuration for the internal number stored for one phone key of one user.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the InternalNumberPhoneKeyContent table: the number a user's busy-lamp key monitors.
    /// </summary>
    public class InternalNumberPhoneKeyContentMap : EntityTypeConfiguration<InternalNumberPhoneKeyContent>
    {
        public InternalNumberPhoneKeyContentMap()
        {
            // The key is the pair UserId, PhoneKeyId, so each key of a user holds at most one
            // number; both values come from the caller, never from the database.
            HasKey(t => new { t.UserId, t.PhoneKeyId });
            Property(t => t.UserId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.PhoneKeyId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // InternalNumber is required and takes up to 30 characters.
            Property(t => t.InternalNumber).IsRequired().HasMaxLength(30);

            ToTable("InternalNumberPhoneKeyContent");
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.PhoneKeyId).HasColumnName("PhoneKeyID");
            Property(t => t.InternalNumber).HasColumnName("InternalNumber");
        }
    }
}

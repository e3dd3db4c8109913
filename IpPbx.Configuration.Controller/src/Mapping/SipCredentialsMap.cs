/*
 * Configures how Entity Framework maps SipCredentials rows: an identity EntryID key, length limits
 * on the SIP strings, and the table and column names.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the SipCredentials table: one row per user, device configuration type and device id.
    /// </summary>
    public class SipCredentialsMap : EntityTypeConfiguration<SipCredentials>
    {
        public SipCredentialsMap()
        {
            HasKey(t => t.EntryID);
            // The database generates EntryID on insert, so a new entry's EntryID is known only
            // after SaveChanges.
            Property(t => t.EntryID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.DeviceID).HasMaxLength(128);
            // SIPUserID is the only required string, so SIPUserName, DeviceID and SipPasswordHash
            // may each be null.
            Property(t => t.SIPUserID).IsRequired().HasMaxLength(256);
            Property(t => t.SIPUserName).HasMaxLength(256);
            Property(t => t.SipPasswordHash).HasMaxLength(256);

            ToTable("SipCredentials");
            Property(t => t.EntryID).HasColumnName("EntryID");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.DeviceConfigType).HasColumnName("DeviceConfigType");
            Property(t => t.DeviceID).HasColumnName("DeviceID");
            Property(t => t.SIPUserID).HasColumnName("SIPUserID");
            Property(t => t.SIPUserName).HasColumnName("SIPUserName");
            Property(t => t.SipPasswordHash).HasColumnName("SipPasswordHash");
        }
    }
}

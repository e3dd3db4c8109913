/*
 * Maps UserNTAccount onto the UserNTAccounts table, where each row has its own EntryID key and
 * links a UserID to an account name of up to 256 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserNTAccountMap : EntityTypeConfiguration<UserNTAccount>
    {
        public UserNTAccountMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryID);

            // Properties
            this.Property(t => t.UserID)
                .IsRequired();

            // UserID and NTAccount must both be set before saving. Because EntryID and not UserID
            // is the key, nothing in this map stops one user from having several account rows.
            this.Property(t => t.NTAccount)
                .IsRequired()
                .HasMaxLength(256);

            // Table & Column Mappings
            this.ToTable("UserNTAccounts");
            this.Property(t => t.EntryID).HasColumnName("EntryID");
            this.Property(t => t.UserID).HasColumnName("UserID");
            this.Property(t => t.NTAccount).HasColumnName("NTAccount");
        }
    }
}

/*
 * Maps RemoteInquiryCredentialsEntity onto ClientRemoteInquiryCredentialsView, one row per user
 * keyed by UserID. Each row has a required user name and password, plus the folder, the server
 * name and the SSL and from-address flags.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Web.Controller.Mapping
{
    public class RemoteInquiryCredentialsEntityMap : EntityTypeConfiguration<RemoteInquiryCredentialsEntity>
    {
        public RemoteInquiryCredentialsEntityMap()
        {
            // Primary Key
            HasKey(t => t.UserId);

            // Properties
            Property(t => t.UserName)
                .IsRequired()
                .HasMaxLength(256);

            // Both limits are 256 characters, and a null or longer value stops SaveChanges with a
            // validation error.
            Property(t => t.Password)
                .IsRequired()
                .HasMaxLength(256);

            // Table & Column Mappings
            ToTable("ClientRemoteInquiryCredentialsView");
            // As in the configuration mapping, the key is treated as generated by the database and
            // is left out of inserts.
            Property(t => t.UserId).HasColumnName("UserID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.UserName).HasColumnName("UserName");
            Property(t => t.Password).HasColumnName("Password");
            Property(t => t.Folder).HasColumnName("Folder");
            Property(t => t.ServerName).HasColumnName("ServerName");
            Property(t => t.UseSsl).HasColumnName("UseSsl");
            Property(t => t.UseFromAddress).HasColumnName("UseFromAddress");
        }
    }
}

/*
 * Maps UserPhoneConfig onto UserPhoneView in the given schema, with "dbo" as the default, and
 * gives each column an explicit SQL type as well as a name. A row holds a user's name, desk-phone
 * PIN, count of failed PIN attempts, auto-login settings and locked flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserPhoneViewMap : EntityTypeConfiguration<UserPhoneConfig>
    {
        public UserPhoneViewMap()
            : this("dbo")
        {
        }

        public UserPhoneViewMap(string schema)
        {
            ToTable("UserPhoneView", schema);
            HasKey(x => new { x.UserId });

            // UserId is marked Identity, so Entity Framework leaves it out of inserts and reads
            // back the value the database produces.
            Property(x => x.UserId).HasColumnName("UserID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("Name").HasColumnType("nvarchar").IsRequired().HasMaxLength(80).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // ObleRoPin is nvarchar(16) here, matching the 16-character cap UserMap puts on User's
            // property of the same name.
            Property(x => x.ObleRoPin).HasColumnName("ObleRoPin").HasColumnType("nvarchar").IsOptional().HasMaxLength(16);
            Property(x => x.NumFailedPinAuth).HasColumnName("NumFailedPINAuth").HasColumnType("int").IsOptional();
            Property(x => x.AutoLogin).HasColumnName("AutoLogin").HasColumnType("bit").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.AutoLoginEndpoint).HasColumnName("AutoLoginEndpoint").HasColumnType("tinyint").IsOptional();
            // AutoLoginPhone is the only non-Unicode text column here. IsUnicode(false) keeps it
            // in line with its varchar(20) type.
            Property(x => x.AutoLoginPhone).HasColumnName("AutoLoginPhone").HasColumnType("varchar").IsOptional().IsUnicode(false).HasMaxLength(20);
            Property(x => x.Locked).HasColumnName("Locked").HasColumnType("bit").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
        }
    }
}

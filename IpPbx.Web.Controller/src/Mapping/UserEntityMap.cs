/*
 * Maps UserEntity onto the Users table, with an identity key and two required one-to-many
 * collections. Every other listed property except LoginDeviceType is marked Computed. Entity
 * Framework therefore leaves those columns out of inserts and updates and reads them back after
 * saving, so through this mapping only LoginDeviceType is written.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class UserEntityMap : EntityTypeConfiguration<UserEntity>
    {
        public UserEntityMap()
        {
            // Primary Key
            HasKey(t => t.UserId);

            // Table & Column Mappings
            ToTable("Users");
            Property(t => t.UserId)
                .HasColumnName("UserID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.LocationId)
                .HasColumnName("LocationID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            Property(t => t.FeatureProfileId).HasColumnName("FeatureProfileID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            // The property names differ from the columns here: CallRightsProfileId uses ProfileID,
            // and IsLocked uses Locked.
            Property(t => t.CallRightsProfileId).HasColumnName("ProfileID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            Property(t => t.Name).HasColumnName("Name").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            Property(t => t.IsLocked).HasColumnName("Locked").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            Property(t => t.Comment).HasColumnName("Comment").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
            Property(t => t.LoginDeviceType)
                .HasColumnName("LoginDeviceType");

            // Relationships
            HasMany(t => t.Numbers)
                .WithRequired()
                .HasForeignKey(t => t.UserId);

            HasMany(t => t.Memberships)
                .WithRequired()
                .HasForeignKey(t => t.UserId);
        }
    }
}

/*
 * Maps UserEntryUaCsta onto the UserUaCstaView view, exposing user id, name, lock state and
 * feature profile id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Info;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserUaCstaViewMap : EntityTypeConfiguration<UserEntryUaCsta>
    {
        public UserUaCstaViewMap()
        {
            // Entity Framework needs a key, so rows are identified by UserID, Name and Locked
            // together; rows equal in all three are treated as one entity.
            HasKey(
                t => new
                {
                    t.UserID,
                    t.Name,
                    t.Locked
                });

            Property(t => t.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(80);

            ToTable("UserUaCstaView");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Locked).HasColumnName("Locked");
            Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");

            // LoginId has no column in the view, so queries leave it at its default.
            Ignore(t => t.LoginId);
        }
    }
}

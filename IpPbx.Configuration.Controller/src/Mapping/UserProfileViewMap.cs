/*
 * Maps UserProfileInfo onto UserProfileView, giving each user's admin, feature and calling-right
 * profile IDs along with the conference flag, name and short name. Generated options are set in a
 * first pass and column names in a second, and both passes configure the same properties.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserProfileViewMap : EntityTypeConfiguration<UserProfileInfo>
    {
        public UserProfileViewMap()
        {
            this.HasKey(t => t.UserID);

            // UserID is treated as database-generated, while the three profile IDs use None, so
            // Entity Framework sends whatever values the caller sets for them.
            this.Property(t => t.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.AdminProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.FeatureProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.CallingRightProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.ToTable("UserProfileView");
            this.Property(t => t.UserID).HasColumnName("UserID");
            this.Property(t => t.AdminProfileID).HasColumnName("AdminProfileID");
            this.Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");
            // CallingRightProfileID is the only property whose column name differs from its own
            // name. It reads the ProfileID column, the same column name UserMap gives
            // User.ProfileID in Users.
            this.Property(t => t.CallingRightProfileID).HasColumnName("ProfileID");
            this.Property(t => t.ConferenceUser).HasColumnName("ConferenceUser");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.ShortName).HasColumnName("ShortName");
        }
    }
}

/*
 * Entity Framework 6 configuration that reads group membership rows from a view, one row per group
 * and user.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the GroupMemberWebAdminView view (read only): the members of each group.
    /// </summary>
    public class GroupMemberWebInfoMap : EntityTypeConfiguration<GroupMemberWebInfo>
    {
        public GroupMemberWebInfoMap()
        {
            // The key is composite in the order GroupID, UserID: a user appears once per group,
            // Find takes the values in that order, and neither part is generated.
            HasKey(t => new { t.GroupID, t.UserID });
            Property(t => t.GroupID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.Username).HasMaxLength(80);

            ToTable("GroupMemberWebAdminView");
            Property(t => t.GroupID).HasColumnName("GroupID");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Username).HasColumnName("Username");
            // Position is read as stored; this mapping applies no ordering.
            Property(t => t.Position).HasColumnName("Position");
        }
    }
}

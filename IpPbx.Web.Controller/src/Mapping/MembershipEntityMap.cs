using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    /// <summary>
    /// Maps a user's membership in a group; one row per UserID and GroupID pair, so a duplicate
    /// pair violates the key.
    /// </summary>
    public class MembershipEntityMap : EntityTypeConfiguration<MembershipEntity>
    {
        public MembershipEntityMap()
        {
            // Primary Key
            this.HasKey(t => new { t.UserId, t.GroupId});

            // Properties
            this.Property(t => t.UserId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Both key parts are supplied in code, so the values set for them are sent on insert.
            this.Property(t => t.GroupId)
                        .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("Membership");
            this.Property(t => t.UserId).HasColumnName("UserID");
            // GroupID doubles as the required foreign key to Group, and Group has no back
            // collection.
            this.Property(t => t.GroupId).HasColumnName("GroupID");
            
            // Relationships
            this.HasRequired(t => t.Group)
                .WithMany()
                .HasForeignKey(t => t.GroupId);
        }
    }
}

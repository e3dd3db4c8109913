/*
 * Tells Entity Framework how to store Membership rows. The key is the pair UserID and GroupID, and
 * the table also holds a Position column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class MembershipMap : EntityTypeConfiguration<Model.Membership>
    {
        public MembershipMap()
        {
            // primary key
            HasKey(t => new {t.UserID, t.GroupID});
            // With DatabaseGeneratedOption.None, the database never creates either key column, so
            // every insert must set both IDs itself.
            Property(t => t.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.GroupID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // table & column mappings
            ToTable("Membership");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.GroupID).HasColumnName("GroupID");
            Property(t => t.Position).HasColumnName("Position");
        }
    }
}

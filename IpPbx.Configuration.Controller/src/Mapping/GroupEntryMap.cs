/*
 * Entity Framework 6 configuration for groups, reduced to the identity key and the name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the Groups table (id and name only).
    /// </summary>
    public class GroupEntryMap : EntityTypeConfiguration<GroupEntry>
    {
        public GroupEntryMap()
        {
            HasKey(t => t.GroupId);
            Property(t => t.GroupId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Name is required and limited to 80 characters, while the database assigns GroupId on
            // insert.
            Property(t => t.Name).IsRequired().HasMaxLength(80);

            ToTable("Groups");
            Property(t => t.GroupId).HasColumnName("GroupID");
            Property(t => t.Name).HasColumnName("Name");
        }
    }
}

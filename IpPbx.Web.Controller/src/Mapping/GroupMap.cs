/*
 * Maps the Group model to the Groups table, with GroupID generated by the database and a required
 * Name of at most 80 characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller.Mapping
{
    public class GroupMap : EntityTypeConfiguration<Group>
    {
        public GroupMap()
        {
            // Primary Key
            this.HasKey(t => t.GroupId);

            // Properties
            this.Property(t => t.GroupId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // A null Name, or one longer than 80 characters, fails validation before saving, and
            // the column is created NOT NULL.
            this.Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(80);

            // Table & Column Mappings
            this.ToTable("Groups");
            this.Property(t => t.GroupId).HasColumnName("GroupID");
            this.Property(t => t.Name).HasColumnName("Name");
        }
    }
}

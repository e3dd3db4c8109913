/*
 * Maps ExternalGroup to the ExternalGroup table, keyed by ExternalGroupID, with a required Name of
 * up to 80 characters and an optional Comment of up to 256. Each group belongs to exactly one
 * connected site through ConnectedIpPbxID, and it appears in that site's ExternalGroups
 * collection.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class ExternalGroupMap : EntityTypeConfiguration<ExternalGroup>
    {
        public ExternalGroupMap()
        {
			// Primary Key
			this.HasKey(t => t.ExternalGroupID);

			// Properties
			this.Property(t => t.Name)
				.IsRequired()
				.HasMaxLength(80);

			this.Property(t => t.Comment)
				.HasMaxLength(256);

			// Table & Column Mappings
			this.ToTable("ExternalGroup");
			this.Property(t => t.ExternalGroupID).HasColumnName("ExternalGroupID");
			// ConnectedIpPbxID is also the foreign key of the required ConnectedSite relationship
			// configured below. Each group row must therefore name an existing site.
			this.Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
			this.Property(t => t.Name).HasColumnName("Name");
			this.Property(t => t.Timestamp).HasColumnName("Timestamp");
			this.Property(t => t.GroupID).HasColumnName("GroupID");
			this.Property(t => t.Comment).HasColumnName("Comment");

			// Relationships
			this.HasRequired(t => t.ConnectedSite)
				.WithMany(t => t.ExternalGroups)
				.HasForeignKey(d => d.ConnectedIpPbxID);

        }
    }
}

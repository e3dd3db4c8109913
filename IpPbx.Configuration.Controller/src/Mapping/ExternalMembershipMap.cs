/*
 * Maps ExternalMembership to the ExternalMembership table as a link row. Its key is the
 * combination of site, user and group IDs. Each row is tied to its connected site through
 * ConnectedIpPbxID and listed in that site's ExternalMemberships.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class ExternalMembershipMap : EntityTypeConfiguration<ExternalMembership>
    {
        public ExternalMembershipMap()
        {
			// Primary Key
			this.HasKey(t => new { t.ConnectedIpPbxID, t.UserID, t.GroupID });
			// None of the three composite key parts is generated by the database. The caller must
			// set ConnectedIpPbxID, UserID and GroupID before insert, and a second row with the
			// same three values breaks the key.
			this.Property(t => t.ConnectedIpPbxID).HasDatabaseGeneratedOption( DatabaseGeneratedOption.None);
			this.Property(t => t.UserID).HasDatabaseGeneratedOption( DatabaseGeneratedOption.None);
			this.Property(t => t.GroupID).HasDatabaseGeneratedOption( DatabaseGeneratedOption.None);

			// Table & Column Mappings
			this.ToTable("ExternalMembership");
			this.Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
			this.Property(t => t.UserID).HasColumnName("UserID");
			this.Property(t => t.GroupID).HasColumnName("GroupID");

			// Relationships
			this.HasRequired(t => t.ConnectedSite)
				.WithMany(t => t.ExternalMemberships)
				.HasForeignKey(d => d.ConnectedIpPbxID);

        }
    }
}

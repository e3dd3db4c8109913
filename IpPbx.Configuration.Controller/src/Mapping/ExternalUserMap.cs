/*
 * Maps ExternalUser to the ExternalUsers table with ExternalUserID as key. Name is required and
 * capped at 80 characters, while Comment and EMailAddr are optional and capped at 256. Each user
 * is bound to one connected site through ConnectedIpPbxID and is listed in that site's
 * ExternalUsers collection.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class ExternalUserMap : EntityTypeConfiguration<ExternalUser>
    {
        public ExternalUserMap()
        {
			// Primary Key
			this.HasKey(t => t.ExternalUserID);

			// Properties
			this.Property(t => t.Name)
				.IsRequired()
				.HasMaxLength(80);

			this.Property(t => t.Comment)
				.HasMaxLength(256);

			// EMailAddr keeps one address inline, with the same 256-character limit as the Address
			// column of ExternalUserEmailAddresses.
			this.Property(t => t.EMailAddr)
				.HasMaxLength(256);

			// Table & Column Mappings
			this.ToTable("ExternalUsers");
			this.Property(t => t.ExternalUserID).HasColumnName("ExternalUserID");
			this.Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
			// UserID is a separate column from the ExternalUserID key. This map gives it no
			// uniqueness rule and no relationship.
			this.Property(t => t.UserID).HasColumnName("UserID");
			this.Property(t => t.Name).HasColumnName("Name");
			this.Property(t => t.TimeStamp).HasColumnName("TimeStamp");
			this.Property(t => t.Comment).HasColumnName("Comment");
			this.Property(t => t.EMailAddr).HasColumnName("EMailAddr");
			this.Property(t => t.LoginDeviceType).HasColumnName("LoginDeviceType");

			// Relationships
			this.HasRequired(t => t.ConnectedSite)
				.WithMany(t => t.ExternalUsers)
				.HasForeignKey(d => d.ConnectedIpPbxID);

        }
    }
}

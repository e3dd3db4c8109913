/*
 * Maps ExternalUserEmailAddress to the ExternalUserEmailAddresses table, keyed by
 * ExternalAddressID, with a required Address of up to 256 characters. Each address row must belong
 * to a connected site through ConnectedIpPbxID. The row appears in that site's
 * ExternalUserEmailAddresses collection.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class ExternalUserEmailAddressMap : EntityTypeConfiguration<ExternalUserEmailAddress>
    {
        public ExternalUserEmailAddressMap()
        {
			// Primary Key
			this.HasKey(t => t.ExternalAddressID);

			// Properties
			this.Property(t => t.Address)
				.IsRequired()
				.HasMaxLength(256);

			// Table & Column Mappings
			this.ToTable("ExternalUserEmailAddresses");
			this.Property(t => t.ExternalAddressID).HasColumnName("ExternalAddressID");
			this.Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
			// OwnerID has no relationship configured in this map, so the link to an owner is not
			// modelled by this configuration.
			this.Property(t => t.OwnerID).HasColumnName("OwnerID");
			this.Property(t => t.Address).HasColumnName("Address");
			this.Property(t => t.Type).HasColumnName("Type");
			this.Property(t => t.TimeStamp).HasColumnName("TimeStamp");

			// Relationships
			this.HasRequired(t => t.ConnectedSite)
				.WithMany(t => t.ExternalUserEmailAddresses)
				.HasForeignKey(d => d.ConnectedIpPbxID);

        }
    }
}

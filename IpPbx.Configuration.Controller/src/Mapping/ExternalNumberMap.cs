/*
 * Maps ExternalNumber to the plural ExternalNumbers table, keyed by ExternalNumberID, with a
 * required Number of up to 128 characters. The other properties, including the IsInternal,
 * IsFaxNumber and Hide flags, are mapped by column name only.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class ExternalNumberMap : EntityTypeConfiguration<ExternalNumber>
    {
        public ExternalNumberMap()
        {
			// Primary Key
			this.HasKey(t => t.ExternalNumberID);

			// Properties
			this.Property(t => t.Number)
				.IsRequired()
				.HasMaxLength(128);

			// Table & Column Mappings
			this.ToTable("ExternalNumbers");
			this.Property(t => t.ExternalNumberID).HasColumnName("ExternalNumberID");
			// Unlike the other External maps, this map configures no ConnectedSite relationship
			// for ConnectedIpPbxID. It is a plain column here.
			this.Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
			// OwnerType and OwnerID get no relationship in this map, so EF models them as plain
			// values.
			this.Property(t => t.OwnerType).HasColumnName("OwnerType");
			this.Property(t => t.OwnerID).HasColumnName("OwnerID");
			this.Property(t => t.IsInternal).HasColumnName("IsInternal");
			this.Property(t => t.Number).HasColumnName("Number");
			this.Property(t => t.IsFaxNumber).HasColumnName("IsFaxNumber");
			this.Property(t => t.Hide).HasColumnName("Hide");
        }
    }
}

/*
 * Maps the EndPoint entity to the EndPoint table. EndPointId is an identity key, so the database
 * generates it and EF reads it back after insert instead of taking it from the caller. Protocol is
 * capped at 20 characters, and Host and Path at 128.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class EndPointMap : EntityTypeConfiguration<EndPoint>
    {
        public EndPointMap()
        {
			// Primary Key
			this.HasKey(t => t.EndPointId);

			// Properties
			this.Property(t => t.EndPointId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

			this.Property(t => t.Protocol)
				.HasMaxLength(20);

			// Host is the only property made required here, so an EndPoint with a null Host fails
			// validation on save. Protocol and Path may stay null.
			this.Property(t => t.Host)
				.IsRequired()
				.HasMaxLength(128);

			this.Property(t => t.Path)
				.HasMaxLength(128);

			// Table & Column Mappings
			this.ToTable("EndPoint");
			this.Property(t => t.EndPointId).HasColumnName("EndPointId");
			this.Property(t => t.Protocol).HasColumnName("Protocol");
			this.Property(t => t.Host).HasColumnName("Host");
			this.Property(t => t.Path).HasColumnName("Path");
			this.Property(t => t.Port).HasColumnName("Port");
        }
    }
}

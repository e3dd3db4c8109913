/*
 * Maps GlobalConfigEntity to a GlobalConfig table in a schema the caller chooses, with an identity
 * key and a required integer MessagingSystem column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class GlobalConfigEntityMap : EntityTypeConfiguration<GlobalConfigEntity>
    {
        /// <summary>
        /// With no argument, the table goes in the dbo schema.
        /// </summary>
        public GlobalConfigEntityMap() : this("dbo")
        {
        }

        public GlobalConfigEntityMap(string schema)
        {
            this.ToTable("GlobalConfig", schema);
            this.HasKey(x => x.EntryId);

            // The store type is fixed to int, and the database generates the key on insert.
            this.Property(x => x.EntryId).HasColumnName("EntryID").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(x => x.MessagingSystem).HasColumnName("MessagingSystem").HasColumnType("int").IsRequired();
        }
    }
}

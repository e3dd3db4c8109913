/*
 * Maps ClientUserDataKeyEntity to the ClientUserDataKey table, with ClientUserDataKeyID as the key
 * and Name limited to 80 characters.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class ClientUserDataKeyEntityMap : EntityTypeConfiguration<ClientUserDataKeyEntity>
    {
        public ClientUserDataKeyEntityMap()
        {
            // Primary Key
            HasKey(t => t.ClientUserDataKeyID);

            // Properties
            Property(t => t.Name)
                .HasMaxLength(80);

            // Timestamp is an 8-byte fixed-length row version that the database sets on every
            // write. EF adds it to the WHERE clause of updates and deletes, so SaveChanges throws
            // a concurrency exception if someone else changed the row since it was loaded.
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            // Table & Column Mappings
            ToTable("ClientUserDataKey");
            Property(t => t.ClientUserDataKeyID).HasColumnName("ClientUserDataKeyID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

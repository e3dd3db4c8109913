/*
 * Entity Framework 6 configuration for the client data key names, with an eight-byte rowversion
 * used for optimistic concurrency.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the ClientUserDataKey table, the names of client data values.
    /// </summary>
    public class ClientUserDataKeyMap : EntityTypeConfiguration<ClientUserDataKey>
    {
        public ClientUserDataKeyMap()
        {
            HasKey(t => t.ClientUserDataKeyID);
            Property(t => t.Name).HasMaxLength(80);
            // IsRowVersion makes Timestamp a store-generated concurrency token: if the stored
            // value changed after the row was read, an update or delete affects no row and EF
            // raises a concurrency exception.
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            ToTable("ClientUserDataKey");
            Property(t => t.ClientUserDataKeyID).HasColumnName("ClientUserDataKeyID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

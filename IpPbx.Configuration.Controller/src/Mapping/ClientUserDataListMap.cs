/*
 * Entity Framework 6 configuration for a user's client data lists: a required name of up to 50
 * characters, an optional display name, timing and import columns, a count limit, a filter and a
 * rowversion.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the ClientUserDataList table, a user's named list of key/value client data.
    /// </summary>
    public class ClientUserDataListMap : EntityTypeConfiguration<ClientUserDataList>
    {
        public ClientUserDataListMap()
        {
            HasKey(t => t.ClientUserDataListID);
            Property(t => t.Name).IsRequired().HasMaxLength(50);
            Property(t => t.DisplayName).HasMaxLength(100);
            // Timestamp is the concurrency token, so a stale list update fails with a concurrency
            // exception and does not overwrite newer data.
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            ToTable("ClientUserDataList");
            Property(t => t.ClientUserDataListID).HasColumnName("ClientUserDataListID");
            // UserID is a plain column here; this map sets up no navigation to a user.
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.DisplayName).HasColumnName("DisplayName");
            Property(t => t.Created).HasColumnName("Created");
            Property(t => t.Updated).HasColumnName("Updated");
            Property(t => t.Imported).HasColumnName("Imported");
            Property(t => t.MaxCount).HasColumnName("MaxCount");
            Property(t => t.Filter).HasColumnName("Filter");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

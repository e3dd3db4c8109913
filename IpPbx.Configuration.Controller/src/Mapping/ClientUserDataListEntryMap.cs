/*
 * Entity Framework 6 configuration for single list entries: each entry belongs to one list, names
 * one key, holds an int and a string value, and is guarded by a rowversion.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the ClientUserDataListEntry table: one value of a list, named by its key.
    /// </summary>
    public class ClientUserDataListEntryMap : EntityTypeConfiguration<ClientUserDataListEntry>
    {
        public ClientUserDataListEntryMap()
        {
            HasKey(t => t.ClientUserDataListEntryID);
            Property(t => t.ValueString).HasMaxLength(256);
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            ToTable("ClientUserDataListEntry");
            Property(t => t.ClientUserDataListEntryID).HasColumnName("ClientUserDataListEntryID");
            Property(t => t.ClientUserDataListID).HasColumnName("ClientUserDataListID");
            // UserDataKey is the foreign key to ClientUserDataKey, not a name; the relationship
            // below binds it.
            Property(t => t.UserDataKey).HasColumnName("UserDataKey");
            Property(t => t.ValueInt).HasColumnName("ValueInt");
            Property(t => t.ValueString).HasColumnName("ValueString");
            Property(t => t.Timestamp).HasColumnName("Timestamp");

            // Both relationships are required, so an entry cannot be saved without an existing
            // list and key; each side reaches its entries through its ClientUserDataListEntries
            // collection.
            HasRequired(t => t.ClientUserDataKey)
                .WithMany(t => t.ClientUserDataListEntries)
                .HasForeignKey(d => d.UserDataKey);
            HasRequired(t => t.ClientUserDataList)
                .WithMany(t => t.ClientUserDataListEntries)
                .HasForeignKey(d => d.ClientUserDataListID);
        }
    }
}

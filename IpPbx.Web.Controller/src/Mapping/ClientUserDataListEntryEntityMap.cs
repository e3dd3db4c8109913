/*
 * Maps ClientUserDataListEntryEntitiy, one stored value of a user data list, to the
 * ClientUserDataListEntry table. Each row carries an int value and a string value of up to 256
 * characters. It links through two required foreign keys to the key it names and to the list it
 * belongs to.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class ClientUserDataListEntryEntityMap : EntityTypeConfiguration<ClientUserDataListEntryEntitiy>
    {
        public ClientUserDataListEntryEntityMap()
        {
            // Primary Key
            HasKey(t => t.ClientUserDataListEntryID);

            // Properties
            Property(t => t.ValueString)
                .HasMaxLength(256);

            // Uses the same row-version setup as the key table: the database fills Timestamp, and
            // EF checks it on updates and deletes for optimistic concurrency.
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            // Table & Column Mappings
            ToTable("ClientUserDataListEntry");
            Property(t => t.ClientUserDataListEntryID).HasColumnName("ClientUserDataListEntryID");
            Property(t => t.ClientUserDataListID).HasColumnName("ClientUserDataListID");
            Property(t => t.UserDataKey).HasColumnName("UserDataKey");
            Property(t => t.ValueInt).HasColumnName("ValueInt");
            Property(t => t.ValueString).HasColumnName("ValueString");
            Property(t => t.Timestamp).HasColumnName("Timestamp");

            // Relationships
            HasRequired(t => t.ClientUserDataKey)
                .WithMany(t => t.ClientUserDataListEntries)
                .HasForeignKey(d => d.UserDataKey);
            // Every entry must belong to a list through ClientUserDataListID. The list's
            // ClientUserDataListEntries collection is the inverse side, which UserProfiles loads
            // with Include.
            HasRequired(t => t.ClientUserDataList)
                .WithMany(t => t.ClientUserDataListEntries)
                .HasForeignKey(d => d.ClientUserDataListID);
        }
    }
}

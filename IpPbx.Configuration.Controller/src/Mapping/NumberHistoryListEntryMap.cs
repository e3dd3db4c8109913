/*
 * Maps NumberHistoryListEntry entities to a table of the same name. Each entry must belong to
 * exactly one NumberHistoryList through NumberHistoryListID, and the list reaches its entries
 * through its NumberHistoryListEntries collection.
 */
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class NumberHistoryListEntryMap : EntityTypeConfiguration<Model.NumberHistoryListEntry>
    {
        public NumberHistoryListEntryMap()
        {
            // primary key
            HasKey(t => t.NumberHistoryListEntryID);

            // DialNumber cannot be null and holds at most 256 characters. A longer value fails
            // Entity Framework validation when SaveChanges runs.
            Property(t => t.DialNumber)
                .IsRequired()
                .HasMaxLength(256);

            // Timestamp is an 8-byte row version used as a concurrency token. Updates include it
            // in their WHERE clause. If another writer changed the row after it was loaded,
            // SaveChanges throws a concurrency exception rather than overwriting that change.
            Property(t => t.Timestamp)
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // table & column mappings
            ToTable("NumberHistoryListEntry");
            Property(t => t.NumberHistoryListEntryID).HasColumnName("NumberHistoryListEntryID");
            // NumberHistoryListID is also the foreign key of the required relationship set up
            // below, so it must point to an existing list.
            Property(t => t.NumberHistoryListID).HasColumnName("NumberHistoryListID");
            Property(t => t.HistoryNumber).HasColumnName("HistoryNumber");
            Property(t => t.DialNumber).HasColumnName("DialNumber");
            Property(t => t.Timestamp).HasColumnName("Timestamp");

            // Relationships
            HasRequired(t => t.NumberHistoryList)
                .WithMany(t => t.NumberHistoryListEntries)
                .HasForeignKey(d => d.NumberHistoryListID);
        }
    }
}

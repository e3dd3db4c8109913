/*
 * Configures how Entity Framework maps the callback-on-busy item entity to the CallbackOnBusyItem
 * table. It sets the key, string limits, a row-version column for optimistic concurrency and
 * explicit column names. Each item has a required link to its owning list through
 * CallbackOnBusyListID, and the list's CallbackOnBusyItems collection holds its items.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class CallbackOnBusyItemMap : EntityTypeConfiguration<CallbackOnBusyItem>
    {
        public CallbackOnBusyItemMap()
        {
            // Primary Key
            this.HasKey(t => t.CallbackOnBusyItemID);

            // PeersNumber is the only required string here, so a null value fails validation on
            // save. The peer user name and own extension may be null, and all three strings are
            // capped at 256 characters.
            this.Property(t => t.PeersNumber)
                .IsRequired()
                .HasMaxLength(256);

            this.Property(t => t.PeersPbxUserName)
                .HasMaxLength(256);

            this.Property(t => t.OwnExtension)
                .HasMaxLength(256);

            // As a fixed 8-byte row version, Timestamp is set by the database on every write, and
            // its loaded value is checked on update and delete. Saving a row that was changed
            // elsewhere therefore fails with a concurrency error.
            this.Property(t => t.Timestamp)
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // Table & Column Mappings
            this.ToTable("CallbackOnBusyItem");
            this.Property(t => t.CallbackOnBusyItemID).HasColumnName("CallbackOnBusyItemID");
            this.Property(t => t.CallbackOnBusyListID).HasColumnName("CallbackOnBusyListID");
            this.Property(t => t.CallbackOnBusyItemNumber).HasColumnName("CallbackOnBusyItemNumber");
            this.Property(t => t.ItemId).HasColumnName("ItemId");
            this.Property(t => t.Time).HasColumnName("Time");
            this.Property(t => t.PeersNumber).HasColumnName("PeersNumber");
            this.Property(t => t.PeersPbxUserName).HasColumnName("PeersPbxUserName");
            this.Property(t => t.PeerUserId).HasColumnName("PeerUserId");
            this.Property(t => t.OwnExtension).HasColumnName("OwnExtension");
            this.Property(t => t.Singaled).HasColumnName("Singaled");
            this.Property(t => t.OwnLine).HasColumnName("OwnLine");
            this.Property(t => t.Timestamp).HasColumnName("Timestamp");

            // Relationships
            this.HasRequired(t => t.CallbackOnBusyList)
                .WithMany(t => t.CallbackOnBusyItems)
                .HasForeignKey(d => d.CallbackOnBusyListID);
        }
    }
}

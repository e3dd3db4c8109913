/*
 * Entity Framework 6 configuration for the entries of a line key list: required text for the
 * outgoing extension, the incoming extensions and the label, plus flags, wrap-up settings, a
 * rowversion and a required link to the owning list.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the LineKeyListEntry table, the keys of a line key list.
    /// </summary>
    public class LineKeyListEntryMap : EntityTypeConfiguration<LineKeyListEntry>
    {
        public LineKeyListEntryMap()
        {
            HasKey(t => t.LineKeyListEntryID);
            Property(t => t.ExtensionOutgoing).IsRequired().HasMaxLength(30);
            // The incoming extensions field takes up to 1024 characters, against 30 for the single
            // outgoing extension.
            Property(t => t.ExtensionsIncomming).IsRequired().HasMaxLength(1024);
            Property(t => t.Label).IsRequired().HasMaxLength(256);
            // Timestamp protects updates to an entry against concurrent changes, which fail with a
            // concurrency exception.
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            ToTable("LineKeyListEntry");
            Property(t => t.LineKeyListEntryID).HasColumnName("LineKeyListEntryID");
            Property(t => t.LineKeyListID).HasColumnName("LineKeyListID");
            Property(t => t.LineKeyNumber).HasColumnName("LineKeyNumber");
            Property(t => t.ExtensionOutgoing).HasColumnName("ExtensionOutgoing");
            Property(t => t.ExtensionsIncomming).HasColumnName("ExtensionsIncomming");
            Property(t => t.Label).HasColumnName("Label");
            Property(t => t.ExtOutByAdmin).HasColumnName("ExtOutByAdmin");
            Property(t => t.HideDialNumber).HasColumnName("HideDialNumber");
            Property(t => t.EnableWrapUpTime).HasColumnName("EnableWrapUpTime");
            Property(t => t.WrapUpTimeout).HasColumnName("WrapUpTimeout");
            Property(t => t.LineDisabled).HasColumnName("LineDisabled");
            Property(t => t.DefaultLine).HasColumnName("DefaultLine");
            Property(t => t.Timestamp).HasColumnName("Timestamp");

            // This is a required relationship through LineKeyListID: an entry needs an existing
            // list, and the list reaches its entries through LineKeyListEntries.
            HasRequired(t => t.LineKeyList)
                .WithMany(t => t.LineKeyListEntries)
                .HasForeignKey(d => d.LineKeyListID);
        }
    }
}

/*
 * Maps LineKeyListEntryEntity to the LineKeyListEntry table and links each entry to the line key
 * list that owns it. Three strings are required and have length caps, Timestamp guards against
 * concurrent edits, and the remaining flags, numbers and timeout only get column names.
 */
using IpPbx.Web.Controller.Entities;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class LineKeyListEntryEntityMap : EntityTypeConfiguration<LineKeyListEntryEntity>
    {
        public LineKeyListEntryEntityMap()
        {
            // Primary Key
            HasKey(t => t.LineKeyListEntryID);

            // Properties
            Property(t => t.ExtensionOutgoing)
                .IsRequired()
                .HasMaxLength(30);

            // Up to 1024 characters, far wider than the 30 allowed for ExtensionOutgoing, and it
            // may not be null.
            Property(t => t.ExtensionsIncomming)
                .IsRequired()
                .HasMaxLength(1024);

            Property(t => t.Label)
                .IsRequired()
                .HasMaxLength(256);

            // Through this row version, an update to an entry that someone else changed after it
            // was loaded is rejected.
            Property(t => t.Timestamp)
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // Table & Column Mappings
            ToTable("LineKeyListEntry");
            // Column names match the property names one to one.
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

            // Relationships
            HasRequired(t => t.LineKeyList)
                .WithMany(t => t.LineKeyListEntries)
                .HasForeignKey(d => d.LineKeyListID);
        }
    }
}

/*
 * Entity Framework 6 configuration for the change log: an identity key, length limits on the user
 * and item texts, and column names, some of which differ from the property only in the casing of
 * ID.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the ChangeLog table (ChangeLogDataAdapter empties it with raw SQL).
    /// </summary>
    public class ChangeLogMap : EntityTypeConfiguration<ChangeLogEntry>
    {
        public ChangeLogMap()
        {
            HasKey(t => t.ChangeLogId);
            Property(t => t.ChangeLogId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.User).HasMaxLength(256);
            Property(t => t.ItemName).HasMaxLength(256);
            Property(t => t.ItemAttributeName).HasMaxLength(128);

            ToTable("ChangeLog");
            // ChangeLogId maps to ChangeLogID and ItemId to ItemID, so renaming a property changes
            // only the lambda while the column stays the same.
            Property(t => t.ChangeLogId).HasColumnName("ChangeLogID");
            Property(t => t.Date).HasColumnName("Date");
            Property(t => t.User).HasColumnName("User");
            Property(t => t.Kind).HasColumnName("Kind");
            Property(t => t.ItemId).HasColumnName("ItemID");
            Property(t => t.ItemName).HasColumnName("ItemName");
            Property(t => t.ItemAttributeName).HasColumnName("ItemAttributeName");
            // OldValue and NewValue have no length, so they take the provider's default string
            // mapping.
            Property(t => t.OldValue).HasColumnName("OldValue");
            Property(t => t.NewValue).HasColumnName("NewValue");
        }
    }
}

/*
 * Entity Framework 6 configuration for line key lists: a required name of up to 50 characters, an
 * optional display name, timing and import columns, a maximum key count and a rowversion.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the LineKeyList table, one named line key list per user.
    /// </summary>
    public class LineKeyListMap : EntityTypeConfiguration<LineKeyList>
    {
        public LineKeyListMap()
        {
            HasKey(t => t.LineKeyListID);
            Property(t => t.Name).IsRequired().HasMaxLength(50);
            Property(t => t.DisplayName).HasMaxLength(100);
            Property(t => t.Timestamp).IsFixedLength().HasMaxLength(8).IsRowVersion();

            ToTable("LineKeyList");
            Property(t => t.LineKeyListID).HasColumnName("LineKeyListID");
            // UserID is a plain column in this map; entries point back to a list through the
            // relationship set up in LineKeyListEntryMap.
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.DisplayName).HasColumnName("DisplayName");
            Property(t => t.Created).HasColumnName("Created");
            Property(t => t.Updated).HasColumnName("Updated");
            Property(t => t.Imported).HasColumnName("Imported");
            // MaxLineKeyCount has no rule here, and nothing in this mapping limits the number of
            // entries to it.
            Property(t => t.MaxLineKeyCount).HasColumnName("MaxLineKeyCount");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

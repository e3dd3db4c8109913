/*
 * Maps LineKeyListEntity to the LineKeyList table. It has the same shape as the client user data
 * list mapping, with MaxLineKeyCount in place of MaxCount and Filter. Entries are linked to a list
 * from the entry side, in the LineKeyListEntry mapping.
 */
using IpPbx.Web.Controller.Entities;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class LineKeyListEntityMap : EntityTypeConfiguration<LineKeyListEntity>
    {
        public LineKeyListEntityMap()
        {
            // Primary Key
            HasKey(t => t.LineKeyListID);

            // Properties
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.DisplayName)
                .HasMaxLength(100);

            // Row-version column: the database changes it on each write, so saving a copy loaded
            // before another write throws a concurrency exception instead of overwriting that
            // write.
            Property(t => t.Timestamp)
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // Table & Column Mappings
            ToTable("LineKeyList");
            Property(t => t.LineKeyListID).HasColumnName("LineKeyListID");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.DisplayName).HasColumnName("DisplayName");
            Property(t => t.Created).HasColumnName("Created");
            Property(t => t.Updated).HasColumnName("Updated");
            Property(t => t.Imported).HasColumnName("Imported");
            // Only the column name is set here, so the column's type and nullability follow the
            // property's type.
            Property(t => t.MaxLineKeyCount).HasColumnName("MaxLineKeyCount");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

/*
 * Maps favorite entries onto the NameKeyListEntry table, one row per entry in a name key list.
 * Each entry refers to its list through NameKeyListID and holds a key number, dial number, label
 * and dialing flags. Several properties carry different names from their columns, so the column
 * mappings below, not the property names, tell where each value is stored.
 */
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    /// <summary>
    /// Provides a mapping for the <see cref="FavoriteEntity"/>.
    /// </summary>
    public class FavoriteEntityMap : EntityTypeConfiguration<FavoriteEntity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteEntityMap"/> class.
        /// </summary>
        public FavoriteEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.FavoriteId);

            // Properties
            this.Property(t => t.FavoriteId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required so every entry names the list it belongs to; only the column is mapped,
            // with no navigation to the list configured.
            this.Property(t => t.FavoriteListId)
                .IsRequired();

            // Index is stored in the NameKeyNumber column, as mapped further down.
            this.Property(t => t.Index)
                .IsRequired();

            // Number and Label are both required and capped at 256 characters, so a null or longer
            // value fails validation before saving.
            this.Property(t => t.Number)
                .IsRequired()
                .HasMaxLength(256);

            this.Property(t => t.Label)
                .IsRequired()
                .HasMaxLength(256);

            // All three dialing flags are required, so none of them may be left without a value.
            this.Property(t => t.IsDialImmediatelyEnabled).IsRequired();

            this.Property(t => t.IsDirectCallEnabled).IsRequired();

            this.Property(t => t.DeleteForDial).IsRequired();

            // Table & Column Mappings
            this.ToTable("NameKeyListEntry");
            this.Property(t => t.FavoriteId).HasColumnName("NameKeyListEntryID");
            this.Property(t => t.FavoriteListId).HasColumnName("NameKeyListID");
            this.Property(t => t.Index).HasColumnName("NameKeyNumber");
            this.Property(t => t.Number).HasColumnName("DialNumber");
            this.Property(t => t.Label).HasColumnName("Label");
            this.Property(t => t.IsDialImmediatelyEnabled).HasColumnName("DialImmediately");
            this.Property(t => t.IsDirectCallEnabled).HasColumnName("DirectCall");
            this.Property(t => t.DeleteForDial).HasColumnName("DeleteForDial");
            // EmployeeId, SiteId and EmployeeType get no required or length rule and map to the
            // IpPbxEntityID, IpPbxSiteID and IpPbxEntityType columns.
            this.Property(t => t.EmployeeId).HasColumnName("IpPbxEntityID");
            this.Property(t => t.SiteId).HasColumnName("IpPbxSiteID");
            this.Property(t => t.EmployeeType).HasColumnName("IpPbxEntityType");
        }
    }
}

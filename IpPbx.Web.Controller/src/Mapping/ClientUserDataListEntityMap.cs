/*
 * Tells Entity Framework how ClientUserDataListEntity rows are stored in the ClientUserDataList
 * table: the key, string limits, a row-version column and an explicit column name for each
 * property. Name is configured twice, and Entity Framework merges both calls into one
 * configuration for that property.
 */
using IpPbx.Web.Controller.Entities;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class ClientUserDataListEntityMap : EntityTypeConfiguration<ClientUserDataListEntity>
    {
        public ClientUserDataListEntityMap()
        {
            // Primary Key
            HasKey(t => t.ClientUserDataListID);

            // Properties
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.DisplayName)
                .HasMaxLength(100);

            // Eight fixed bytes marked as the row version: the database sets it on every write,
            // and Entity Framework adds the loaded value to update and delete conditions, so
            // saving a stale copy throws a concurrency exception.
            Property(t => t.Timestamp)
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // Table & Column Mappings
            ToTable("ClientUserDataList");
            // Column names match the property names one to one.
            Property(t => t.ClientUserDataListID).HasColumnName("ClientUserDataListID");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.DisplayName).HasColumnName("DisplayName");
            Property(t => t.Created).HasColumnName("Created");
            Property(t => t.Updated).HasColumnName("Updated");
            Property(t => t.Imported).HasColumnName("Imported");
            Property(t => t.MaxCount).HasColumnName("MaxCount");
            Property(t => t.Filter).HasColumnName("Filter");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
        }
    }
}

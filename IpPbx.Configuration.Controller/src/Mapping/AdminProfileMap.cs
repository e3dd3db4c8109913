/*
 * Entity Framework 6 fluent configuration for AdminProfile: the key, the length and required rules
 * of the text columns, and an explicit column name for every property, each equal to its property
 * name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the AdminProfile table; its entries are mapped by AdminProfileEntryMap.
    /// </summary>
    public class AdminProfileMap : EntityTypeConfiguration<AdminProfile>
    {
        public AdminProfileMap()
        {
            HasKey(t => t.AdminProfileID);
            // Name is the only required text; Description and DisplayName may be null, and all
            // three carry the lengths the model declares for them.
            Property(t => t.Name).IsRequired().HasMaxLength(100);
            Property(t => t.Description).HasMaxLength(256);
            Property(t => t.DisplayName).HasMaxLength(128);

            ToTable("AdminProfile");
            Property(t => t.AdminProfileID).HasColumnName("AdminProfileID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Hidden).HasColumnName("Hidden");
            Property(t => t.SystemProfile).HasColumnName("SystemProfile");
            Property(t => t.Type).HasColumnName("Type");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.DisplayName).HasColumnName("DisplayName");
            Property(t => t.RequiredSecurityLevel).HasColumnName("RequiredSecurityLevel");
        }
    }
}

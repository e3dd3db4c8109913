/*
 * Maps Tenant onto ClientTenantView, with a database-generated TenantId key and three required,
 * length-limited strings.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller.Mapping
{
    public class TenantMap : EntityTypeConfiguration<Tenant>
    {
        public TenantMap()
        {
            // Primary Key
            HasKey(t => t.TenantId);

            // Properties
            Property(t => t.TenantId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // A null or over-length value in any of these three fails Entity Framework validation
            // when changes are saved.
            Property(t => t.DomainName)
                .IsRequired()
                .HasMaxLength(255);

            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(100);

            Property(t => t.ResellerName)
                .IsRequired()
                .HasMaxLength(255);

            // Table & Column Mappings
            ToTable("ClientTenantView");
            // TenantId is bound to a column named ID; each of the other properties uses a column
            // with its own name.
            Property(t => t.TenantId).HasColumnName("ID");
            Property(t => t.DomainName).HasColumnName("DomainName");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.ResellerName).HasColumnName("ResellerName");
        }
    }
}

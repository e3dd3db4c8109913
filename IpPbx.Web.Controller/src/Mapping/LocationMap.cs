/*
 * Maps Location onto the Locations table. LocationId is a database-generated key, and the five
 * prefix and code strings are required and limited to 10 characters each.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller.Mapping
{
    public class LocationMap : EntityTypeConfiguration<Location>
    {
        public LocationMap()
        {
            // Primary Key
            HasKey(t => t.LocationId);

            // Properties
            Property(t => t.LocationId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // A null value, or one longer than 10 characters, in any of these fails Entity
            // Framework validation on SaveChanges, and the matching columns are non-nullable.
            Property(t => t.PublicAccessPrefix)
                .IsRequired()
                .HasMaxLength(10);

            Property(t => t.LongDistCallPrefix)
                .IsRequired()
                .HasMaxLength(10);

            Property(t => t.InternationalCallPrefix)
                .IsRequired()
                .HasMaxLength(10);

            Property(t => t.CountryCode)
                .IsRequired()
                .HasMaxLength(10);

            Property(t => t.AreaCode)
                .IsRequired()
                .HasMaxLength(10);

            // Table & Column Mappings
            ToTable("Locations");
            Property(t => t.LocationId).HasColumnName("LocationID");
            // The property name differs from the column here: PublicAccessPrefix reads and writes
            // DefaultPublicAccessPrefix, so a rename on either side must keep this mapping in
            // step.
            Property(t => t.PublicAccessPrefix).HasColumnName("DefaultPublicAccessPrefix");
            Property(t => t.LongDistCallPrefix).HasColumnName("LongDistCallPrefix");
            Property(t => t.InternationalCallPrefix).HasColumnName("InternationalCallPrefix");
            Property(t => t.CountryCode).HasColumnName("CountryCode");
            Property(t => t.AreaCode).HasColumnName("AreaCode");
        }
    }
}

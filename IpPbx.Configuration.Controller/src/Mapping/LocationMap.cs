/*
 * Configures how Entity Framework maps the Location entity to the Locations table. The first block
 * sets the identity key, which string columns must hold a value and their maximum lengths. The
 * second block names the table and each column. Public access prefixes are configured in a
 * separate map.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the Locations table; a location's public access prefixes are mapped by PublicAccessPrefixMap.
    /// </summary>
    public class LocationMap : EntityTypeConfiguration<Location>
    {
        public LocationMap()
        {
            HasKey(t => t.LocationID);
            // Identity: the database assigns LocationID on insert and Entity Framework reads the
            // value back after SaveChanges, so a value set by the caller on a new Location is not
            // stored.
            Property(t => t.LocationID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // IsRequired makes Entity Framework validation reject a null Name before any SQL is
            // sent, and HasMaxLength(60) rejects a longer one.
            Property(t => t.Name).IsRequired().HasMaxLength(60);
            Property(t => t.LongDistCallPrefix).IsRequired().HasMaxLength(10);
            Property(t => t.InternationalCallPrefix).IsRequired().HasMaxLength(10);
            Property(t => t.CountryCode).IsRequired().HasMaxLength(10);
            Property(t => t.AreaCode).IsRequired().HasMaxLength(10);
            // Description and SystemTimeZoneID have a length limit but no IsRequired, so both may
            // be null.
            Property(t => t.Description).HasMaxLength(256);
            Property(t => t.DefaultPublicAccessPrefix).IsRequired().HasMaxLength(10);
            Property(t => t.SystemTimeZoneID).HasMaxLength(128);

            ToTable("Locations");
            Property(t => t.LocationID).HasColumnName("LocationID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.LongDistCallPrefix).HasColumnName("LongDistCallPrefix");
            Property(t => t.InternationalCallPrefix).HasColumnName("InternationalCallPrefix");
            Property(t => t.CountryCode).HasColumnName("CountryCode");
            Property(t => t.AreaCode).HasColumnName("AreaCode");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.DefaultPublicAccessPrefix).HasColumnName("DefaultPublicAccessPrefix");
            // Properties given only a column name here keep Entity Framework's conventions for
            // type and nullability.
            Property(t => t.MaxInterlocationCalls).HasColumnName("MaxInterlocationCalls");
            Property(t => t.SystemTimeZoneID).HasColumnName("SystemTimeZoneID");
            Property(t => t.TimeZoneDelta).HasColumnName("TimeZoneDelta");
            Property(t => t.BeginDayLightSavingTime).HasColumnName("BeginDayLightSavingTime");
            Property(t => t.EndDayLightSavingTime).HasColumnName("EndDayLightSavingTime");
            Property(t => t.DayLightSavingTimeDelta).HasColumnName("DayLightSavingTimeDelta");
            Property(t => t.InternalNumberIDForUndeliverableCalls).HasColumnName("InternalNumberIDForUndeliverableCalls");
            // The column name must match the table's spelling exactly, or every query on Locations
            // fails.
            Property(t => t.UndeliverableCallNumberNeedsConfigurarion).HasColumnName("UndeliverableCallNumberNeedsConfigurarion");
        }
    }
}

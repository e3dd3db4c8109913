/*
 * Entity Framework 6 configuration for call detail records: the database assigns the key, the
 * string columns get their lengths, and each property is bound to a column of the same name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the CallDetailRecords table.
    /// </summary>
    public class CallDetailRecordMap : EntityTypeConfiguration<CallDetailRecord>
    {
        public CallDetailRecordMap()
        {
            HasKey(t => t.EntryId);
            // Identity means the database assigns EntryId on insert and EF reads it back, so a
            // value set on a new record is not sent.
            Property(t => t.EntryId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Direction is limited to 20 characters, the numbers and names to 256, the disconnect
            // reason and trunk name to 128, and the location to 60.
            Property(t => t.Direction).HasMaxLength(20);
            Property(t => t.OriginationNumber).HasMaxLength(256);
            Property(t => t.OriginationName).HasMaxLength(256);
            Property(t => t.CalledNumber).HasMaxLength(256);
            Property(t => t.DestinationNumber).HasMaxLength(256);
            Property(t => t.DestinationName).HasMaxLength(256);
            Property(t => t.DisconnectReason).HasMaxLength(128);
            Property(t => t.LocationName).HasMaxLength(60);
            Property(t => t.TrunkName).HasMaxLength(128);

            // The raw queries of CdrDataAdapter read "select *" from this table into the same class, so
            // every column keeps its property's name.
            ToTable("CallDetailRecords");
            Property(t => t.EntryId).HasColumnName("EntryId");
            // Times, ids, duration and charging units have no length or required rule here, so
            // their nullability follows their property types.
            Property(t => t.EntryDate).HasColumnName("EntryDate");
            Property(t => t.CallId).HasColumnName("CallId");
            Property(t => t.StartTime).HasColumnName("StartTime");
            Property(t => t.ConnectTime).HasColumnName("ConnectTime");
            Property(t => t.EndTime).HasColumnName("EndTime");
            Property(t => t.Duration).HasColumnName("Duration");
            Property(t => t.Direction).HasColumnName("Direction");
            Property(t => t.OriginationNumber).HasColumnName("OriginationNumber");
            Property(t => t.OriginationName).HasColumnName("OriginationName");
            Property(t => t.CalledNumber).HasColumnName("CalledNumber");
            Property(t => t.DestinationNumber).HasColumnName("DestinationNumber");
            Property(t => t.DestinationName).HasColumnName("DestinationName");
            Property(t => t.UserId).HasColumnName("UserId");
            Property(t => t.DisconnectReason).HasColumnName("DisconnectReason");
            Property(t => t.ChargingUnits).HasColumnName("ChargingUnits");
            Property(t => t.LocationName).HasColumnName("LocationName");
            Property(t => t.TrunkName).HasColumnName("TrunkName");
        }
    }
}

/*
 * Entity Framework 6 configuration for conference rooms, whose ids the caller supplies.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the ConferenceRooms table; each room is served by a conference user.
    /// </summary>
    public class ConferenceRoomMap : EntityTypeConfiguration<ConferenceRoom>
    {
        public ConferenceRoomMap()
        {
            HasKey(t => t.Id);
            // None stops EF from expecting the database to generate the key, so every new room
            // must be given its Id before saving.
            Property(t => t.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.Number).HasMaxLength(30);

            ToTable("ConferenceRooms");
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.Number).HasColumnName("Number");
        }
    }
}

/*
 * Maps user intrusion numbers onto the ClientUserIntrusionNumberView view; the call configuration
 * mapping makes these rows its UserIntrusionNumbers collection, joined on UserID.
 */
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class UserIntrusionNumberEntityMap : EntityTypeConfiguration<UserIntrusionNumberEntity>
    {
        public UserIntrusionNumberEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.UserIntrusionNumberId);

            // Properties
            this.Property(t => t.Number)
                .IsRequired()
                .HasMaxLength(30);

            // Identity means the key is read back from the database after an insert rather than
            // sent by Entity Framework.
            this.Property(t => t.UserIntrusionNumberId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("ClientUserIntrusionNumberView");
            this.Property(t => t.UserIntrusionNumberId).HasColumnName("UserIntrusionNumberID");
            this.Property(t => t.UserId).HasColumnName("UserID");
            // The Number property reads the UserIntrusionNumber column and, as set above, is
            // required and limited to 30 characters.
            this.Property(t => t.Number).HasColumnName("UserIntrusionNumber");
        }
    }
}

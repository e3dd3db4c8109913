/*
 * Maps CTI settings rows in the CtiSettings table onto the entity, with a database-generated
 * EntryID key and a UserID column that has no relationship configured here.
 */
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class CtiConfigurationEntityMap : EntityTypeConfiguration<CtiConfigurationEntity>
    {
        public CtiConfigurationEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryId);

            // Properties
            this.Property(t => t.EntryId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Only a length limit is set, so ControlledNumber is not required, but a value longer
            // than 126 characters fails validation.
            this.Property(t => t.ControlledNumber)
                .HasMaxLength(126);

            // Table & Column Mappings
            this.ToTable("CtiSettings");
            this.Property(t => t.EntryId).HasColumnName("EntryID");
            this.Property(t => t.UserId).HasColumnName("UserID");
            this.Property(t => t.ControlledNumber).HasColumnName("ControlledNumber");
            // The column name differs from the property name, so queries against the table must
            // use EnableDeliveryTo3pcc.
            this.Property(t => t.IsDeliveryTo3pccEnabled).HasColumnName("EnableDeliveryTo3pcc");
            this.Property(t => t.UseAsSystemPhone).HasColumnName("UseAsSystemPhone");
            this.Property(t => t.Use3pccAllowed ).HasColumnName("Use3pccAllowed");

        }
    }
}

/*
 * Maps the per-user call configuration onto the ClientCallConfigurationView view, keyed by user
 * ID. Each configuration owns many user intrusion number rows, joined on UserId, so a
 * configuration loaded with its relationship brings in that user's intrusion numbers.
 */
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    /// <summary>
    /// Provides a mapping of the <see cref="CallConfigurationEntity"/>.
    /// </summary>
    public class CallConfigurationEntityMap : EntityTypeConfiguration<CallConfigurationEntity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallConfigurationEntityMap"/> class.
        /// </summary>
        public CallConfigurationEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.UserId);

            // Properties
            this.Property(t => t.DefaultMediaEncryptionType)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("ClientCallConfigurationView");
            // Marked as identity, so Entity Framework sends no UserID on insert and reads the
            // value back from the database afterwards.
            this.Property(t => t.UserId)
                .HasColumnName("UserID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.IsOwnNumberSuppressed).HasColumnName("IsOwnNumberSuppressed");
            this.Property(t => t.IsSecondCallEnabled).HasColumnName("IsSecondCallEnabled");
            this.Property(t => t.IsRedialImmediatelyEnabled).HasColumnName("IsRedialImmediatelyEnabled");
            // Computed means Entity Framework leaves this column out of inserts and updates and
            // re-reads it from the database after saving, while IsRequired above still fails
            // validation on a null value.
            this.Property(t => t.DefaultMediaEncryptionType)
                .HasColumnName("DefaultMediaEncryptionType")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);

            // Relationships
            this.HasMany(t => t.UserIntrusionNumbers)
                .WithRequired()
                .HasForeignKey(d => d.UserId);
        }
    }
}

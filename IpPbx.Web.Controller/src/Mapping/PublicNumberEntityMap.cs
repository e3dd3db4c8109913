/*
 * Maps public numbers onto the PublicNumbers table, with a database-generated PublicNumberID key,
 * a required number and hide flag, and an InternalNumberID column.
 */
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class PublicNumberEntityMap : EntityTypeConfiguration<PublicNumberEntity>
    {
        public PublicNumberEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.PublicNumberId);

            // Properties
            this.Property(t => t.PublicNumberId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Number must be present and at most 256 characters long.
            this.Property(t => t.Number)
                .IsRequired()
                .HasMaxLength(256);

            // Hide is required, so a row cannot be saved without a value for it.
            this.Property(t => t.Hide)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("PublicNumbers");
            this.Property(t => t.PublicNumberId).HasColumnName("PublicNumberID");
            // InternalNumberID is mapped with no relationship, so it is not checked against any
            // other entity here.
            this.Property(t => t.InternalNumberId).HasColumnName("InternalNumberID");
            this.Property(t => t.Number).HasColumnName("Number");
            this.Property(t => t.Hide).HasColumnName("Hide");
        }
    }
}

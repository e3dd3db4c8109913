/*
 * Maps InternalNumberEntity onto the InternalNumbers table. The key is database-generated, Number
 * is required and limited in length, and Hide and IsFaxNumber are required. Substituted and public
 * numbers are required one-to-many children, found through their InternalNumberId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class InternalNumberEntityMap : EntityTypeConfiguration<InternalNumberEntity>
    {
        public InternalNumberEntityMap()
        {
            // Primary Key
            HasKey(t => t.InternalNumberId);

            // Properties
            Property(t => t.InternalNumberId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.Number)
                .IsRequired()
                .HasMaxLength(30);

            Property(t => t.Hide)
                .IsRequired();

            Property(t => t.IsFaxNumber)
                .IsRequired();

            // Table & Column Mappings
            ToTable("InternalNumbers");
            Property(t => t.InternalNumberId).HasColumnName("InternalNumberID");
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.GroupId).HasColumnName("GroupID");
            Property(t => t.Number).HasColumnName("Number");
            Property(t => t.Hide).HasColumnName("Hide");
            Property(t => t.IsFaxNumber).HasColumnName("IsFaxNumber");

            // Relationships
            HasMany(t => t.SubstitutedNumbers)
                .WithRequired()
                .HasForeignKey(t => t.InternalNumberId);

            HasMany(t => t.PublicNumbers)
                .WithRequired()
                .HasForeignKey(t => t.InternalNumberId);
        }
    }
}

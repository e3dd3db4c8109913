/*
 * Maps PortNumberRange entities to the PortNumberRanges table, whose name is plural unlike the
 * entity's. Every range must belong to one Port through PortID, and the port exposes its ranges
 * through its PortNumberRanges collection. All six string parts of a range are required.
 */
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class PortNumberRangeMap : EntityTypeConfiguration<Model.PortNumberRange>
    {
        public PortNumberRangeMap()
        {
            // primary key
            HasKey(t => t.PortNumberRangeID);

            // CountryCode and AreaCode must both be present, and each is limited to 10 characters.
            Property(t => t.CountryCode)
                .IsRequired()
                .HasMaxLength(10);

            Property(t => t.AreaCode)
                .IsRequired()
                .HasMaxLength(10);

            // HeadNumber allows up to 150 characters, much more than the two code columns above.
            Property(t => t.HeadNumber)
                .IsRequired()
                .HasMaxLength(150);

            // The start and end of a range are each stored as a required string of up to 50
            // characters. This mapping does not check that the start comes before the end.
            Property(t => t.TailNumberStart)
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.TailNumberEnd)
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.Realm)
                .IsRequired()
                .HasMaxLength(150);

            // table & column mappings
            ToTable("PortNumberRanges");
            // PortID serves as both a mapped column and the foreign key of the required Port
            // relationship below.
            Property(t => t.PortNumberRangeID).HasColumnName("PortNumberRangeID");
            Property(t => t.PortID).HasColumnName("PortID");
            Property(t => t.NumberType).HasColumnName("NumberType");
            Property(t => t.CountryCode).HasColumnName("CountryCode");
            Property(t => t.AreaCode).HasColumnName("AreaCode");
            Property(t => t.HeadNumber).HasColumnName("HeadNumber");
            Property(t => t.TailNumberStart).HasColumnName("TailNumberStart");
            Property(t => t.TailNumberEnd).HasColumnName("TailNumberEnd");
            Property(t => t.Realm).HasColumnName("Realm");

            // Relationships
            HasRequired(t => t.Port)
                .WithMany(t => t.PortNumberRanges)
                .HasForeignKey(d => d.PortID);
        }
    }
}

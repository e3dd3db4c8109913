using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the FreePublicNumbers table, the pool of public numbers of a range not yet given out.
    /// </summary>
    public class FreePublicNumberMap : EntityTypeConfiguration<FreePublicNumber>
    {
        public FreePublicNumberMap()
        {
            // A number stands in the pool at most once, so the number alone identifies a row.
            HasKey(t => t.Number);
            Property(t => t.Number).IsRequired().HasMaxLength(256).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            ToTable("FreePublicNumbers");
            Property(t => t.Number).HasColumnName("Number");
            Property(t => t.PortNumberRangeID).HasColumnName("PortNumberRangeID");
        }
    }
}

/*
 * Maps PublicNumber entities to the PublicNumbers table with a required Number of up to 256
 * characters. This configuration declares no relationships, so here InternalNumberID is only a
 * plain column.
 */
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class PublicNumberMap : EntityTypeConfiguration<Model.PublicNumber>
    {
        public PublicNumberMap()
        {
            // primary key
            HasKey(t => t.PublicNumberID);

            Property(t => t.Number)
                .IsRequired()
                .HasMaxLength(256);

            // table & column mappings
            ToTable("PublicNumbers");
            Property(t => t.PublicNumberID).HasColumnName("PublicNumberID");
            Property(t => t.InternalNumberID).HasColumnName("InternalNumberID");
            Property(t => t.Number).HasColumnName("Number");
            // Hide gets no extra settings, so Entity Framework conventions decide whether the
            // column is required, based on its CLR type.
            Property(t => t.Hide).HasColumnName("Hide");
        }
    }
}

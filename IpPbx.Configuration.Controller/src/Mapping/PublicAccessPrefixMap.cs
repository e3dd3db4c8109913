/*
 * Maps PublicAccessPrefix entities to their table. Each prefix must belong to one Location through
 * LocationID, and the location reaches its prefixes through its PublicAccessPrefixes collection.
 */
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class PublicAccessPrefixMap : EntityTypeConfiguration<Model.PublicAccessPrefix>
    {
        public PublicAccessPrefixMap()
        {
            // primary key
            HasKey(t => t.PublicAccessPrefixID);

            // Prefix cannot be null and holds at most 10 characters.
            Property(t => t.Prefix)
                .IsRequired()
                .HasMaxLength(10);

            // table & column mappings
            ToTable("PublicAccessPrefix");
            Property(t => t.PublicAccessPrefixID).HasColumnName("PublicAccessPrefixID");
            Property(t => t.Prefix).HasColumnName("Prefix");
            // LocationID is the foreign key of the required Location relationship below, so every
            // prefix must refer to an existing location.
            Property(t => t.LocationID).HasColumnName("LocationID");

            // Relationships
            HasRequired(t => t.Location)
                .WithMany(t => t.PublicAccessPrefixes)
                .HasForeignKey(d => d.LocationID);
        }
    }
}

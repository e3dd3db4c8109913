/*
 * Maps fax forwarding entries to the FaxForwarding table for Entity Framework, with two
 * length-capped text columns and a required link from each entry to one user, whose FaxForwardings
 * collection lists that user's entries.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System;
    using System.Data.Entity.ModelConfiguration;
    using IpPbx.Configuration.Controller.Model;

    public class FaxForwardingConfigEntryMap : EntityTypeConfiguration<FaxForwardingConfigEntry>
    {
        public FaxForwardingConfigEntryMap()
        {
            // Primary Key
            this.HasKey(t => t.FaxForwardingID);

            // Properties
            this.Property(t => t.Address)
                .HasMaxLength(256);

            this.Property(t => t.Data)
                .HasMaxLength(256);

            // Table & Column Mappings
            this.ToTable("FaxForwarding");
            // Column names are pinned even where they match the property names, so renaming a
            // property in code leaves the table column unchanged.
            this.Property(t => t.FaxForwardingID).HasColumnName("FaxForwardingID");
            this.Property(t => t.UserID).HasColumnName("UserID");
            this.Property(t => t.Type).HasColumnName("Type");
            this.Property(t => t.Address).HasColumnName("Address");
            this.Property(t => t.Data).HasColumnName("Data");

            // Relationships
            this.HasRequired(t => t.User)
                .WithMany(t => t.FaxForwardings)
                .HasForeignKey(d => d.UserID);

        }
    }
}

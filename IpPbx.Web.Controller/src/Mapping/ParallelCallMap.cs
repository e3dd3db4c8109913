/*
 * Maps parallel call numbers onto the ParallelCalls table, each row tied to one forwarding entity
 * through its UserID column.
 */
using IpPbx.Web.Controller.Entities;
using System.Data.Entity.ModelConfiguration;


namespace IpPbx.Web.Controller.Mapping
{
    public class ParallelCallMap : EntityTypeConfiguration<ParallelCallEntity>
    {
        public ParallelCallMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryId);

            // Properties
            this.Property(t => t.Number)
                .IsRequired()
                .HasMaxLength(256);

            // Table & Column Mappings
            this.ToTable("ParallelCalls");
            this.Property(t => t.EntryId).HasColumnName("EntryID");
            this.Property(t => t.UserId).HasColumnName("UserID");
            // UserID is also the foreign key to the forwarding entity, whose ParallelCalls
            // collection holds these rows; the relationship is required, so every row needs an
            // existing owner.
            this.Property(t => t.Number).HasColumnName("Number");

            // Relationships
            this.HasRequired(t => t.ForwardingEntity)
                .WithMany(t => t.ParallelCalls)
                .HasForeignKey(d => d.UserId);
        }
    }
}

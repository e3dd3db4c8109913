/*
 * Maps user e-mail addresses onto the UserEmailAddresses table, keyed by EntryID, with the address
 * required and capped at 256 characters.
 */
using IpPbx.Web.Controller.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Web.Controller.Mapping
{
    public class UserEmailAddressEntityMap : EntityTypeConfiguration<UserEmailAddressEntity>
    {
        public UserEmailAddressEntityMap()
        {
            // Primary Key
            this.HasKey(t => t.EntryID);

            // Properties           
            this.Property(t => t.Address)
                .IsRequired()
                .HasMaxLength(256);

            // Table & Column Mappings
            this.ToTable("UserEmailAddresses");
            // The property names already match the column names, so these mappings only state the
            // columns explicitly.
            this.Property(t => t.EntryID).HasColumnName("EntryID");
            // UserID and Type are mapped as plain columns with no relationship or constraint
            // configured here.
            this.Property(t => t.UserID).HasColumnName("UserID");
            this.Property(t => t.Address).HasColumnName("Address");
            this.Property(t => t.Type).HasColumnName("Type");
        }
    }
}

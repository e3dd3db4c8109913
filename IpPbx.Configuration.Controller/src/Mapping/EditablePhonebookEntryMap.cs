/*
 * Configures how Entity Framework maps EditablePhonebookEntry onto the EditablePhonebook table.
 * EntryId is the key, and Name and Number are each limited to 50 characters.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class EditablePhonebookEntryMap : EntityTypeConfiguration<EditablePhonebookEntry>
    {
        public EditablePhonebookEntryMap()
        {
			// Primary Key
			this.HasKey(t => t.EntryId);

			// Properties
			this.Property(t => t.Name)
				.HasMaxLength(50);

			this.Property(t => t.Number)
				.HasMaxLength(50);

			// Table & Column Mappings
			this.ToTable("EditablePhonebook");
			// Only the key column's name differs from its property name (EntryID against EntryId).
			// The other column names repeat the property names.
			this.Property(t => t.EntryId).HasColumnName("EntryID");
			this.Property(t => t.Name).HasColumnName("Name");
			this.Property(t => t.Number).HasColumnName("Number");
			this.Property(t => t.Hide).HasColumnName("Hide");
        }
    }
}

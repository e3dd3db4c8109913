/*
 * Entity Framework 6 configuration that reads the global phonebook view into GlobalPhonebookEntry,
 * keyed by GlobalPhonebookId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the GlobalPhonebookView view (read only).
    /// </summary>
    public class GlobalPhonebookEntryMap : EntityTypeConfiguration<GlobalPhonebookEntry>
    {
        public GlobalPhonebookEntryMap()
        {
            HasKey(t => t.GlobalPhonebookId);
            // The view supplies the key, and None stops EF from treating it as database generated;
            // each row needs a distinct GlobalPhonebookId, because EF returns one object per key.
            Property(t => t.GlobalPhonebookId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // A view over users, groups and their numbers.
            ToTable("GlobalPhonebookView");
            Property(t => t.GlobalPhonebookId).HasColumnName("GlobalPhonebookId");
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.Username).HasColumnName("Username");
            Property(t => t.InternalNumber).HasColumnName("InternalNumber");
            Property(t => t.PublicNumber).HasColumnName("PublicNumber");
            // GroupId and GroupName bind to the view's group columns; no length rules are set for
            // these rows.
            Property(t => t.GroupId).HasColumnName("GroupID");
            Property(t => t.GroupName).HasColumnName("GroupName");
        }
    }
}

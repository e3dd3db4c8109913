using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the UserDefaultCallingInternalView view (read only).
    /// </summary>
    public class UserDefaultCallingInternalMap : EntityTypeConfiguration<UserDefaultCallingInternal>
    {
        public UserDefaultCallingInternalMap()
        {
            HasKey(t => t.UserID);
            Property(t => t.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // A view: the internal number a user calls out with by default.
            ToTable("UserDefaultCallingInternalView");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.DefaultOutgoingInternal).HasColumnName("DefaultOutgoingInternal");
        }
    }
}

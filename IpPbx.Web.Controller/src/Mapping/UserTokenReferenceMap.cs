/*
 * Maps UserTokenReference onto UserTokenReferences, one row per user. UserID is a key the caller
 * assigns rather than one the database generates, and Key is a required fixed-width string.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class UserTokenReferenceMap : EntityTypeConfiguration<UserTokenReference>
    {
        public UserTokenReferenceMap()
        {
            // Primary Key
            HasKey(t => t.UserID);

            // Properties
            Property(t => t.UserID)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Fixed length together with a maximum of 77 gives a fixed-width column, so a shorter
            // stored value may come back padded to that width.
            Property(t => t.Key)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(77);

            // Table & Column Mappings
            ToTable("UserTokenReferences");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Reference).HasColumnName("Reference");
            Property(t => t.Key).HasColumnName("Key");
        }
    }
}

/*
 * Configures how Entity Framework maps UserAddOnFeature to UserAddOnFeatures, whose key is the
 * user and feature pair.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the UserAddOnFeatures table: licensed add-on features assigned to users.
    /// </summary>
    public class UserAddOnFeatureMap : EntityTypeConfiguration<UserAddOnFeature>
    {
        public UserAddOnFeatureMap()
        {
            // Assigning the same feature to the same user twice violates the key.
            HasKey(t => new { t.UserId, t.FeatureId });
            Property(t => t.UserId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.FeatureId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            ToTable("UserAddOnFeatures");
            // The property names end in "Id" while the columns end in "ID", hence the explicit
            // names.
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.FeatureId).HasColumnName("FeatureID");
        }
    }
}

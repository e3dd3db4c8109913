using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the FeatureProfileUsageView view (read only).
    /// </summary>
    public class FeatureProfileUsageMap : EntityTypeConfiguration<FeatureProfileUsage>
    {
        public FeatureProfileUsageMap()
        {
            HasKey(t => t.FeatureProfileID);
            Property(t => t.FeatureProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // A view: each feature profile with the number of users assigned to it.
            ToTable("FeatureProfileUsageView");
            Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.DisplayName).HasColumnName("DisplayName");
            Property(t => t.GlobalId).HasColumnName("GlobalId");
            Property(t => t.UserCount).HasColumnName("UserCount");
        }
    }
}

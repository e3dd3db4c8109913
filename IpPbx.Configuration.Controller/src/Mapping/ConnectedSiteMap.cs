using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the ConnectedSites table, the sites this one exchanges users, groups and numbers with.
    /// </summary>
    public class ConnectedSiteMap : EntityTypeConfiguration<ConnectedSite>
    {
        public ConnectedSiteMap()
        {
            HasKey(t => t.ConnectedIpPbxID);
            Property(t => t.ConnectedIpPbxID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.SIPRealm).HasMaxLength(256);
            Property(t => t.MasterServer).HasMaxLength(256);
            Property(t => t.StandbyServer).HasMaxLength(256);

            ToTable("ConnectedSites");
            Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
            Property(t => t.SiteGUID).HasColumnName("SiteGUID");
            Property(t => t.SIPRealm).HasColumnName("SIPRealm");
            Property(t => t.LastConfirmation).HasColumnName("LastConfirmation");
            Property(t => t.IsLocalSite).HasColumnName("IsLocalSite");
            Property(t => t.MasterServer).HasColumnName("MasterServer");
            Property(t => t.StandbyServer).HasColumnName("StandbyServer");

            // Numbers and ports of a site carry no navigation back to it; the site's id is their key part.
            HasMany(t => t.ExternalNumbers)
                .WithRequired()
                .HasForeignKey(d => d.ConnectedIpPbxID);
            HasMany(t => t.SyncPorts)
                .WithRequired()
                .HasForeignKey(d => d.ConnectedIpPbxID);
        }
    }
}

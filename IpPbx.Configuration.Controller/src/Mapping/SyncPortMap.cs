/*
 * Configures how Entity Framework maps SyncPort to the SyncPorts table, with a two-column key that
 * the caller supplies.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the SyncPorts table: trunks of connected sites; the site side is configured in ConnectedSiteMap.
    /// </summary>
    public class SyncPortMap : EntityTypeConfiguration<SyncPort>
    {
        public SyncPortMap()
        {
            // The same PortID may appear once for each ConnectedIpPbxID, since only the pair must
            // be unique.
            HasKey(t => new { t.PortID, t.ConnectedIpPbxID });
            // With None, neither key part is generated, so both must be set before the row is
            // added.
            Property(t => t.PortID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.ConnectedIpPbxID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.CallbackIpAddress).HasMaxLength(128);

            ToTable("SyncPorts");
            Property(t => t.PortID).HasColumnName("PortID");
            Property(t => t.ConnectedIpPbxID).HasColumnName("ConnectedIpPbxID");
            Property(t => t.Hops).HasColumnName("Hops");
            Property(t => t.Timestamp).HasColumnName("Timestamp");
            Property(t => t.RoutingIpPbxID).HasColumnName("RoutingIpPbxID");
            Property(t => t.CallbackIpAddress).HasColumnName("CallbackIpAddress");
        }
    }
}

using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>
    /// Logical port will be defined in external IP-PBXes and will be used for routing mainly through provider to PSTN 
    /// </summary>
    public class SyncPort
    {
        /// <summary>
        /// Port ID defined in external sync node (positive integer)
        /// </summary>
        public int PortID { get; set; }

        /// <summary>
        /// Connected IP-PBX id, one connected IP-PBX could define multiple logical ports for sync mechanism
        /// </summary>
        public int ConnectedIpPbxID { get; set; }

        /// <summary>
        /// Hops where syncPort was transferred from
        /// </summary>
        public int Hops { get; set; }

        /// <summary>
        /// 1January1601 00:00:00 to date
        /// </summary>
        public Int64  Timestamp { get; set; }

        /// <summary>
        /// Id of connected IP-PBX where this port is connected - same as ConnectedIpPbxID, but has more sense in context of routing table, means where the request came from
        /// </summary>
        public int RoutingIpPbxID { get; set; }

        /// <summary>
        /// Callback IP address - if not defined, then current node associated with connectedIPPBX is used
        /// </summary>
        public string CallbackIpAddress { get; set; }
    }
}

/*
 * Describes one port inside a PortBundle: host, call limits, enabled flag, per-codec switches,
 * connection, transport, sync and encryption types and codec preference mode, with the number
 * ranges assigned to it, which reference the port through PortID.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{    
    public class Port
    {
        public Port()
        {     
            // Starts empty so ranges can be added to a new port without a null check.
            this.PortNumberRanges = new List<PortNumberRange>();
        }

        public int PortID { get; set; }
        public int PortBundleID { get; set; }
        public string Name { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// A byte holds only 0 to 255, while MediaEncryptionType and CodecPreferenceMode are shorts
        /// and the other type codes ints.
        /// </summary>
        public byte NonMatchingNumberBehavior { get; set; }
        public string NonMatchingNumberCallingNumber { get; set; }
        public int MaxIncommingCalls { get; set; }
        public int MaxOutgoingCalls { get; set; }
        public int MaxCalls { get; set; }
        public bool Enabled { get; set; }
        public string Description { get; set; }
        public bool CodecG711 { get; set; }
        public bool CodecG729 { get; set; }
        public bool CodecT38 { get; set; }
        public bool CodecG722 { get; set; }
        public int SiteConnectionType { get; set; }
        public int TransportDataType { get; set; }
        public int SyncDataType { get; set; }
        public short MediaEncryptionType { get; set; }
        public bool CodecTransparent { get; set; }
        public bool NoSupportOfInitialInvitesWithG711AndT38 { get; set; }
        public bool SupportsFaxmethod3 { get; set; }
        public bool CodecG711_A_law { get; set; }
        public short CodecPreferenceMode { get; set; }
    
        public virtual PortBundle PortBundle { get; set; }
        public virtual ICollection<PortNumberRange> PortNumberRanges { get; set; }
    }
}

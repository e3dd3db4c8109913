/*
 * Holds one line's state, call direction, internal flag, peer name and peer number (original and
 * two converted forms), as filled by GetLineStateUpdate.
 */
using IpPbx.Client.Interfaces;

namespace OutlookAccessLib
{
    public class LineStateUpdate
    {
        public PubCLMgrLineState State { get; set; }
        public bool IsOutgoing { get; set; }
        public bool IsInternal { get; set; }
        public string PeerName { get; set; }
        public string OriginalPeerNumber { get; set; }
        public string PlainPeerNumber { get; set; }
        public string CanonicalPeerNumber { get; set; }
    }
}

// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A trunk device logged on with the PBX, as the presence manager reports it (SipSessionId is its session).</summary>
    public class TrunkDeviceInfo
    {
        public string SipSessionId { get; set; }
        public int TrunkId { get; set; }

        /// <summary>The presence manager's device type number.</summary>
        public int InternalDeviceType { get; set; }

        public string IpAddress { get; set; }
        public string Version { get; set; }
        public DateTime LoginTime { get; set; }
    }
}

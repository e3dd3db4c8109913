// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A device a user is logged on with, as the presence manager reports it (SipSessionId is its session).</summary>
    public class UserDeviceInfo
    {
        public string SipSessionId { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }

        /// <summary>The presence manager's device type number.</summary>
        public int InternalDeviceType { get; set; }

        public string IpAddress { get; set; }
        public string PrivateIpAddress { get; set; }
        public string MacAddress { get; set; }
        public string Version { get; set; }
        public DateTime LoginTime { get; set; }
        public bool IsCtiMaster { get; set; }
        public string Language { get; set; }
        public string OS { get; set; }
        public string OSVersion { get; set; }
    }
}

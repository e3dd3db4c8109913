// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model
{
    /// <summary>
    /// SIP registration credentials of one device of a user. A user has one entry per device
    /// configuration type and device id (several desk phones differ by DeviceID).
    /// </summary>
    public class SipCredentials
    {
        public int EntryID { get; set; }
        public int UserID { get; set; }
        public DeviceConfigType DeviceConfigType { get; set; }

        /// <summary>Identifies the device within its type, e.g. a desk phone's MAC address; "" where a user has one device of the type.</summary>
        public string DeviceID { get; set; }

        public string SIPUserID { get; set; }
        public string SIPUserName { get; set; }
        public string SipPasswordHash { get; set; }

        /// <summary>A detached copy with the same values.</summary>
        public SipCredentials Clone()
        {
            return (SipCredentials)MemberwiseClone();
        }
    }
}

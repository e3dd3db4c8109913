// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A desk phone key as the provisioning reads it: the key joined with its speed-dial number and monitored number.</summary>
    public class DcfDevicePhoneKeyConfiguration
    {
        public int UserID { get; set; }
        public int DeviceID { get; set; }
        public int KeyModule { get; set; }
        public int KeyIndex { get; set; }
        public PhoneKeyFunction Function { get; set; }
        public string Label { get; set; }
        public string DialNumber { get; set; }
        public int? SpeedDialIndex { get; set; }
        public string InternalNumber { get; set; }
    }
}

// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>
    /// One programmable key of a desk phone: module 0 is the phone itself, 1.. its key modules.
    /// InternalNumber is the monitored number of a busy-lamp key, kept in a table of its own.
    /// </summary>
    public class UserDcfPhoneKey
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int KeyModule { get; set; }
        public int KeyIndex { get; set; }
        public PhoneKeyFunction Function { get; set; }
        public string Label { get; set; }
        public int? SpeedDialIndex { get; set; }
        public string InternalNumber { get; set; }
    }
}

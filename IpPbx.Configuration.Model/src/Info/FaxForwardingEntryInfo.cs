// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A forwarding target of a user's faxes; Type tells how Address and Data are read.</summary>
    public class FaxForwardingEntryInfo
    {
        public int FaxForwardingId { get; set; }
        public int UserId { get; set; }
        public short Type { get; set; }
        public string Address { get; set; }
        public string Data { get; set; }
    }
}

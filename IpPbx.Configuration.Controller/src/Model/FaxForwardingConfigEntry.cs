/*
 * One fax forwarding setting of a user, linked by UserID and the User property, with Type, Address
 * and Data.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class FaxForwardingConfigEntry
    {
        public int FaxForwardingID { get; set; }
        public int UserID { get; set; }
        public short Type { get; set; }
        public string Address { get; set; }
        public string Data { get; set; }

        public virtual User User { get; set; }
    }
}

/*
 * Groups a user's remote-inquiry settings: two nullable flags and a PIN kept as bytes.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class UserRemoteInquiryConfig
    {
        public int UserId { get; set; }
        public bool? Enabled { get; set; }
        public bool? UsePIN { get; set; }
        public byte[] PIN { get; set; }
    }
}

/*
 * Carries a nullable fax channel id together with an enabled flag.
 */
namespace IpPbx.Configuration.Controller.Info
{
    public class FaxChannelEnabledInfo
    {
        public int? FaxChannelId { get; set; }
        public bool Enabled { get; set; }
    }
}

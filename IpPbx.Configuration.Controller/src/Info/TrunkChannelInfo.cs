/*
 * Carries a nullable trunk id, an enabled flag and a channel count.
 */
namespace IpPbx.Configuration.Controller.Info
{
    public class TrunkChannelInfo
    {
        public int? TrunkId { get; set; }
        public bool Enabled { get; set; }
        public int ChannelCount { get; set; }
    }
}

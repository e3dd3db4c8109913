// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>How clients reach the firmware information service: its URL, whether its certificate is checked, and the id the server asks it under.</summary>
    public class FisConnectionInfo
    {
        public string Url { get; set; }
        public bool SslCheck { get; set; }
        public string FisVersionId { get; set; }
    }
}

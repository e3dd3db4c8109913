// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A network endpoint of the remote connector: protocol://host:port/path.</summary>
    public class EndPoint
    {
        public int EndPointId { get; set; }
        public string Protocol { get; set; }
        public string Host { get; set; }
        public string Path { get; set; }
        public int Port { get; set; }
    }
}

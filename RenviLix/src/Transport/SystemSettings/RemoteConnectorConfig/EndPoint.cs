using System.Runtime.Serialization;

namespace RenviLix.Transport.SystemSettings.RemoteConnectorConfig
{
    /// <summary>
    /// A network endpoint (protocol://host:port/path) of the remote connector, as TRemoteConnectorConfig
    /// carries it (copied from IpPbx.Configuration.Model.Entities.EndPoint).
    /// </summary>
    [DataContract]
    public class EndPoint
    {
        [DataMember]
        public int EndPointId { get; set; }
        [DataMember]
        public string Protocol { get; set; }
        [DataMember]
        public string Host { get; set; }
        [DataMember]
        public int? Port { get; set; }
        [DataMember]
        public string Path { get; set; }
    }
}

// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>
    /// What IAdminFacade.GetRemoteConnectorCertificateInfo answers about the remote connector's
    /// certificates: the thumbprint and expiry of each the store holds (null where there is none)
    /// and how many users have a client certificate.
    /// </summary>
    public class RemoteConnectorCertificateInfo
    {
        public string RootCertificateThumbprint { get; set; }
        public DateTime? RootCertificateExpires { get; set; }
        public string ServerCertificateThumbprint { get; set; }
        public DateTime? ServerCertificateExpires { get; set; }
        public string ClientCertificateThumbprint { get; set; }
        public DateTime? ClientCertificateExpires { get; set; }
        public int UserCertificateCount { get; set; }
    }
}

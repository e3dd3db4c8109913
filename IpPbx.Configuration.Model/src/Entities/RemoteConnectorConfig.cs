// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;
using System.Collections.Generic;

namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>
    /// The remote connector's configuration: on or off, where its certificates come from, the
    /// thumbprints of its root, server and client certificates and its four endpoints.
    /// </summary>
    public class RemoteConnectorConfig
    {
        public int Id { get; set; }
        public bool Enabled { get; set; }
        public CertificateMode CertificateMode { get; set; }

        /// <summary>true when the certificates' password is kept by the system (SystemManagedCertificateSecurityKey).</summary>
        public bool SystemManagedCertificateSecurity { get; set; }

        public byte[] SystemManagedCertificateSecurityKey { get; set; }
        public string RootCertificateThumbprint { get; set; }
        public string ServerCertificateThumbprint { get; set; }
        public string ClientCertificateThumbprint { get; set; }

        public int? AuthenticationEndpointId { get; set; }
        public int? AuthenticationFallbackEndpointId { get; set; }
        public int? ConnectorEndpointId { get; set; }
        public int? ConnectorFallbackEndpointId { get; set; }

        public virtual EndPoint AuthenticationEndpoint { get; set; }
        public virtual EndPoint AuthenticationFallbackEndpoint { get; set; }
        public virtual EndPoint ConnectorEndpoint { get; set; }
        public virtual EndPoint ConnectorFallbackEndpoint { get; set; }

        /// <summary>
        /// The host names of the configured endpoints (authentication, connector and their fallbacks), each
        /// once: the names clients reach this server by, which its SSL certificate must cover.
        /// </summary>
        public List<string> GetFqdnList()
        {
            var fqdnList = new List<string>();
            foreach (EndPoint endPoint in new[] { AuthenticationEndpoint, ConnectorEndpoint, AuthenticationFallbackEndpoint, ConnectorFallbackEndpoint })
            {
                if (endPoint != null && !string.IsNullOrWhiteSpace(endPoint.Host)
                    && !fqdnList.Exists(x => string.Equals(x, endPoint.Host.Trim(), StringComparison.OrdinalIgnoreCase)))
                {
                    fqdnList.Add(endPoint.Host.Trim());
                }
            }

            return fqdnList;
        }
    }
}

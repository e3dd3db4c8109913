/*
 * Tests the remote-connector adapter's certificate lifecycle, its endpoint configuration and the
 * domain check used for certificates. Certificates are created through the remote-connector
 * adapter and read back through a certificate adapter on the same database, which shows where they
 * end up.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class RemoteConnectorTests
    {
        [Fact]
        public void CertificatesAreCreatedChainedAndDeleted()
        {
            var db = new MemoryDatabase();
            var adapter = new MemRemoteConnectorDataAdapter(db);
            Assert.False(adapter.IsRootCertificateAvailable());

            // The three flags select root, server and client in that order, as the delete call
            // below shows.
            var change = adapter.CreateNewCertificates("root-password", true, true, true);

            Assert.Equal(new[] { change.NewRootThumbprint, change.NewServerThumbprint, change.NewClientThumbprint },
                new[] { adapter.GetRootTumbprint(), adapter.GetServerTumbprint(), adapter.GetClientTumbprint() });
            Assert.True(adapter.IsServerCertificateAvailable());

            // Server and client certificates are stored under their thumbprints, protected by the
            // password derived from the root's thumbprint.
            var certificates = new MemCertificateDataAdapter(db);
            foreach (var thumbprint in new[] { change.NewServerThumbprint, change.NewClientThumbprint })
            {
                var stored = new X509Certificate2Collection();
                // ServerAndClientPassword is reached through the type, with no adapter instance,
                // and opens the stored PKCS#12 data of both certificates.
                stored.Import(certificates.GetCertificateDataByThumbprint(thumbprint),
                    Controller.Adapter.RemoteConnectorDataAdapter.ServerAndClientPassword, X509KeyStorageFlags.Exportable);
                Assert.NotEmpty(stored);
            }
            // Import throws CryptographicException for a wrong password, so the successful imports
            // above prove which password protects the data.
            Assert.Throws<System.Security.Cryptography.CryptographicException>(() =>
                new X509Certificate2Collection().Import(certificates.GetCertificateDataByThumbprint(change.NewServerThumbprint), "wrong", X509KeyStorageFlags.Exportable));

            // Only the client flag is set: the client thumbprint comes back as the old one and the
            // client certificate is gone, while the root is kept.
            var deleted = adapter.DeleteCertificates(false, false, true);
            Assert.Equal(change.NewClientThumbprint, deleted.OldClientThumbprint);
            Assert.False(adapter.IsClientCertificateAvailable());
            Assert.True(adapter.IsRootCertificateAvailable());
        }

        [Fact]
        public void StoredEndpointsGiveTheNamesTheServerCertificateMustCover()
        {
            // as ZenmeDor's ConfigureHttp and ConfigDataStoreService's TestAdapter read it before binding the SSL certificate
            var adapter = new MemRemoteConnectorDataAdapter(new MemoryDatabase());
            // A config with no endpoints yields an empty list, not null.
            Assert.Empty(new IpPbx.Configuration.Model.Entities.RemoteConnectorConfig().GetFqdnList());
            adapter.SaveRemoteConnectorConfig(new IpPbx.Configuration.Model.Entities.RemoteConnectorConfig
            {
                Enabled = true,
                CertificateMode = IpPbx.Configuration.Model.Entities.CertificateMode.Sdk,
                AuthenticationEndpoint = new IpPbx.Configuration.Model.Entities.EndPoint { Protocol = "https", Host = "pbx.example.com", Port = 443 },
                ConnectorEndpoint = new IpPbx.Configuration.Model.Entities.EndPoint { Protocol = "https", Host = "PBX.example.com ", Port = 8443 },
                ConnectorFallbackEndpoint = new IpPbx.Configuration.Model.Entities.EndPoint { Protocol = "https", Host = "backup.example.com", Port = 8443 },
            });

            // The connector host differs from the authentication host only in case and a trailing
            // space, so both count as one name. Ports and protocols play no part, which leaves two
            // names.
            var fqdns = adapter.GetRemoteConnectorConfig(false).GetFqdnList();

            // Names follow the order the endpoints were set in, with a repeated name kept at its
            // first place.
            Assert.Equal(new[] { "pbx.example.com", "backup.example.com" }, fqdns);
        }

        [Theory]
        [InlineData("corp.example.com", true)]
        [InlineData("x-1.example", true)]
        [InlineData("-corp.example.com", false)]
        [InlineData("corp..example.com", false)]
        [InlineData("corp_1.example.com", false)]
        [InlineData("corp.example.com.", false)]
        public void MachineDomainIsTakenForTheCertificateOnlyWhenItIsADnsName(string domain, bool valid)
        {
            // ZenmeDor's DetermineComputersDomain drops a domain the attribute rejects
            Assert.Equal(valid, new IpPbx.Configuration.Model.DataAnnotations.DomainAttribute().IsValid(domain));
        }
    }
}

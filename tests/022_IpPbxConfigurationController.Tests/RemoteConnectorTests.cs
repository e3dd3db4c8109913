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
                stored.Import(certificates.GetCertificateDataByThumbprint(thumbprint),
                    Controller.Adapter.RemoteConnectorDataAdapter.ServerAndClientPassword, X509KeyStorageFlags.Exportable);
                Assert.NotEmpty(stored);
            }
            Assert.Throws<System.Security.Cryptography.CryptographicException>(() =>
                new X509Certificate2Collection().Import(certificates.GetCertificateDataByThumbprint(change.NewServerThumbprint), "wrong", X509KeyStorageFlags.Exportable));

            var deleted = adapter.DeleteCertificates(false, false, true);
            Assert.Equal(change.NewClientThumbprint, deleted.OldClientThumbprint);
            Assert.False(adapter.IsClientCertificateAvailable());
            Assert.True(adapter.IsRootCertificateAvailable());
        }
    }
}

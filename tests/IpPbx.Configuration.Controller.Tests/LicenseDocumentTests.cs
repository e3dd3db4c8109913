/*
 * Checks how the licence adapter keeps its data: activation key and reactivation code as simple
 * values, the activation document protected by a caller-given password together with an instance
 * certificate, and licence documents that are refused without a valid signature. A last test
 * covers the request-document provider, which creates instance IDs and typed activation requests.
 */
using System;
using System.Linq;
using IpPbx.Certificate;
using IpPbx.Cloud.RegistrationApi.DataAnnotations;
using IpPbx.Cloud.RegistrationApi.Domain;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class LicenseDocumentTests
    {
        [Fact]
        public void ReactivationCodeIsReplacedAndClearedByAnEmptyCode()
        {
            var adapter = new MemLicenseDataAdapter(new MemoryDatabase());
            adapter.SetActivationKey("KEY-1");
            adapter.SetReactivationCode("R1");
            // A second code replaces the first; an empty one then clears it, so the getter returns
            // null while the activation key is kept.
            adapter.SetReactivationCode("R2");
            Assert.Equal("R2", adapter.GetReactivationCode());

            adapter.SetReactivationCode("");
            Assert.Null(adapter.GetReactivationCode());
            Assert.Equal("KEY-1", adapter.GetActivationKey());

            // Truncate clears the activation key as well.
            adapter.Truncate();
            Assert.Null(adapter.GetActivationKey());
        }

        [Fact]
        public void ActivationDocumentIsStoredProtectedAndOpenedWithItsPassword()
        {
            var db = new MemoryDatabase();
            var generator = new X509CertGenerator();
            generator.SetDistinguishedNames("instance", "", "", "", "test", "");
            // Mono's PKCS#12 import drops an RSA key whose private exponent is a byte shorter than the
            // modulus (a few generated keys in a hundred): such a key is generated again.
            X509Certificate2 instanceCert;
            do instanceCert = generator.CreateRootCert(X509KeyStorageFlags.Exportable);
            while (!new X509Certificate2(instanceCert.Export(X509ContentType.Pfx, "x"), "x").HasPrivateKey);
            // The certificate travels as Base64 of a PFX exported under the same password the
            // document is later stored and opened with.
            string json = JsonConvert.SerializeObject(new ActivationDocument
            {
                Mode = ActivationMode.Cloud,
                ServerCertificateThumbprint = "AB12",
                Certificate = Convert.ToBase64String(instanceCert.Export(X509ContentType.Pfx, "secret")),
            });

            var adapter = new MemLicenseDataAdapter(db);
            adapter.SetActivationDocument(json, "secret");
            using (var ctx = db.Main())
            {
                // The thumbprint must not appear in the stored value, which shows the document is
                // not kept as readable JSON.
                Assert.DoesNotContain("AB12", ctx.LicenseData.Single().LicenseDataValue);
            }

            X509Certificate2 cert;
            var document = adapter.GetActivationDocument("secret", out cert);
            Assert.Equal("AB12", document.ServerCertificateThumbprint);
            Assert.Equal(instanceCert.Thumbprint, cert.Thumbprint);
            Assert.True(cert.HasPrivateKey);

            // A wrong password returns null rather than throwing, and it also sets the out
            // certificate to null.
            Assert.Null(adapter.GetActivationDocument("wrong", out cert));
            Assert.Null(cert);
        }

        [Fact]
        public void AnUnsignedLicenceDocumentIsRefused()
        {
            var adapter = new MemLicenseDataAdapter(new MemoryDatabase());
            X509Certificate2 cert;
            Assert.Null(adapter.GetFullLicenseDocument(out cert));

            // SerializeToString(null) gives a document with no signature. Reading it throws with a
            // fixed message, while null is returned only when nothing is stored.
            string unsigned = new LicenseDocument { TenantDomain = "example.org", TenantEnabled = true, LicensedUntil = DateTime.Today.AddYears(10) }.SerializeToString(null);
            adapter.SetFullLicenseDocument(unsigned);

            var ex = Assert.Throws<ArgumentException>(() => adapter.GetFullLicenseDocument(out cert));
            Assert.Equal("Invalid Xml Signature", ex.Message);
        }

        [Fact]
        public void ActivationRequestsCarryTheirKindAndAreRefusedIncomplete()
        {
            var provider = new RequestDocumentProvider(null);
            // Base58.CeckCrc8 verifies the check value carried by the new instance ID.
            string instanceId = provider.CreateLocalInstanceId();
            Assert.True(Base58.CeckCrc8(instanceId));

            var request = provider.CreateTrustedRelationActivationRequest(instanceId, "pw", "4711", null);
            Assert.Equal(ActivationType.TrustedRelation, request.Type);
            // MachineHash is CreateRequestHash of the fourth argument, null here, and differs from
            // the hash of an address, so that argument decides the hash.
            Assert.Equal(RequestDocumentProvider.CreateRequestHash(null), request.MachineHash);
            Assert.NotEqual(RequestDocumentProvider.CreateRequestHash("https://127.0.0.1"), request.MachineHash);
            // An empty third argument, and a null first argument to the standard request, throw
            // ArgumentException instead of yielding an incomplete request.
            Assert.Throws<ArgumentException>(() => provider.CreateTrustedRelationActivationRequest(instanceId, "pw", "", null));
            Assert.Throws<ArgumentException>(() => provider.CreateStandardActivationRequest(null, instanceId, "pw"));
        }
    }
}

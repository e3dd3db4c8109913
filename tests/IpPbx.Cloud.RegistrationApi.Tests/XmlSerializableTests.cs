/*
 * Exercises XmlSerializable through TestDocument, whose wrappers expose the base's protected
 * readers for plain XML, signed XML, a signed file and a protected string. SigningFixture builds
 * one root and one signer per test class, and every signed or protected read here is expected to
 * throw ArgumentException, whether the signature is missing, broken, or valid but from a signer
 * that chains to no trusted root.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Certificate;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using Xunit;

namespace IpPbx.Cloud.RegistrationApi.Tests {
    // A plain (unattributed) document: XmlSerializable itself carries no data contract.
    public class TestDocument : XmlSerializable<TestDocument> {
        public string Name { get; set; }
        public int Count { get; set; }
        protected override TestDocument GetThis() => this;
        public TestDocument Read(string xml) => InternalDeserializeFromXml(xml);
        public TestDocument ReadSigned(string xml, out X509Certificate2 cert) => InternalDeserializeFromXml(xml, out cert);
        public TestDocument ReadSignedFile(string file, out X509Certificate2 cert) => InternalDeserializeFromFile(file, out cert);
        public TestDocument ReadProtected(string data, out X509Certificate2 cert) => InternalDeserializeFromProtectedXml(data, out cert);
    }

    /// <summary>
    /// A root and a signer it issued, both made by IpPbx.Certificate's generator. The root is trusted nowhere: the
    /// documents these keys sign never pass the licence documents' check.
    /// </summary>
    public class SigningFixture {
        public X509Certificate2 Root { get; }
        public X509Certificate2 Signer { get; }
        public SigningFixture() {
            var generator = new X509CertGenerator { KeySize = 1024 };
            generator.SetDistinguishedNames("Xml Signing Test Root", "DE", null, null, "Test", null);
            Root = generator.CreateRootCert(X509KeyStorageFlags.Exportable);
            generator.SetDistinguishedNames("Xml Signing Test Signer", "DE", null, null, "Test", null);
            Signer = generator.CreateServerCert(Root, X509KeyStorageFlags.Exportable);
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit build one SigningFixture and hand the same instance to every test
    /// in this class.
    /// </summary>
    public class XmlSerializableTests : IClassFixture<SigningFixture> {
        private readonly SigningFixture _certs;
        /// <summary>
        /// The angle brackets in Name must be escaped on write and restored on read, which
        /// Unsigned_RoundTrips checks.
        /// </summary>
        private readonly TestDocument _doc = new TestDocument { Name = "tenant <1>", Count = 42 };
        public XmlSerializableTests(SigningFixture certs) { _certs = certs; }

        [Fact]
        public void Unsigned_RoundTrips() {
            // A null certificate writes the document without a Signature element.
            var xml = _doc.SerializeToString(null);
            Assert.DoesNotContain("Signature", xml);
            var read = new TestDocument().Read(xml);
            Assert.Equal(("tenant <1>", 42), (read.Name, read.Count));
        }

        [Fact]
        public void Protected_HidesTheDocumentAndRefusesAnUntrustedSigner() {
            var data = _doc.SerializeToProtectedString(_certs.Signer);
            // The serialized name is absent from the protected output, so the document text is not
            // stored in the clear.
            Assert.DoesNotContain("tenant", data);
            X509Certificate2 cert;
            Assert.Throws<ArgumentException>(() => new TestDocument().ReadProtected(data, out cert));
        }

        [Fact]
        public void Signed_Tampered_Throws() {
            // Changes Count from 42 to 43 after signing, so the signed content no longer matches.
            var xml = _doc.SerializeToString(_certs.Signer).Replace(">42<", ">43<");
            X509Certificate2 cert;
            Assert.Throws<ArgumentException>(() => new TestDocument().ReadSigned(xml, out cert));
        }

        // A valid signature by a certificate that chains to no trusted root is refused.
        [Fact]
        public void Signed_UntrustedSigner_Throws() {
            var xml = _doc.SerializeToString(_certs.Signer);
            X509Certificate2 cert;
            Assert.Throws<ArgumentException>(() => new TestDocument().ReadSigned(xml, out cert));
        }

        [Fact]
        public void Unsigned_ReadAsSigned_Throws() {
            // The signed reader requires a signature, so an unsigned document is refused rather
            // than accepted.
            var xml = _doc.SerializeToString(null);
            X509Certificate2 cert;
            Assert.Throws<ArgumentException>(() => new TestDocument().ReadSigned(xml, out cert));
        }
    }
}

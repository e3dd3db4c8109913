/*
 * Tests X509CertGenerator. RootFixture builds one root certificate, which every test reads through
 * _root, and Issue uses that root to sign server or client leaf certificates named pbx.test.
 * Signatures are checked with BouncyCastle after converting through DotNetUtilities. Chains are
 * built with the framework's X509Chain, and ChainErrors folds their status flags into one value.
 * All keys are 1024 bits so key generation stays short.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Certificate;
using Org.BouncyCastle.Security;
using Xunit;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace IpPbx.Certificate.Tests {
    /// <summary>One root (with a state, so the "S=" to "ST=" issuer rewrite is exercised) for all tests.</summary>
    public class RootFixture {
        /// <summary>
        /// IClassFixture creates this once per test class, so every test sees the same root and no
        /// test should change it.
        /// </summary>
        public X509Certificate2 Root { get; }
        public RootFixture() {
            // The 30-day validity here is what Root_IsSelfSignedCa expects in NotAfter.
            var generator = new X509CertGenerator { KeySize = 1024, ValiditySpan = TimeSpan.FromDays(30) };
            generator.SetDistinguishedNames("Test Root", "DE", "Bavaria", "Munich", "Test Org", "PKI");
            Root = generator.CreateRootCert(X509KeyStorageFlags.Exportable);
        }
    }

    public class X509CertGeneratorTests : IClassFixture<RootFixture> {
        private readonly X509Certificate2 _root;
        public X509CertGeneratorTests(RootFixture fixture) { _root = fixture.Root; }

        private static BcCertificate Bc(X509Certificate2 cert) => DotNetUtilities.FromX509Certificate(cert);

        private static X509Certificate2 Issue(X509Certificate2 root, bool server) {
            var generator = new X509CertGenerator { KeySize = 1024 };
            // State, locality and unit may be null. The last array becomes the subject alternative
            // names, in this order.
            generator.SetDistinguishedNames("pbx.test", "DE", null, null, "Test Org", null, new[] { "pbx.test", "alt.pbx.test" });
            return server ? generator.CreateServerCert(root, X509KeyStorageFlags.Exportable)
                          : generator.CreateClientCert(root, X509KeyStorageFlags.Exportable);
        }

        /// <summary>Chain of leaf to the given root, built by the framework with the root as an extra (untrusted) store entry.</summary>
        private static X509ChainStatusFlags ChainErrors(X509Certificate2 leaf, X509Certificate2 root) {
            using (var chain = new X509Chain()) {
                // Revocation is not checked, so no revocation-status flags can appear in the
                // result.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.ChainPolicy.ExtraStore.Add(root);
                chain.Build(leaf);
                // The last chain element must be the given root, which proves the chain ends at it
                // and not at some other store certificate.
                Assert.Equal(root.Thumbprint, chain.ChainElements[chain.ChainElements.Count - 1].Certificate.Thumbprint);
                // ORs all status flags into one value so the caller can mask out the ones it
                // accepts.
                return chain.ChainStatus.Aggregate(X509ChainStatusFlags.NoError, (flags, s) => flags | s.Status);
            }
        }

        [Fact]
        public void Root_IsSelfSignedCa() {
            Assert.True(_root.HasPrivateKey);
            Assert.Equal(_root.Subject, _root.Issuer);
            Assert.Contains("S=Bavaria", _root.Subject);
            // Verify throws on a bad signature, so this line passes only if the root's own key
            // checks its signature.
            Bc(_root).Verify(Bc(_root).GetPublicKey());
            Assert.True(_root.Extensions.OfType<X509BasicConstraintsExtension>().Single().CertificateAuthority);
            // The root may sign certificates and CRLs and nothing else.
            Assert.Equal(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, _root.Extensions.OfType<X509KeyUsageExtension>().Single().KeyUsages);
            // Compared with today's local midnight plus 30 days, so NotAfter must carry no time of
            // day.
            Assert.Equal(DateTime.Today.AddDays(30), _root.NotAfter);
        }

        [Theory]
        [InlineData(true, "1.3.6.1.5.5.7.3.1")]
        [InlineData(false, "1.3.6.1.5.5.7.3.2")]
        public void Leaf_IsSignedByRoot(bool server, string purpose) {
            var leaf = Issue(_root, server);
            Assert.True(leaf.HasPrivateKey);
            Assert.Equal(_root.Subject, leaf.Issuer);
            Bc(leaf).Verify(Bc(_root).GetPublicKey());
            // Checking the leaf with its own key must throw, which shows the leaf is not
            // self-signed.
            Assert.Throws<InvalidKeyException>(() => Bc(leaf).Verify(Bc(leaf).GetPublicKey()));
            Assert.False(leaf.Extensions.OfType<X509BasicConstraintsExtension>().Single().CertificateAuthority);
            // A server leaf carries only the serverAuth usage OID and a client leaf only the
            // clientAuth one.
            Assert.Equal(new[] { purpose }, leaf.Extensions.OfType<X509EnhancedKeyUsageExtension>().Single().EnhancedKeyUsages.Cast<System.Security.Cryptography.Oid>().Select(o => o.Value));
            // BouncyCastle returns each alternative name as a list of type and value, so n[1] is
            // the name text.
            Assert.Equal(new[] { "pbx.test", "alt.pbx.test" }, Bc(leaf).GetSubjectAlternativeNames().Cast<System.Collections.IList>().Select(n => (string)n[1]));
            // The only fault the framework may report is that the (untrusted) root is not in a trust store.
            Assert.Equal(X509ChainStatusFlags.NoError, ChainErrors(leaf, _root) & ~X509ChainStatusFlags.UntrustedRoot);
        }

        [Fact]
        public void SelfSigned_IsCaForServerAndClient() {
            var generator = new X509CertGenerator { KeySize = 1024 };
            // Only a common name is given, so the subject is just CN=self.test.
            generator.SetDistinguishedNames("self.test", null, null, null, null, null);
            var cert = generator.CreateSelfSignedCert(X509KeyStorageFlags.Exportable);
            Assert.Equal("CN=self.test", cert.Subject);
            Bc(cert).Verify(Bc(cert).GetPublicKey());
            Assert.True(cert.Extensions.OfType<X509BasicConstraintsExtension>().Single().CertificateAuthority);
            // The self-signed certificate is a CA and carries both usages, which is what lets it
            // sign the server leaf below.
            Assert.Equal(new[] { "1.3.6.1.5.5.7.3.1", "1.3.6.1.5.5.7.3.2" }, cert.Extensions.OfType<X509EnhancedKeyUsageExtension>().Single().EnhancedKeyUsages.Cast<System.Security.Cryptography.Oid>().Select(o => o.Value));
            // It can issue a server certificate in turn.
            Bc(Issue(cert, true)).Verify(Bc(cert).GetPublicKey());
        }

        [Fact]
        public void MissingNamesOrRoot_AreRefused() {
            var generator = new X509CertGenerator { KeySize = 1024 };
            // An empty common name makes SetDistinguishedNames return false. The generator then
            // has no names, and CreateRootCert throws ArgumentException.
            Assert.False(generator.SetDistinguishedNames("", "DE", null, null, null, null));
            Assert.Throws<ArgumentException>(() => generator.CreateRootCert(X509KeyStorageFlags.Exportable));
            // A null root throws ArgumentException for both leaf kinds.
            Assert.Throws<ArgumentException>(() => generator.CreateServerCert(null));
            Assert.Throws<ArgumentException>(() => generator.CreateClientCert(null));
        }
    }
}

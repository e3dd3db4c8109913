using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace IpPbx.Cloud.RegistrationApi.Domain {
    /// <summary>
    /// Enveloped XML signatures (XML-DSig, RSA-SHA256) over a whole document, carrying the signing
    /// certificate in KeyInfo.
    /// </summary>
    public static class XmlSigning {
        /// <summary>
        /// Signs the document with the certificate's private key and returns it with the Signature
        /// element appended to the root element.
        /// </summary>
        public static string SignXml(string xml, X509Certificate2 cert) {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);

            var signedXml = new SignedXml(doc) { SigningKey = cert.GetRSAPrivateKey() };
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
            var reference = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA256Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(cert));
            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();

            doc.DocumentElement.AppendChild(doc.ImportNode(signedXml.GetXml(), true));
            return doc.OuterXml;
        }

        /// <summary>
        /// True when the document holds exactly one signature, it covers the whole document, it is
        /// valid for the certificate in its KeyInfo and that certificate chains to a root this
        /// machine's certificate stores trust (revocation is not checked). cert is the signing
        /// certificate, or null when there is none.
        /// </summary>
        public static bool VerifyXml(string xml, out X509Certificate2 cert) {
            cert = null;
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);

            var signatures = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1) return false;

            var signedXml = new SignedXml(doc);
            signedXml.LoadXml((XmlElement)signatures[0]);
            cert = signedXml.KeyInfo.OfType<KeyInfoX509Data>()
                .SelectMany(data => data.Certificates.OfType<X509Certificate2>())
                .FirstOrDefault();
            if (cert == null) return false;

            var references = signedXml.SignedInfo.References.OfType<Reference>().ToList();
            if (references.Count != 1 || references[0].Uri != "") return false;

            if (!signedXml.CheckSignature(cert, true)) return false;

            using (var chain = new X509Chain()) {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.ChainPolicy.ExtraStore.AddRange(signedXml.KeyInfo.OfType<KeyInfoX509Data>()
                    .SelectMany(data => data.Certificates.OfType<X509Certificate2>()).ToArray());
                return chain.Build(cert);
            }
        }
    }
}

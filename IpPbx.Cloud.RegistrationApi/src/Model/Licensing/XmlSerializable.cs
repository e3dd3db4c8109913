/*
 * Base for document types that are written and read as XML through one DataContractSerializer per
 * document type, fed by the object GetThis returns. Writing can add an XML signature from a
 * certificate and can further wrap the text with Windows data protection at machine scope and
 * Base64. The reading methods undo these steps in reverse order, and the signature-checking
 * variants throw when verification fails.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using IpPbx.Cloud.RegistrationApi.Domain;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    public abstract class XmlSerializable<TDocument> where TDocument : class {
        protected static readonly DataContractSerializer ContractSerializer = new DataContractSerializer(typeof(TDocument));
        private readonly byte[] _protectionSalt = Encoding.UTF8.GetBytes("PROTECTION-SALT-PLACEHOLDER");

        protected XmlSerializable() {
        }

        protected abstract TDocument GetThis();

        /// <summary>
        /// A fresh settings object on each access: indented output, with line breaks inside text
        /// entitized.
        /// </summary>
        static XmlWriterSettings XmlWriterSettings => new XmlWriterSettings {
            NewLineHandling = NewLineHandling.Entitize,
            NewLineOnAttributes = false,
            Indent = true,
            Encoding = Encoding.UTF8
        };

        public virtual string Serialize(string fileName, X509Certificate2 cert) {
            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Exists) fileInfo.Delete();
            string outstring = SerializeToString(cert);
            File.WriteAllText(fileInfo.FullName, outstring, Encoding.UTF8);
            return fileInfo.FullName;
        }

        public virtual string SerializeToString(X509Certificate2 cert) {
            var sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, XmlWriterSettings)) {
                ContractSerializer.WriteObject(writer, GetThis());
            }
            // Without a certificate the XML is returned unsigned, and such text cannot pass the
            // reading methods that verify a signature.
            if (cert == null) return sb.ToString();
            return XmlSigning.SignXml(sb.ToString(), cert);
        }

        public string SerializeToProtectedString(X509Certificate2 cert) {
            var xmlDoc = SerializeToString(cert);
            // The UTF-16 bytes of the XML are protected with the salt as extra entropy under
            // machine scope, so any process on the same machine can unprotect them; the result is
            // Base64 text.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(xmlDoc), _protectionSalt, DataProtectionScope.LocalMachine));
        }

        public virtual TDocument Clone() {
            // A shallow copy: reference-type fields are shared with the original.
            return (TDocument)MemberwiseClone();
        }

        protected TDocument InternalDeserializeFromFile(string fileName, out X509Certificate2 signingCertificate2) {
            var xmlDoc = File.ReadAllText(fileName);
            return InternalDeserializeFromXml(xmlDoc, out signingCertificate2);
        }

        protected TDocument InternalDeserializeFromFile(string fileName) {
            var xmlDoc = File.ReadAllText(fileName);
            return InternalDeserializeFromXml(xmlDoc);
        }

        protected TDocument InternalDeserializeFromXml(string xmlDoc, out X509Certificate2 signingCertificate2) {
            if (!XmlSigning.VerifyXml(xmlDoc, out signingCertificate2)) throw new ArgumentException("Invalid Xml Signature");

            // Encoding.Unicode gives UTF-16 bytes, matching the UTF-16 declaration that an
            // XmlWriter writing into a StringBuilder emits.
            using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlDoc)))
                return ContractSerializer.ReadObject(stream) as TDocument;
        }

        protected TDocument InternalDeserializeFromXml(string xmlDoc) {
            using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(xmlDoc)))
                return ContractSerializer.ReadObject(stream) as TDocument;
        }

        protected TDocument InternalDeserializeFromProtectedXml(string xmlDoc, out X509Certificate2 signingCertificate2) {
            var data = ProtectedData.Unprotect(Convert.FromBase64String(xmlDoc), _protectionSalt, DataProtectionScope.LocalMachine);
            // The unprotected bytes are decoded as UTF-16, as they were protected, and the
            // signature must then verify.
            return InternalDeserializeFromXml(Encoding.Unicode.GetString(data), out signingCertificate2);
        }

        protected TDocument InternalDeserializeFromProtectedXml(string xmlDoc) {
            X509Certificate2 cert;
            return InternalDeserializeFromProtectedXml(xmlDoc, out cert);
        }
    }
}

using System;
using System.Security.Cryptography.X509Certificates;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>
    /// The activation document the licence server issues when a PBX instance is activated (JSON).
    /// It carries the instance's client certificate as a password-protected PKCS#12 blob and the
    /// thumbprint of the certificate that signs the instance's licence documents.
    /// </summary>
    public class ActivationDocument {
        public ActivationMode Mode { get; set; }

        /// <summary>Thumbprint of the certificate that signs this instance's licence documents.</summary>
        public string ServerCertificateThumbprint { get; set; }

        /// <summary>The instance's client certificate with its private key, PKCS#12, base64.</summary>
        public string Certificate { get; set; }

        /// <summary>Instance id the cloud assigned, where the PBX runs in the cloud.</summary>
        public string VelvodexOnInstanceId { get; set; }

        /// <summary>
        /// Opens the client certificate with the activation password. A wrong password throws
        /// CryptographicException.
        /// </summary>
        public X509Certificate2 GetCertificate(string password) {
            if (string.IsNullOrEmpty(Certificate)) throw new InvalidOperationException("The activation document holds no certificate");
            return new X509Certificate2(Convert.FromBase64String(Certificate), password,
                X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
        }

        /// <summary>Throws InvalidOperationException when the document lacks its certificate or the signer's thumbprint.</summary>
        public void Validate() {
            if (string.IsNullOrEmpty(Certificate)) throw new InvalidOperationException("The activation document holds no certificate");
            if (string.IsNullOrEmpty(ServerCertificateThumbprint)) throw new InvalidOperationException("The activation document names no server certificate");
        }
    }
}

/*
 * Carries the old and new thumbprints of the root, server and client certificates for one
 * certificate change, together with the root certificate itself as an X509Certificate2.
 */
using System.Security.Cryptography.X509Certificates;

namespace IpPbx.Configuration.Controller
{
    /// <summary>
    /// The CertificateChangeInfo holds some additional informations about a certificate change 
    /// performed on this PBX.
    /// </summary>
    public class CertificateChangeInfo
    {
        public string OldRootThumbprint { get; set; }
        public string NewRootThumbprint { get; set; }
        public string OldServerThumbprint { get; set; }
        public string NewServerThumbprint { get; set; }
        public string OldClientThumbprint { get; set; }
        public string NewClientThumbprint { get; set; }
        public X509Certificate2 RootCertificate { get; set; }

        /// <summary>
        /// All six thumbprints start as empty strings rather than null, so a certificate that did
        /// not change still reads as empty text; RootCertificate stays null until it is set.
        /// </summary>
        public CertificateChangeInfo()
        {
            OldClientThumbprint = string.Empty;
            NewClientThumbprint = string.Empty;
            OldServerThumbprint = string.Empty;
            NewServerThumbprint = string.Empty;
            OldRootThumbprint = string.Empty;
            NewRootThumbprint = string.Empty;
        }

    }
}

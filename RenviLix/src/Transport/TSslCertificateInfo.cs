/*
 * Plain data contract summarizing an SSL certificate, with its expiry, issuer, subject, thumbprint
 * and public key strength, together with a port number; it holds no logic.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace RenviLix.Transport
{
    [DataContract]
    public class TSslCertificateInfo
    {
        [DataMember]
        public DateTime Expires;
        [DataMember]
        public string IssuerName;
        [DataMember]
        public string SubjectName;
        [DataMember]
        public string Thumbprint;
        [DataMember]
        public int PublicKeyStrength;
        [DataMember]
        public int Port;
    }

}

/*
 * Builds X.509 certificates with BouncyCastle and returns them as .NET X509Certificate2 objects
 * that carry their private key. A caller first sets the subject through SetDistinguishedNames and
 * may adjust KeySize and ValiditySpan. It then asks for a root, self-signed, server or client
 * certificate. Each of those calls starts from CreateNewCert, which makes a fresh RSA key pair, a
 * random serial and the common subject settings. The caller then adds its own issuer and
 * extensions, signs, and hands the result to ConvertToX509Certificate2. The newest key pair lives
 * in a field, so each certificate is packaged with the key made in that same call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace IpPbx.Certificate {
    public class X509CertGenerator {
        /// <summary>
        /// RSA modulus size in bits, read whenever CreateNewCert generates a key pair.
        /// </summary>
        private int m_KeySize = 2048;
        /// <summary>
        /// 3652 days, about ten years; added to today's date to get the expiry.
        /// </summary>
        private TimeSpan m_Validity = new TimeSpan(3652, 0, 0, 0);
        /// <summary>
        /// Created on first use in CreateNewCert and then reused for keys, serials, signing and the
        /// PKCS#12 export.
        /// </summary>
        private SecureRandom m_SecureRandom;
        /// <summary>
        /// Overwritten by every CreateNewCert call; ConvertToX509Certificate2 packages this private
        /// key, so it must belong to the certificate just generated.
        /// </summary>
        private AsymmetricCipherKeyPair m_SubjectKeyPair;
        private string m_CommonName;
        private string m_CountryCode;
        private string m_StateOrProvince;
        private string m_Locality;
        private string m_Organization;
        private string m_OrganizationalUnit;
        private ICollection<string> m_SubjectAlertnativeDnsNames;

        /// <summary>
        /// A new value takes effect at the next certificate created; certificates already made keep
        /// their key.
        /// </summary>
        public int KeySize {
            get {
                return m_KeySize;
            }
            set {
                m_KeySize = value;
            }
        }

        /// <summary>
        /// Read by CreateNewCert for each new certificate to set the expiry relative to today.
        /// </summary>
        public TimeSpan ValiditySpan {
            get {
                return m_Validity;
            }
            set {
                m_Validity = value;
            }
        }

        /// <summary>
        /// An empty or null common name returns false and leaves every earlier value in place. Any
        /// other part may be null or empty and is then left out of the subject. A null DNS list
        /// means no subject alternative name extension is written.
        /// </summary>
        public bool SetDistinguishedNames( string commonName, string countryCode, string stateOrProvince, string localityName, string organizationName, string organizationalUnitName, ICollection<string> subjectAlternativeDnsNames = null ) {
            if ( string.IsNullOrEmpty( commonName ) ) {
                return false;
            }
            m_CommonName = commonName;
            m_CountryCode = countryCode;
            m_StateOrProvince = stateOrProvince;
            m_Locality = localityName;
            m_Organization = organizationName;
            m_OrganizationalUnit = organizationalUnitName;
            m_SubjectAlertnativeDnsNames = subjectAlternativeDnsNames;

            return true;
        }

        /// <summary>
        /// Makes a CA certificate signed with its own new key: issuer equals subject, the critical
        /// basic constraints mark it as a CA, and key usage is limited to signing certificates and
        /// CRLs. The authority key identifier points back at itself through its own public key,
        /// subject name and serial. Its result is the kind of rootCert expected by CreateServerCert
        /// and CreateClientCert.
        /// </summary>
        public X509Certificate2 CreateRootCert( X509KeyStorageFlags keyStorageFlags = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet ) {
            var subject = "";
            BigInteger serialNumber;
            X509V3CertificateGenerator certGen = CreateNewCert( out subject, out serialNumber );
            certGen.SetIssuerDN( new X509Name( true, subject ) );
            certGen.AddExtension( X509Extensions.BasicConstraints.Id, true, new BasicConstraints( true ) );
            certGen.AddExtension( X509Extensions.KeyUsage.Id, false, new KeyUsage( KeyUsage.CrlSign | KeyUsage.KeyCertSign ) );
            var subjectKeyIdentifierExtension = new SubjectKeyIdentifier( SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo( m_SubjectKeyPair.Public ) );
            certGen.AddExtension( X509Extensions.SubjectKeyIdentifier.Id, false, subjectKeyIdentifierExtension );
            var subjectPublicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo( m_SubjectKeyPair.Public );
            var generalNames = new GeneralNames( new GeneralName( new X509Name( true, subject ) ) );
            var authorityKeyIdentifierExtension = new AuthorityKeyIdentifier( subjectPublicKeyInfo, generalNames, serialNumber );
            certGen.AddExtension( X509Extensions.AuthorityKeyIdentifier.Id, false, authorityKeyIdentifierExtension );

            // Signed with the key pair CreateNewCert just made, so the certificate verifies
            // against its own public key.
            X509Certificate bouncyCert = certGen.Generate( m_SubjectKeyPair.Private, m_SecureRandom );
            return ConvertToX509Certificate2( bouncyCert, keyStorageFlags );
        }

        /// <summary>
        /// Same steps as CreateRootCert, but key usage also allows digital signatures, key
        /// encipherment and non-repudiation. Extended key usage adds both TLS server and client
        /// authentication, so one certificate can act as its own CA and as an endpoint.
        /// </summary>
        public X509Certificate2 CreateSelfSignedCert( X509KeyStorageFlags keyStorageFlags = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet ) {
            var subject = "";
            BigInteger serialNumber;
            X509V3CertificateGenerator certGen = CreateNewCert( out subject, out serialNumber );
            certGen.SetIssuerDN( new X509Name( true, subject ) ); // Self-Signed
            certGen.AddExtension( X509Extensions.BasicConstraints.Id, true, new BasicConstraints( true ) );
            certGen.AddExtension( X509Extensions.KeyUsage.Id, false, new KeyUsage( KeyUsage.CrlSign | KeyUsage.DigitalSignature | KeyUsage.KeyCertSign | KeyUsage.KeyEncipherment | KeyUsage.NonRepudiation ) );
            var subjectKeyIdentifierExtension = new SubjectKeyIdentifier( SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo( m_SubjectKeyPair.Public ) );
            certGen.AddExtension( X509Extensions.SubjectKeyIdentifier.Id, false, subjectKeyIdentifierExtension );
            var subjectPublicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo( m_SubjectKeyPair.Public );
            var generalNames = new GeneralNames( new GeneralName( new X509Name( true, subject ) ) );
            var authorityKeyIdentifierExtension = new AuthorityKeyIdentifier( subjectPublicKeyInfo, generalNames, serialNumber );
            certGen.AddExtension( X509Extensions.AuthorityKeyIdentifier.Id, false, authorityKeyIdentifierExtension );
            certGen.AddExtension( X509Extensions.ExtendedKeyUsage.Id, false, new ExtendedKeyUsage( new[] {
                KeyPurposeID.IdKPServerAuth,KeyPurposeID.IdKPClientAuth
            } ) );

            X509Certificate bouncyCert = certGen.Generate( m_SubjectKeyPair.Private, m_SecureRandom );
            return ConvertToX509Certificate2( bouncyCert, keyStorageFlags );
        }

        /// <summary>
        /// Adds a non-critical subject alternative name extension with one DNS entry per stored
        /// name. A null list adds nothing, while an empty list still adds an empty sequence.
        /// </summary>
        private void SetSubjectAlternativeNames( X509V3CertificateGenerator certGen ) {
            if ( m_SubjectAlertnativeDnsNames != null ) {
                var GeneralNames = ( from name in m_SubjectAlertnativeDnsNames
                                     select new GeneralName( GeneralName.DnsName, name ) ).ToArray();
                var subjectAltNames = new DerSequence( GeneralNames );
                certGen.AddExtension( X509Extensions.SubjectAlternativeName.Id, false, subjectAltNames );
            }
        }

        /// <summary>
        /// Issues a TLS server certificate for the stored subject under rootCert. rootCert must
        /// carry its private key, because that key signs the new certificate. The new certificate
        /// itself gets a fresh key pair from CreateNewCert.
        /// </summary>
        public X509Certificate2 CreateServerCert( X509Certificate2 rootCert, X509KeyStorageFlags keyStorageFlags = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet ) {
            if ( rootCert == null ) {
                throw new ArgumentException( "rootCert (X509Certificate2) is null" );
            }
            // .NET writes state or province as S= in Subject, while BouncyCastle's X509Name
            // expects ST=, so the issuer string is rewritten before parsing; for example "CN=Root,
            // S=Texas" becomes "CN=Root, ST=Texas".
            string subjectOfCert = rootCert.Subject.Replace( "S=", "ST=" );
            var issuerKeyPair = DotNetUtilities.GetKeyPair( rootCert.PrivateKey ); // The certificate's key pair is the issuer's key pair!
            var subject = "";
            BigInteger serialNumber;
            X509V3CertificateGenerator certGen = CreateNewCert( out subject, out serialNumber );

            certGen.SetIssuerDN( new X509Name( true, subjectOfCert ) );
            // Not a CA, so this certificate cannot be used to sign other certificates.
            certGen.AddExtension( X509Extensions.BasicConstraints.Id, false, new BasicConstraints( false ) );
            certGen.AddExtension( X509Extensions.KeyUsage.Id, false, new KeyUsage( KeyUsage.DigitalSignature | KeyUsage.NonRepudiation | KeyUsage.KeyEncipherment ) );
            certGen.AddExtension( X509Extensions.ExtendedKeyUsage.Id, false, new ExtendedKeyUsage( new[] {
                KeyPurposeID.IdKPServerAuth
            } ) );

            // Unlike the root, this identifier holds only a key id taken from the issuer's public
            // key. That lets a verifier pick the root whose public key produced it.
            var authorityKeyIdentifierExtension = new AuthorityKeyIdentifier( SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo( issuerKeyPair.Public ) );
            certGen.AddExtension( X509Extensions.AuthorityKeyIdentifier.Id, false, authorityKeyIdentifierExtension );

            // Signed with the issuer's private key, while ConvertToX509Certificate2 packages the
            // subject's new private key with the result.
            X509Certificate bouncyCert = certGen.Generate( issuerKeyPair.Private, m_SecureRandom );
            return ConvertToX509Certificate2( bouncyCert, keyStorageFlags );
        }

        /// <summary>
        /// Same steps as CreateServerCert; the only difference is that extended key usage is set to
        /// client authentication.
        /// </summary>
        public X509Certificate2 CreateClientCert( X509Certificate2 rootCert, X509KeyStorageFlags keyStorageFlags = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet ) {
            if ( rootCert == null ) {
                throw new ArgumentException( "rootCert (X509Certificate2) is null" );
            }
            string subjectOfCert = rootCert.Subject.Replace( "S=", "ST=" );
            var issuerKeyPair = DotNetUtilities.GetKeyPair( rootCert.PrivateKey ); // The certificate's key pair is the issuer's key pair!
            var subject = "";
            BigInteger serialNumber;
            X509V3CertificateGenerator certGen = CreateNewCert( out subject, out serialNumber );

            certGen.SetIssuerDN( new X509Name( true, subjectOfCert ) );
            certGen.AddExtension( X509Extensions.BasicConstraints.Id, false, new BasicConstraints( false ) );
            certGen.AddExtension( X509Extensions.KeyUsage.Id, false, new KeyUsage( KeyUsage.DigitalSignature | KeyUsage.NonRepudiation | KeyUsage.KeyEncipherment ) );
            certGen.AddExtension( X509Extensions.ExtendedKeyUsage.Id, false, new ExtendedKeyUsage( new[] {
                KeyPurposeID.IdKPClientAuth
            } ) );

            var authorityKeyIdentifierExtension = new AuthorityKeyIdentifier( SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo( issuerKeyPair.Public ) );
            certGen.AddExtension( X509Extensions.AuthorityKeyIdentifier.Id, false, authorityKeyIdentifierExtension );

            X509Certificate bouncyCert = certGen.Generate( issuerKeyPair.Private, m_SecureRandom );
            return ConvertToX509Certificate2( bouncyCert, keyStorageFlags );
        }

        /// <summary>
        /// Create new certificate - holder for data needed to created any certificate (Root, Self-signed, Client, or Server)
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private X509V3CertificateGenerator CreateNewCert( out string subject, out BigInteger serialNumber ) {
            // Created once and kept, so later calls share the same generator.
            m_SecureRandom = m_SecureRandom ?? new SecureRandom( new CryptoApiRandomGenerator() );
            // A new key pair on every call replaces the previous one in the field;
            // ConvertToX509Certificate2 relies on this being the key for the certificate now being
            // built.
            m_SubjectKeyPair = CreateRSAKeyPair( new KeyGenerationParameters( m_SecureRandom, m_KeySize ) );

            // Random serial between 1 and Int64.MaxValue, so it is always positive and fits in 64
            // bits.
            serialNumber = BigIntegers.CreateRandomInRange( BigInteger.One, BigInteger.ValueOf( Int64.MaxValue ), m_SecureRandom );
            // Throws ArgumentException when no common name has been set, so SetDistinguishedNames
            // must succeed before any certificate is created.
            subject = CreateSubject();

            var certGen = new X509V3CertificateGenerator();
            certGen.SetSerialNumber( serialNumber );
            certGen.SetSubjectDN( new X509Name( true, subject ) );
            // Validity starts at midnight of the current local date, not at the current time. With
            // the default span, the expiry is 3652 days after that midnight.
            certGen.SetNotBefore( DateTime.Today );
            certGen.SetNotAfter( DateTime.Today + m_Validity );
            certGen.SetPublicKey( m_SubjectKeyPair.Public );
            certGen.SetSignatureAlgorithm( "SHA256WithRSAEncryption" );
            SetSubjectAlternativeNames( certGen );

            return certGen;
        }

        /// <summary>
        /// Turns the BouncyCastle certificate into a .NET one by writing a PKCS#12 store in memory
        /// with the certificate and m_SubjectKeyPair's private key, then loading those bytes back.
        /// The password only protects this in-memory hand-off and must match between Save and the
        /// X509Certificate2 constructor.
        /// </summary>
        private X509Certificate2 ConvertToX509Certificate2( X509Certificate certificate, X509KeyStorageFlags keyStorageFlags ) {
            //** Export the BouncyCastle certificate to a .NET certificate.
            Org.BouncyCastle.Pkcs.Pkcs12Store store = new Org.BouncyCastle.Pkcs.Pkcs12Store();
            var bouncyCertificate = new X509CertificateEntry( certificate );
            store.SetCertificateEntry( string.Empty, bouncyCertificate );
            // The key entry carries the certificate as its one-element chain, which ties the
            // private key to that certificate in the exported store.
            store.SetKeyEntry( string.Empty, new AsymmetricKeyEntry( m_SubjectKeyPair.Private ), new[] {
                    bouncyCertificate
                 } );
            using ( MemoryStream mem = new MemoryStream() ) {
                store.Save( mem, "dummy".ToCharArray(), m_SecureRandom );
                // keyStorageFlags decide how the loaded private key is stored, for example whether
                // it can be exported or persisted; the defaults set both.
                return new X509Certificate2( mem.ToArray(),
                   "dummy",
                   keyStorageFlags );
            }
        }

        /// <summary>
        /// Joins the stored parts into a distinguished name in the fixed order CN, C, ST, L, O, OU,
        /// skipping empty ones. For example, common name "pbx", country "US", organization
        /// "Example" and the rest null give "CN=pbx, C=US, O=Example".
        /// </summary>
        private string CreateSubject() {
            if ( string.IsNullOrEmpty( m_CommonName ) ) {
                throw new ArgumentException( "Common Name (String) is null or empty" );
            }

            string subject = $"CN={m_CommonName}";
            if ( !string.IsNullOrEmpty( m_CountryCode ) ) {
                subject += $", C={m_CountryCode}";
            }
            if ( !string.IsNullOrEmpty( m_StateOrProvince ) ) {
                subject += $", ST={m_StateOrProvince}";
            }
            if ( !string.IsNullOrEmpty( m_Locality ) ) {
                subject += $", L={m_Locality}";
            }
            if ( !string.IsNullOrEmpty( m_Organization ) ) {
                subject += $", O={m_Organization}";
            }
            if ( !string.IsNullOrEmpty( m_OrganizationalUnit ) ) {
                subject += $", OU={m_OrganizationalUnit}";
            }

            return subject;
        }

        /// <summary>
        /// Generates an RSA key pair whose size and randomness come from parameters; every
        /// certificate type gets its subject key here through CreateNewCert.
        /// </summary>
        private static AsymmetricCipherKeyPair CreateRSAKeyPair( KeyGenerationParameters parameters ) {
            var keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init( parameters );
            return keyPairGenerator.GenerateKeyPair();
        }
    }
}

using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>
    /// Encrypts data for the holder of a certificate: a fresh AES-256 key per message, the key
    /// wrapped with the certificate's RSA public key (OAEP). Decoding needs the private key.
    /// Layout: key length (4 bytes, little endian), wrapped key, IV (16 bytes), AES-CBC cipher.
    /// </summary>
    public class AESEncryption
    {
        readonly X509Certificate2 m_Certificate;
        readonly bool m_Configured;

        public AESEncryption(X509Certificate2 certificate)
        {
            m_Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
            m_Configured = true;
        }

        /// <summary>
        /// Encrypts for the certificate named in a configuration: its thumbprint or subject name
        /// in the store (e.g. "My") of the location ("LocalMachine" or "CurrentUser"). No name
        /// means no encryption is configured; a name that no usable certificate has leaves
        /// <see cref="ValidForEncryption"/> false.
        /// </summary>
        public AESEncryption(string storeName, string storeLocation, string certificateName)
        {
            m_Configured = !string.IsNullOrWhiteSpace(certificateName);
            if (!m_Configured)
                return;
            StoreLocation location;
            if (!Enum.TryParse(storeLocation, true, out location))
                location = StoreLocation.LocalMachine;
            X509Store store = new X509Store(string.IsNullOrWhiteSpace(storeName) ? StoreName.My.ToString() : storeName, location);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                string name = certificateName.Trim();
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, name.Replace(" ", string.Empty), false);
                if (found.Count == 0)
                    found = store.Certificates.Find(X509FindType.FindBySubjectName, name, false);
                DateTime now = DateTime.Now;
                foreach (X509Certificate2 candidate in found)
                {
                    if (candidate.NotBefore <= now && now <= candidate.NotAfter && (m_Certificate == null || candidate.NotAfter > m_Certificate.NotAfter))
                        m_Certificate = candidate;
                }
            }
            catch (CryptographicException)
            {
                // the store does not exist: no certificate
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>True when a certificate to encrypt for is configured (whether or not it was found).</summary>
        public bool EncryptionConfigured
        {
            get { return m_Configured; }
        }

        /// <summary>True when a current certificate with an RSA key was found, so <see cref="Encode"/> works.</summary>
        public bool ValidForEncryption
        {
            get
            {
                if (m_Certificate == null)
                    return false;
                DateTime now = DateTime.Now;
                if (now < m_Certificate.NotBefore || now > m_Certificate.NotAfter)
                    return false;
                using (RSA rsa = m_Certificate.GetRSAPublicKey())
                {
                    return rsa != null;
                }
            }
        }

        /// <summary>The certificate with this thumbprint in the store; throws when the store has none.</summary>
        public static X509Certificate2 GetCertificateFromStoreByThumbprint(StoreName storeName, StoreLocation storeLocation, string thumbprint)
        {
            if (string.IsNullOrWhiteSpace(thumbprint))
                throw new ArgumentException("No thumbprint given", nameof(thumbprint));
            X509Store store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint.Replace(" ", string.Empty), false);
                if (found.Count == 0)
                    throw new CryptographicException("No certificate with thumbprint " + thumbprint + " in " + storeLocation + "\\" + storeName);
                return found[0];
            }
            finally
            {
                store.Close();
            }
        }

        public byte[] Encode(byte[] plain)
        {
            if (plain == null) throw new ArgumentNullException(nameof(plain));
            if (m_Certificate == null) throw new InvalidOperationException("No certificate to encrypt for");
            using (RSA rsa = m_Certificate.GetRSAPublicKey())
            using (Aes aes = Aes.Create())
            {
                if (rsa == null) throw new CryptographicException("The certificate has no RSA key");
                aes.KeySize = 256;
                aes.GenerateKey();
                aes.GenerateIV();
                byte[] wrappedKey = rsa.Encrypt(aes.Key, RSAEncryptionPadding.OaepSHA1);
                using (var output = new MemoryStream())
                {
                    output.Write(BitConverter.GetBytes(wrappedKey.Length), 0, 4);
                    output.Write(wrappedKey, 0, wrappedKey.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    {
                        byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                        output.Write(cipher, 0, cipher.Length);
                    }
                    return output.ToArray();
                }
            }
        }

        public byte[] Decode(byte[] encoded)
        {
            if (encoded == null) throw new ArgumentNullException(nameof(encoded));
            if (m_Certificate == null) throw new InvalidOperationException("No certificate to decrypt with");
            if (encoded.Length < 4) throw new CryptographicException("Invalid encrypted data");
            int keyLength = BitConverter.ToInt32(encoded, 0);
            if (keyLength <= 0 || encoded.Length < 4 + keyLength + 16) throw new CryptographicException("Invalid encrypted data");
            using (RSA rsa = m_Certificate.GetRSAPrivateKey())
            using (Aes aes = Aes.Create())
            {
                if (rsa == null) throw new CryptographicException("The certificate has no private RSA key");
                byte[] wrappedKey = new byte[keyLength];
                Buffer.BlockCopy(encoded, 4, wrappedKey, 0, keyLength);
                byte[] iv = new byte[16];
                Buffer.BlockCopy(encoded, 4 + keyLength, iv, 0, 16);
                aes.Key = rsa.Decrypt(wrappedKey, RSAEncryptionPadding.OaepSHA1);
                aes.IV = iv;
                int offset = 4 + keyLength + 16;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(encoded, offset, encoded.Length - offset);
                }
            }
        }
    }
}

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

        public AESEncryption(X509Certificate2 certificate)
        {
            m_Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
        }

        public byte[] Encode(byte[] plain)
        {
            if (plain == null) throw new ArgumentNullException(nameof(plain));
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

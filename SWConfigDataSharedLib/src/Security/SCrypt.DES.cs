using System;
using System.Security.Cryptography;
using System.Text;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>
    /// Symmetric encryption of stored secrets (PINs and passwords kept as bytes in the database).
    /// DES in CBC mode with PKCS7 padding over the UTF-8 text. The key and IV are this library's
    /// own; secrets written by another build of the library do not decrypt with them.
    /// </summary>
    public partial class SCrypt
    {
        private static readonly byte[] s_DesKey = { 0x53, 0x43, 0x72, 0x79, 0x70, 0x74, 0x44, 0x45 };
        private static readonly byte[] s_DesIV = { 0x49, 0x56, 0x66, 0x6F, 0x72, 0x44, 0x45, 0x53 };

        /// <summary>Encrypts <paramref name="plainText"/>; null gives an empty array (no secret stored).</summary>
        public byte[] EncryptDES(string plainText)
        {
            if (plainText == null)
            {
                return new byte[0];
            }
            byte[] plain = Encoding.UTF8.GetBytes(plainText);
            using (DES des = CreateDes())
            using (ICryptoTransform encryptor = des.CreateEncryptor())
            {
                return encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }
        }

        /// <summary>Decrypts what <see cref="EncryptDES"/> made; null or empty gives "".</summary>
        public string DecryptDES(byte[] cipher)
        {
            if (cipher == null || cipher.Length == 0)
            {
                return string.Empty;
            }
            using (DES des = CreateDes())
            using (ICryptoTransform decryptor = des.CreateDecryptor())
            {
                byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static DES CreateDes()
        {
            DES des = DES.Create();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;
            des.Key = s_DesKey;
            des.IV = s_DesIV;
            return des;
        }
    }
}

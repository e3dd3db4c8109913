/*
 * Converts a two-factor key entry between its plain PresharedKey and the bytes in
 * PresharedKeyEncrypted, using AESEncryption built from an X509 certificate. Encrypting records
 * that certificate's thumbprint on the entry, and decrypting must use a certificate that can
 * reverse the encoding.
 */
using SWConfigDataSharedLib.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace IpPbx.Configuration.Controller.Model
{
    public static class UserTwoFactorAuthKeyExt
    {
        public static void Encrpyt(this UserTwoFactorAuthKey entry, X509Certificate2 cert)
        {
            SetPresharedKey(entry, cert, entry.PresharedKey);
        }

        public static void Decrypyt(this UserTwoFactorAuthKey entry, X509Certificate2 cert)
        {
            entry.PresharedKey = GetPlainPassword(entry, cert);
        }

        internal static void SetPresharedKey(this UserTwoFactorAuthKey entry, X509Certificate2 cert, string plainKey)
        {
            // A null or empty key stores a zero-length array and leaves Thumbprint unchanged, so a
            // later decrypt returns an empty string without using the certificate.
            if (string.IsNullOrEmpty(plainKey))
            {
                entry.PresharedKeyEncrypted = new byte[0];
            }
            else
            {
                var encryption = new AESEncryption(cert);
                // Encoding.Unicode is UTF-16, so a key such as "abc" becomes 6 bytes before
                // encoding, and GetPlainPassword reverses this with the same encoding.
                var encrypt = encryption.Encode(Encoding.Unicode.GetBytes(plainKey));
                entry.PresharedKeyEncrypted = encrypt;
                entry.Thumbprint = cert.Thumbprint;
            }
        }

        internal static string GetPlainPassword(this UserTwoFactorAuthKey entry, X509Certificate2 cert)
        {
            // Null data and zero-length data both give an empty string, so a cleared key reads
            // back as "" rather than null.
            if ((entry.PresharedKeyEncrypted == null) || (entry.PresharedKeyEncrypted.Length == 0))
                return "";

            var encrypt = new AESEncryption(cert);
            var decode = encrypt.Decode(entry.PresharedKeyEncrypted);

            return Encoding.Unicode.GetString(decode);
        }
    }
}

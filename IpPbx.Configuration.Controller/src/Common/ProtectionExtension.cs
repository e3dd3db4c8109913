/*
 * Encrypts and decrypts strings with Windows DPAPI at machine scope, so any process on the same
 * machine can reverse the result. The ciphertext is carried as Base64 over UTF-16 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IpPbx.Configuration.Controller.Common
{
    public static class ProtectionExtension
    {
        /// <summary>
        /// Extra entropy passed to both calls; Unprotect fails unless these bytes match the ones
        /// Protect used.
        /// </summary>
        private static readonly byte[] _protectionSalt =
            Encoding.ASCII.GetBytes("PROTECTION_ENTROPY_PLACEHOLDER");

        public static string Protect(this string input)
        {
            // Null and empty strings pass through unchanged in both directions.
            if (String.IsNullOrEmpty(input))
            {
                return input;
            }

            DataProtectionScope scope = DataProtectionScope.LocalMachine;
            string value = Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(input), _protectionSalt, scope));
            return value;
        }

        public static string Unprotect(this string input)
        {
            if (String.IsNullOrEmpty(input))
            {
                return input;
            }

            DataProtectionScope scope = DataProtectionScope.LocalMachine;
            byte[] value = ProtectedData.Unprotect(Convert.FromBase64String(input), _protectionSalt, scope);
            return Encoding.Unicode.GetString(value);
        }
    }
}

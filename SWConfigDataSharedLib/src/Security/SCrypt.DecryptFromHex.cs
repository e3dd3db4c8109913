using System;

namespace SWConfigDataSharedLib.Security
{
    public partial class SCrypt
    {
        /// <summary>
        /// Decrypts a secret that older databases keep as hexadecimal text of the
        /// <see cref="EncryptDES"/> bytes; null or empty gives "".
        /// </summary>
        public static string DecryptFromHex(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return string.Empty;
            }
            string digits = hex.Trim();
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
            }
            if (digits.Length % 2 != 0)
            {
                throw new FormatException("Odd number of hexadecimal digits");
            }
            byte[] cipher = new byte[digits.Length / 2];
            for (int i = 0; i < cipher.Length; i++)
            {
                cipher[i] = Convert.ToByte(digits.Substring(2 * i, 2), 16);
            }
            return new SCrypt().DecryptDES(cipher);
        }
    }
}

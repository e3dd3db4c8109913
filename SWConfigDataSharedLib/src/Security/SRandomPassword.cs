using System;
using System.Security.Cryptography;
using System.Text;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>Random passwords and PINs from the system's cryptographic random generator.</summary>
    public static class SRandomPassword
    {
        const string Letters = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";
        const string Digits = "0123456789";
        const string Specials = "!#$%&()*+-./:;=?@[]_{}";

        public const int DefaultLength = 12;

        public static string Generate()
        {
            return Generate(DefaultLength);
        }

        /// <summary>Letters, digits and special characters.</summary>
        public static string Generate(int length)
        {
            return Random(Letters + Digits + Specials, length);
        }

        /// <summary>Letters and digits only.</summary>
        public static string GenerateWithoutSpecialCharacters(int length)
        {
            return Random(Letters + Digits, length);
        }

        /// <summary>Digits only, e.g. a device PIN.</summary>
        public static string RandomNumericString(int length)
        {
            return Random(Digits, length);
        }

        static string Random(string alphabet, int length)
        {
            if (length < 0) throw new ArgumentOutOfRangeException(nameof(length));
            var sb = new StringBuilder(length);
            var buffer = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                while (sb.Length < length)
                {
                    rng.GetBytes(buffer);
                    uint value = BitConverter.ToUInt32(buffer, 0);
                    // Values above the largest multiple of the alphabet size are skipped so every
                    // character is equally likely.
                    uint limit = uint.MaxValue - (uint.MaxValue % (uint)alphabet.Length);
                    if (value >= limit) continue;
                    sb.Append(alphabet[(int)(value % (uint)alphabet.Length)]);
                }
            }
            return sb.ToString();
        }
    }
}

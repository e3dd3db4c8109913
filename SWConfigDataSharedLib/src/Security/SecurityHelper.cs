using System.Security.Cryptography;
using System.Text;

namespace SWConfigDataSharedLib.Security
{
    /// <summary>Hashes of passwords and tokens (UTF-8 text).</summary>
    public static class SecurityHelper
    {
        /// <summary>The SHA-1 hash of the password, kept instead of the password to recheck it.</summary>
        public static byte[] GetHash(string password)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
            }
        }

        /// <summary>True when <paramref name="password"/> has the hash <paramref name="hash"/> (see <see cref="GetHash"/>).</summary>
        public static bool CompareHash(byte[] hash, string password)
        {
            if (hash == null || hash.Length == 0)
                return false;
            byte[] other = GetHash(password);
            if (other.Length != hash.Length)
                return false;
            int diff = 0;
            for (int i = 0; i < hash.Length; i++)
                diff |= hash[i] ^ other[i];
            return diff == 0;
        }

        /// <summary>
        /// SHA-256 of the text followed by the salt (e.g. a nonce; "" for none), as upper-case hex:
        /// what a client sends instead of its password.
        /// </summary>
        public static string GetSha256Hash(string text, string salt)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes((text ?? string.Empty) + (salt ?? string.Empty)));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }
    }
}

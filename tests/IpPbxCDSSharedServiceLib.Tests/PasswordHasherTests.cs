/*
 * Checks the three hashes of PasswordHasher against values computed independently. The SIP digest
 * HA1 is checked against the RFC 2617 example, and the remote inquiry PIN against MD5 of a
 * colon-joined string. The user password is checked against a PBKDF2-HMAC-SHA1 written out in the
 * test, which is itself checked first against an RFC 6070 vector.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using IpPbxCDSSharedServiceLib.Security;
using Xunit;

namespace IpPbxCDSSharedServiceLib.Tests
{
    public class PasswordHasherTests
    {
        [Fact]
        public void SipDigestIsRfc2617Ha1OfUserRealmPassword()
        {
            // RFC 2617 3.5 example: HA1 = MD5("Mufasa:testrealm@host.com:Circle Of Life")
            byte[] ha1 = HexToBytes("939e7578ed9e3c518a452acee763bce9");

            // The hasher returns the digest Base64 encoded, so the known bytes are encoded the
            // same way before comparing.
            Assert.Equal(Convert.ToBase64String(ha1), PasswordHasher.Md5HashPassword("Mufasa", "testrealm@host.com", "Circle Of Life"));
        }

        [Fact]
        public void RemoteInquiryPinIsMd5OfTenantUserPin()
        {
            string expected;
            using (MD5 md5 = MD5.Create())
            {
                // Tenant, user and PIN are joined with colons and hashed as ASCII. Swapping the
                // first two arguments below must change the result, so their order matters.
                expected = Convert.ToBase64String(md5.ComputeHash(Encoding.ASCII.GetBytes("7:42:1234")));
            }

            Assert.Equal(expected, PasswordHasher.Md5HashRemoteInquiryPin(7, 42, "1234"));
            Assert.NotEqual(expected, PasswordHasher.Md5HashRemoteInquiryPin(42, 7, "1234"));
        }

        [Fact]
        public void UserPasswordIsPbkdf2WithASaltDerivedFromTheUserName()
        {
            // the PBKDF2 below reproduces RFC 6070's first vector
            Assert.Equal(HexToBytes("0c0420aeb2698345cf5eac70bf2d83c965ad8ee6"), Pbkdf2("password", Encoding.ASCII.GetBytes("salt"), 1, 20));
            // The salt is itself derived: the user name is stretched with PasswordHasher.IV as
            // salt, 11 iterations and 25 bytes, then Base64 encoded. The bytes of that text then
            // salt the password with the same settings.
            string salt = Convert.ToBase64String(Pbkdf2("alice@example.com", Encoding.Default.GetBytes(PasswordHasher.IV), 11, 25));
            string expected = Convert.ToBase64String(Pbkdf2("secret", Encoding.Default.GetBytes(salt), 11, 25));

            Assert.Equal(expected, PasswordHasher.HashPassword("alice@example.com", "secret"));
            // the same password of another user hashes differently
            Assert.NotEqual(expected, PasswordHasher.HashPassword("bob@example.com", "secret"));
        }

        // PBKDF2-HMAC-SHA1 (RFC 2898 5.2), written out here to check the hasher independently
        private static byte[] Pbkdf2(string password, byte[] salt, int iterations, int length)
        {
            byte[] result = new byte[length];
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(password)))
            {
                // Each block is one 20-byte HMAC output. For 25 bytes, block 1 gives bytes 0 to 19
                // and block 2 gives the first 5 of its 20.
                for (int block = 1, done = 0; done < length; block++)
                {
                    // The block index is appended as a big-endian 32-bit integer. Only its lowest
                    // byte is filled, which is enough for up to 255 blocks.
                    byte[] u = hmac.ComputeHash(Concat(salt, new byte[] { 0, 0, 0, (byte)block }));
                    byte[] t = (byte[])u.Clone();
                    for (int i = 1; i < iterations; i++)
                    {
                        u = hmac.ComputeHash(u);
                        // Each further iteration hashes the previous HMAC output and XORs it into
                        // the block, so with one iteration the first output stays as it is.
                        for (int j = 0; j < t.Length; j++) t[j] ^= u[j];
                    }
                    int n = Math.Min(t.Length, length - done);
                    Array.Copy(t, 0, result, done, n);
                    done += n;
                }
            }
            return result;
        }

        private static byte[] Concat(byte[] a, byte[] b)
        {
            byte[] c = new byte[a.Length + b.Length];
            a.CopyTo(c, 0);
            b.CopyTo(c, a.Length);
            return c;
        }

        private static byte[] HexToBytes(string hex)
        {
            // Two hex digits make one byte, and a trailing odd digit is dropped by the integer
            // division.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            }
            return bytes;
        }
    }
}

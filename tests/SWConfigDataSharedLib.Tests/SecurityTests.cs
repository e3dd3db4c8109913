/*
 * Checks the security helpers against published test vectors and fixed inputs: time-based
 * two-factor codes, HTTP Digest parsing, challenge and response, the password policy and the
 * password and token hashes. The digest tests pair a server-made challenge with a device answer
 * built by the local Md5 helper, so both sides of the exchange use the same nonce. The tests keep
 * no shared state beyond the epoch constant.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Security.GoogleAuthenticator;
using SWConfigDataSharedLib.Security.HTTPDigest;
using Xunit;

namespace SWConfigDataSharedLib.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// TOTP counts 30-second steps from the Unix epoch in UTC, so each vector's seconds are
        /// added to this value.
        /// </summary>
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void TwoFactorPinsAreTheRfc6238CodesWithinTheTolerance()
        {
            // RFC 6238 appendix B, HMAC-SHA1 with the ASCII key "12345678901234567890", last six digits
            var authenticator = new TwoFactorAuthenticator();
            const string key = "12345678901234567890";
            var vectors = new[] { Tuple.Create(59L, "287082"), Tuple.Create(1111111109L, "081804"), Tuple.Create(1111111111L, "050471"),
                                  Tuple.Create(1234567890L, "005924"), Tuple.Create(2000000000L, "279037") };
            foreach (var v in vectors)
            {
                // With zero tolerance only the step that holds the given instant is tried; the
                // expected code is the failure message, naming the vector.
                Assert.True(authenticator.ValidateTwoFactorPIN(key, v.Item2, TimeSpan.Zero, Epoch.AddSeconds(v.Item1)), v.Item2);
            }
            // One wrong digit, or another key, fails at the same instant.
            Assert.False(authenticator.ValidateTwoFactorPIN(key, "287083", TimeSpan.Zero, Epoch.AddSeconds(59)));
            Assert.False(authenticator.ValidateTwoFactorPIN("another key", "287082", TimeSpan.Zero, Epoch.AddSeconds(59)));

            // six minutes are twelve 30 s steps on either side
            Assert.True(authenticator.ValidateTwoFactorPIN(key, "287082", TimeSpan.FromMinutes(6), Epoch.AddSeconds(59 + 360)));
            // 449 s lies in step 14, thirteen steps away, beyond the window.
            Assert.False(authenticator.ValidateTwoFactorPIN(key, "287082", TimeSpan.FromMinutes(6), Epoch.AddSeconds(59 + 390)));
            // 89 s falls in step 2, one step past the code's own, which zero tolerance refuses.
            Assert.False(authenticator.ValidateTwoFactorPIN(key, "287082", TimeSpan.Zero, Epoch.AddSeconds(89)));
        }

        [Fact]
        public void DigestResponseIsTheRfc2617One()
        {
            // RFC 2617 3.5: user Mufasa, password "Circle Of Life"
            var header = new DigestHeaderInternal("GET", "Digest username=\"Mufasa\", realm=\"testrealm@host.com\", " +
                "nonce=\"dcd98b7102dd2f0e8b11d0f600bfb0c093\", uri=\"/dir/index.html\", qop=auth, nc=00000001, " +
                "cnonce=\"0a4f113b\", response=\"6629fae49393a05397450978507c4ef1\", opaque=\"5ccc069c403ebaf9f0171e9517f40e41\"");
            Assert.Equal("Mufasa", header.Username);
            Assert.Equal(DigestQop.Auth, header.Qop);
            // The computed response must equal the one the client sent, which shows the parsed
            // fields and the password are combined as the RFC does.
            Assert.Equal("6629fae49393a05397450978507c4ef1", header.ComputeResponse("Circle Of Life"));
            // the nonce is not one this server issued
            Assert.False(header.IsValid("Circle Of Life"));
        }

        [Fact]
        public void DeviceAnswersTheChallengeWithItsPin()
        {
            // A header made from a realm and a quality of protection builds the challenge a device
            // receives.
            var challenge = new DigestHeaderInternal("DCFProvisioning", DigestQop.Auth);
            string wwwAuthenticate = challenge.GetUnauthorizedHeader();
            Assert.StartsWith(DigestHeader.DigestAutorizationHeaderStart, wwwAuthenticate);
            Assert.Contains("realm=\"DCFProvisioning\"", wwwAuthenticate);
            Assert.Contains("qop=\"auth\"", wwwAuthenticate);
            // The nonce is the text between nonce=" and the next quote.
            string nonce = wwwAuthenticate.Split(new[] { "nonce=\"" }, StringSplitOptions.None)[1].Split('"')[0];

            Func<string, string> answer = pin =>
            {
                // The device follows RFC 2617 with qop auth: HA1 hashes user, realm and PIN, HA2
                // hashes method and URI, and the response hashes HA1, nonce, count, client nonce,
                // qop and HA2.
                string ha1 = Md5("200:DCFProvisioning:" + pin), ha2 = Md5("GET:/dcf/config.xml");
                string response = Md5(ha1 + ":" + nonce + ":00000001:c1:auth:" + ha2);
                return "Digest username=\"200\", realm=\"DCFProvisioning\", nonce=\"" + nonce + "\", uri=\"/dcf/config.xml\", " +
                       "qop=auth, nc=00000001, cnonce=\"c1\", response=\"" + response + "\"";
            };
            var device = new DigestHeaderInternal("GET", answer("4711"));
            // The identity name comes from InternalNumber, set here from the parsed user name.
            device.InternalNumber = device.Username;
            Assert.Equal("200", device.GetIdentityName());
            Assert.True(device.IsValid("4711"));
            Assert.False(device.IsValid("4712"));
            // Checked as a POST, the server hashes a different HA2, so a response made for GET
            // fails.
            Assert.False(new DigestHeaderInternal("POST", answer("4711")).IsValid("4711"));

            // a nonce older than its lifetime is refused
            string old = DigestHeader.CreateNonce(DateTime.UtcNow - DigestHeader.NonceLifetime - TimeSpan.FromMinutes(1));
            Assert.False(DigestHeader.IsNonceValid(old, DateTime.UtcNow));
            Assert.True(DigestHeader.IsNonceValid(nonce, DateTime.UtcNow));
        }

        static string Md5(string text)
        {
            // Lowercase hex of the MD5 over UTF-8 bytes, the form digest responses take.
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        [Fact]
        public void PasswordPolicyNeedsEightCharactersOfThreeClasses()
        {
            // Seven characters fall short and eight suffice.
            Assert.False(PasswordPolicy.HasMinimumLength("Ab1!xyz"));
            Assert.True(PasswordPolicy.HasMinimumLength("Ab1!xyzw"));
            // The classes are lowercase, uppercase, digits and other characters: the first two
            // passwords have three each, lowercase with a digit has two, and all capitals has one.
            Assert.True(PasswordPolicy.IsValid("abcdefG1"));
            Assert.True(PasswordPolicy.IsValid("abcdefg!1"));
            Assert.False(PasswordPolicy.IsValid("abcdefgh1"));
            Assert.False(PasswordPolicy.IsValid("ABCDEFGH"));

            // A valid password returns without throwing; a short one throws Rejected, and the
            // two-class failure names the user in its message.
            PasswordPolicy.CheckPasswordPolicy("alice", "Secret12");
            var tooShort = Assert.Throws<SSecurityAccessException>(() => PasswordPolicy.CheckPasswordPolicy("alice", "Sec12"));
            Assert.Equal(SSecurityAccessException.AccessErr.Rejected, tooShort.ErrorCode);
            var twoClasses = Assert.Throws<SSecurityAccessException>(() => PasswordPolicy.CheckPasswordPolicy("alice", "secret1234"));
            Assert.Contains("alice", twoClasses.Message);
        }

        [Fact]
        public void PasswordAndTokenHashes()
        {
            // The hash round-trips for the same text and fails for a one-letter change, and an
            // empty hash never matches, not even the empty text.
            byte[] hash = SecurityHelper.GetHash("pa55word");
            Assert.True(SecurityHelper.CompareHash(hash, "pa55word"));
            Assert.False(SecurityHelper.CompareHash(hash, "pa55wore"));
            Assert.False(SecurityHelper.CompareHash(new byte[0], ""));
            // SHA-256("abc") (FIPS 180-2), the salt appended to the text
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", SecurityHelper.GetSha256Hash("ab", "c"));
        }
    }
}

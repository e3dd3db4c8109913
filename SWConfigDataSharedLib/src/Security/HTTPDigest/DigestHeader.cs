using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SWConfigDataSharedLib.Security.HTTPDigest
{
    /// <summary>Quality of protection of a digest exchange ("qop"). Auth and QopAuthentication are one value.</summary>
    public enum DigestQop
    {
        /// <summary>No qop: the response covers nonce and request only (RFC 2069).</summary>
        None = 0,
        /// <summary>qop "auth": the response also covers the client nonce and the nonce count.</summary>
        Auth = 1,
        QopAuthentication = Auth,
    }

    /// <summary>
    /// HTTP digest authentication (RFC 2617, MD5) on the server side: the challenge a 401 response
    /// carries, and the client's Authorization header, parsed and checked against a password.
    /// The nonces are the server's own: each holds the time it was issued and a keyed hash of it,
    /// so a response is accepted only with a nonce this process issued within
    /// <see cref="NonceLifetime"/>. The derived classes name whom the user name identifies.
    /// </summary>
    public abstract class DigestHeader
    {
        /// <summary>The response header that carries the challenge.</summary>
        public const string DigestAuthenticationHeaderName = "WWW-Authenticate";

        /// <summary>How an Authorization header of the digest scheme starts.</summary>
        public const string DigestAutorizationHeaderStart = "Digest ";

        /// <summary>How long a nonce this server issued is accepted.</summary>
        public static readonly TimeSpan NonceLifetime = TimeSpan.FromHours(1);

        private static readonly byte[] s_NonceKey = CreateNonceKey();

        /// <summary>A challenge for the realm: a fresh nonce and opaque value.</summary>
        protected DigestHeader(string realm, DigestQop qop)
        {
            Realm = realm;
            Qop = qop;
            Nonce = CreateNonce(DateTime.UtcNow);
            Opaque = Guid.NewGuid().ToString("N");
        }

        /// <summary>The client's answer: the Authorization header of a request with the given HTTP method.</summary>
        protected DigestHeader(string method, string authorizationHeader)
        {
            if (authorizationHeader == null) throw new ArgumentNullException(nameof(authorizationHeader));
            if (!authorizationHeader.StartsWith(DigestAutorizationHeaderStart, StringComparison.OrdinalIgnoreCase))
                throw new FormatException("Not a digest authorization header");
            Method = method;
            Dictionary<string, string> values = ParseParameters(authorizationHeader.Substring(DigestAutorizationHeaderStart.Length));
            Username = Get(values, "username");
            Realm = Get(values, "realm");
            Nonce = Get(values, "nonce");
            Uri = Get(values, "uri");
            Response = Get(values, "response");
            Opaque = Get(values, "opaque");
            Algorithm = Get(values, "algorithm");
            ClientNonce = Get(values, "cnonce");
            NonceCount = Get(values, "nc");
            string qop = Get(values, "qop");
            if (string.IsNullOrEmpty(qop))
                Qop = DigestQop.None;
            else if (string.Equals(qop, "auth", StringComparison.OrdinalIgnoreCase))
                Qop = DigestQop.Auth;
            else
                throw new FormatException("Unsupported digest qop '" + qop + "'");
        }

        public string Method { get; private set; }
        public string Realm { get; private set; }
        public string Username { get; private set; }
        public string Nonce { get; private set; }
        public string Uri { get; private set; }
        public DigestQop Qop { get; private set; }
        public string NonceCount { get; private set; }
        public string ClientNonce { get; private set; }
        public string Response { get; private set; }
        public string Opaque { get; private set; }
        public string Algorithm { get; private set; }

        /// <summary>The name the credentials are looked up and cached under.</summary>
        public abstract string GetIdentityName();

        /// <summary>The value of the WWW-Authenticate header that asks the client for credentials.</summary>
        public string GetUnauthorizedHeader()
        {
            var sb = new StringBuilder(DigestAutorizationHeaderStart);
            sb.AppendFormat("realm=\"{0}\"", Realm);
            if (Qop == DigestQop.Auth)
                sb.Append(", qop=\"auth\"");
            sb.AppendFormat(", nonce=\"{0}\", opaque=\"{1}\", algorithm=MD5", Nonce, Opaque);
            return sb.ToString();
        }

        /// <summary>
        /// True when the client's response was computed with this password, over a nonce this
        /// server issued and that has not expired.
        /// </summary>
        public bool IsValid(string password)
        {
            if (string.IsNullOrEmpty(Response) || string.IsNullOrEmpty(Username) || !IsNonceValid(Nonce, DateTime.UtcNow))
                return false;
            if (!string.IsNullOrEmpty(Algorithm) && !string.Equals(Algorithm, "MD5", StringComparison.OrdinalIgnoreCase))
                return false;
            if (Qop == DigestQop.Auth && (string.IsNullOrEmpty(ClientNonce) || string.IsNullOrEmpty(NonceCount)))
                return false;
            byte[] expected = Encoding.ASCII.GetBytes(ComputeResponse(password ?? string.Empty));
            byte[] given = Encoding.ASCII.GetBytes(Response.ToLowerInvariant());
            return FixedTimeEquals(expected, given);
        }

        /// <summary>The response (RFC 2617 3.2.2.1) a client with this password sends for this header.</summary>
        internal string ComputeResponse(string password)
        {
            string ha1 = Md5Hex(Username + ":" + Realm + ":" + password);
            string ha2 = Md5Hex(Method + ":" + Uri);
            return Qop == DigestQop.Auth
                ? Md5Hex(ha1 + ":" + Nonce + ":" + NonceCount + ":" + ClientNonce + ":auth:" + ha2)
                : Md5Hex(ha1 + ":" + Nonce + ":" + ha2);
        }

        internal static string CreateNonce(DateTime issuedUtc)
        {
            byte[] time = BitConverter.GetBytes(issuedUtc.Ticks);
            byte[] mac = Sign(time);
            byte[] nonce = new byte[time.Length + 16];
            Buffer.BlockCopy(time, 0, nonce, 0, time.Length);
            Buffer.BlockCopy(mac, 0, nonce, time.Length, 16);
            return Convert.ToBase64String(nonce);
        }

        internal static bool IsNonceValid(string nonce, DateTime nowUtc)
        {
            byte[] raw;
            try
            {
                raw = Convert.FromBase64String(nonce ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            if (raw.Length != 24) return false;
            byte[] time = new byte[8];
            byte[] mac = new byte[16];
            Buffer.BlockCopy(raw, 0, time, 0, 8);
            Buffer.BlockCopy(raw, 8, mac, 0, 16);
            byte[] expected = new byte[16];
            Buffer.BlockCopy(Sign(time), 0, expected, 0, 16);
            if (!FixedTimeEquals(expected, mac)) return false;
            long ticks = BitConverter.ToInt64(time, 0);
            if (ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks) return false;
            TimeSpan age = nowUtc - new DateTime(ticks, DateTimeKind.Utc);
            return age >= TimeSpan.Zero && age <= NonceLifetime;
        }

        private static byte[] Sign(byte[] data)
        {
            using (var hmac = new HMACSHA256(s_NonceKey))
            {
                return hmac.ComputeHash(data);
            }
        }

        private static byte[] CreateNonceKey()
        {
            byte[] key = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(key);
            }
            return key;
        }

        private static string Md5Hex(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sb = new StringBuilder(32);
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                return sb.ToString();
            }
        }

        private static bool FixedTimeEquals(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            int diff = 0;
            for (int i = 0; i < a.Length; i++)
                diff |= a[i] ^ b[i];
            return diff == 0;
        }

        private static string Get(Dictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>name=value pairs separated by commas; a value may be quoted, with \ escaping.</summary>
        private static Dictionary<string, string> ParseParameters(string text)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int i = 0;
            while (i < text.Length)
            {
                while (i < text.Length && (text[i] == ',' || char.IsWhiteSpace(text[i]))) i++;
                int nameStart = i;
                while (i < text.Length && text[i] != '=' && text[i] != ',') i++;
                string name = text.Substring(nameStart, i - nameStart).Trim();
                if (i >= text.Length || text[i] != '=')
                {
                    if (name.Length > 0) values[name] = string.Empty;
                    continue;
                }
                i++;
                while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
                var value = new StringBuilder();
                if (i < text.Length && text[i] == '"')
                {
                    i++;
                    while (i < text.Length && text[i] != '"')
                    {
                        if (text[i] == '\\' && i + 1 < text.Length) i++;
                        value.Append(text[i]);
                        i++;
                    }
                    i++;
                }
                else
                {
                    while (i < text.Length && text[i] != ',') value.Append(text[i++]);
                }
                if (name.Length > 0) values[name] = value.ToString().Trim();
            }
            return values;
        }
    }
}

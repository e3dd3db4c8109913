namespace SWConfigDataSharedLib.Security.HTTPDigest
{
    /// <summary>
    /// Digest credentials of a device user that logs in with an internal number (the digest user
    /// name) and the user's PIN as password.
    /// </summary>
    public class DigestHeaderInternal : DigestHeader
    {
        public DigestHeaderInternal(string realm, DigestQop qop)
            : base(realm, qop)
        {
        }

        public DigestHeaderInternal(string method, string authorizationHeader)
            : base(method, authorizationHeader)
        {
        }

        /// <summary>The internal number the user logs in with.</summary>
        public string InternalNumber { get; set; }

        public override string GetIdentityName()
        {
            return InternalNumber;
        }
    }
}

namespace SWConfigDataSharedLib.Security.HTTPDigest
{
    /// <summary>
    /// Digest credentials of a device that identifies itself by its MAC address (the user name, or
    /// the one the caller takes from the device's User-Agent); the password is the device's PIN.
    /// </summary>
    public class DigestHeaderMacAddress : DigestHeader
    {
        public DigestHeaderMacAddress(string realm, DigestQop qop)
            : base(realm, qop)
        {
        }

        public DigestHeaderMacAddress(string method, string authorizationHeader)
            : base(method, authorizationHeader)
        {
        }

        /// <summary>The device's MAC address (normalized by the caller).</summary>
        public string MacAddress { get; set; }

        public override string GetIdentityName()
        {
            return MacAddress;
        }
    }
}

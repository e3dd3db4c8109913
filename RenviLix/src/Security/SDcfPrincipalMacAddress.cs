using System.Security.Principal;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Entities;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security.HTTPDigest;

namespace RenviLix.Security
{
    /// <summary>
    /// A desk phone known by its MAC address: the device registered to a user, with the device's
    /// PIN as the digest password. Where device authentication is switched off it is taken by MAC
    /// address alone.
    /// </summary>
    public class SDcfPrincipalMacAddress : SDcfPrincipal
    {
        /// <summary>
        /// Without authentication: the MAC address (normalized) is the principal's name.
        /// </summary>
        public SDcfPrincipalMacAddress(string normalizedMacAddress)
            : base(new GenericIdentity(normalizedMacAddress, "DcfMacAddress"))
        {
            MacAddress = normalizedMacAddress;
            Refresh();
        }

        public SDcfPrincipalMacAddress(DigestHeaderMacAddress digestHeader)
            : base(new GenericIdentity(digestHeader.GetIdentityName(), "DcfDigest"))
        {
            MacAddress = digestHeader.MacAddress;
            Refresh(digestHeader);
        }

        public string MacAddress { get; private set; }

        /// <summary>
        /// Reads the device again: its user may have changed (device moved).
        /// </summary>
        public override void Refresh()
        {
            lock (lockThis)
            {
                LoadDevice();
            }
        }

        public void Refresh(DigestHeaderMacAddress digestHeader)
        {
            lock (lockThis)
            {
                MacAddress = digestHeader.MacAddress;
                LoadDevice();
                Validate(digestHeader);
            }
        }

        /// <summary>
        /// The request's digest must have been made with the device's PIN.
        /// </summary>
        public void Validate(DigestHeaderMacAddress digestHeader)
        {
            if (string.IsNullOrEmpty(m_Pin) || !digestHeader.IsValid(m_Pin))
            {
                ClassTrace.TraceWarning("Validate", "Digest of device {0} does not match", MacAddress);
                throw new SSecurityException("Digest authentication failed for device " + MacAddress);
            }
        }

        private void LoadDevice()
        {
            UserDcfDevice device = string.IsNullOrEmpty(MacAddress) ? null : new DcfDataAdapter().GetUserPhoneDevice(MacAddress);
            if (device == null)
            {
                ClassTrace.TraceWarning("LoadDevice", "Unknown device {0}", MacAddress);
                throw new SSecurityException("Unknown device " + MacAddress);
            }
            SetUser(device.UserID, device.Pin);
        }
    }
}

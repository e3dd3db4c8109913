/*
 * Declares the numbered server kinds and, in a separate namespace, a void callback signature
 * taking a ProviderProfileManager sender and a ProfileChangedEventArgs argument.
 */
namespace LanvaNex
{
    namespace Datamanager
    {
        /// <summary>
        /// Values run from 0 to 27 without gaps; lacking Flags, each value names one kind rather
        /// than a combinable bit.
        /// </summary>
        public enum ServerType
        {
            Enterprise = 0,
            Hosted = 1,
            Cloud = 2,
            CloudLicensed = 3,
            Standalone = 4,
            HostedPowerCloud = 5,
            PowerCloud = 6,
            OnPremise = 7,
            VelvodexOn = 8,
            eVelvodexITScale = 9,
            PoC = 10,
            SINGLE_TENANT = 11,
            SELF_HOSTED = 12,
            Reseller = 13,
            ResellerWithCustomerNumber = 14,
            OTMCloud20 = 15,
            OTMCloud21 = 16,
            Base = 17,
            System = 18,
            Standby = 19,
            WhiteLabel = 20,
            CloudActivation = 21,
            CloudPublic = 22,
            CloudBridge = 23,
            Client = 24,
            Publisher = 25,
            Classic = 26,
            Essential = 27
        };
    }

    namespace File
    {
    /// <summary>
    /// Because it returns void, handlers cannot pass a result back to the caller that raises it.
    /// </summary>
    public delegate void OnProfileChanged(ProviderProfileManager sender, ProfileChangedEventArgs args);
    }
}

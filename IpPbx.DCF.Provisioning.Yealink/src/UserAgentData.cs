/*
 * Holds a phone's vendor, type, version and MAC address. The constructor sets all four, and the
 * private setters keep them from being changed from outside the class.
 */
namespace IpPbx.DCF.Provisioning.Yealink
{
    public class UserAgentData
    {
        public UserAgentData(string vendor, string phoneType, string version, string macAddress)
        {
            this.Vendor = vendor;
            this.PhoneType = phoneType;
            this.Version = version;
            this.MacAddress = macAddress;
        }

        public string Vendor { get; private set; }

        public string PhoneType { get; private set; }

        public string Version { get; private set; }

        public string MacAddress { get; private set; }
    }
}

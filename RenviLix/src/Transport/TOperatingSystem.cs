/*
 * Records the host operating system when constructed. The platform id, platform name and service
 * pack come from Environment.OSVersion, and the version string comes from a WMI query. The
 * platform enum is stored as its integer value so it serializes as a plain number.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Management;

namespace RenviLix.Transport
{
    [DataContract]
    public class TOperatingSystem
    {
        [DataMember]
        public int m_PlatformID;
        [DataMember]
        public string m_PlatformString;
        [DataMember]
        public string m_ServicePack;
        [DataMember]
        public string m_VersionString;

        public TOperatingSystem()
        {
            OperatingSystem os = Environment.OSVersion;
            this.m_PlatformID = (int)os.Platform;
            this.m_PlatformString = os.Platform.ToString();
            this.m_ServicePack = os.ServicePack;
            this.m_VersionString = this.GetBeautifiedOSName();
        }

        /// <summary>
        /// Returns the Caption of the first Win32_OperatingSystem instance in the form "Caption
        /// (Version ServicePack)". Any failure, such as an unavailable WMI service, denied access
        /// or a null Caption, falls through to Environment.OSVersion.VersionString, and so does an
        /// empty result.
        /// </summary>
        private string GetBeautifiedOSName()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
                foreach (ManagementObject os in searcher.Get())
                {
                    StringBuilder winDesc = new StringBuilder(os["Caption"].ToString());
                    winDesc.Append(string.Format(" ({0} {1})",
                      Environment.OSVersion.Version.ToString(), Environment.OSVersion.ServicePack));
                    return winDesc.ToString();
                }
            }
            catch
            {
                //do nothing
            }
            return Environment.OSVersion.VersionString;
        }
    }
}

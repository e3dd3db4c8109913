using System;
using Microsoft.Win32;

namespace SWConfigDataSharedLib.Config
{
    public partial class Config
    {
        /// <summary>Option value that names the PBX server machine (as the configuration tasks write it for the services).</summary>
        public const string IpPbxServerValueName = "IpPbxServer";

        /// <summary>
        /// The machine of the PBX server the store connects to: the "IpPbxServer" value of the
        /// store's options key; null (this machine) when it is not set, empty or ".".
        /// </summary>
        public static string IpPbxServerAddress
        {
            get
            {
                using (RegistryKey cKey = Registry.LocalMachine.OpenSubKey(ConfigDataStoreRegistryPath, false))
                {
                    string sServer = cKey == null ? null : (cKey.GetValue(IpPbxServerValueName) as string);
                    if (string.IsNullOrWhiteSpace(sServer) || sServer.Trim() == ".")
                        return null;
                    return sServer.Trim();
                }
            }
        }

        /// <summary>Today's date in UTC.</summary>
        public static DateTime UTCToday
        {
            get { return DateTime.UtcNow.Date; }
        }
    }
}

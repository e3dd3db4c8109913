using Microsoft.Win32;
using SWConfigDataSharedLib.Globalization;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// Configuration of the configuration store as kept in the registry of this machine.
    /// </summary>
    public partial class Config
    {
        /// <summary>The store's options key below HKEY_LOCAL_MACHINE.</summary>
        public static string ConfigDataStoreRegistryPath
        {
            get
            {
                return @"Software\" + SResourceManager.Localize(SStringResources.RegistryIpPbx) + @"\ConfigDataStore\CurrentVersion\Options";
            }
        }

        public const string DBInstanceValueName = "DBInstance";
        public const string DBNameValueName = "DBName";

        /// <summary>
        /// Reads the SQL Server instance and the database name of the product database. Both are
        /// "" when the store is not configured on this machine.
        /// </summary>
        public static void GetCurrentDatabaseConfiguration(out string a_sDBInstance, out string a_sDBName)
        {
            a_sDBInstance = "";
            a_sDBName = "";
            using (RegistryKey cKey = Registry.LocalMachine.OpenSubKey(ConfigDataStoreRegistryPath, false))
            {
                if (cKey == null) return;
                a_sDBInstance = (cKey.GetValue(DBInstanceValueName) as string) ?? "";
                a_sDBName = (cKey.GetValue(DBNameValueName) as string) ?? "";
            }
        }
    }
}

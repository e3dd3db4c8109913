using System;
using System.IO;
using System.Net;
using SWConfigDataSharedLib.Config;

namespace LanvaNex.Config
{
    /// <summary>
    /// Process-wide settings of the data managers: the connection strings of the configuration
    /// and reporting databases, the application folder with the provider and number profile
    /// files, and the addresses the store listens on. The hosting service sets them at start;
    /// the configuration database falls back to the one registered on this machine.
    /// </summary>
    public static class DBConfig
    {
        private static string s_DBConnectionString;
        private static string s_ReportDBConnectionString;
        private static IPAddress s_IPAddress;
        private static ushort s_TCPPort;
        private static int s_HTTPPort;
        private static int s_ReportingTCPPort;

        /// <summary>Registry key (below HKLM) of the PBX server application.</summary>
        public const string IpPbxSrvAppRegKey = @"SOFTWARE\IpPbx\IpPbxSrv";

        public const string SystemProviderProfileFilename = "ProviderProfiles.xml";
        public const string CustomProviderProfileFilename = "CustomProviderProfiles.xml";
        public const string SystemNumberProfileFilename = "NumberProfiles.xml";
        public const string CustomNumberProfileFilename = "CustomNumberProfiles.xml";

        private static string s_ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Folder of the profile files; the program's folder unless set.</summary>
        public static string ApplicationPath
        {
            get { return s_ApplicationPath; }
            set { s_ApplicationPath = value; }
        }

        /// <summary>
        /// LDAP path of the directory the number look-up searches (appSettings "DirectoryPath");
        /// null: the directory the look-up names itself.
        /// </summary>
        public static string DirectoryPath { get; set; } = System.Configuration.ConfigurationManager.AppSettings["DirectoryPath"];

        /// <summary>Name of the fax server machine; empty when none is configured.</summary>
        public static string FaxSrvName { get; set; } = "";

        /// <summary>
        /// Connection string of the configuration database: the one set by the host, else the one
        /// registered on this machine.
        /// </summary>
        public static string getDBConnectionString()
        {
            if (string.IsNullOrEmpty(s_DBConnectionString))
                s_DBConnectionString = SWConfigDataSharedLib.Config.Config.readDBConnectionString("LanvaNex");
            return s_DBConnectionString;
        }

        public static void setDBConnectionString(string connectionString)
        {
            s_DBConnectionString = connectionString;
        }

        /// <summary>Connection string of the reporting database ("" when none is set).</summary>
        public static string getReportDBConnectionString()
        {
            return s_ReportDBConnectionString ?? "";
        }

        public static void setReportDBConnectionString(string connectionString)
        {
            s_ReportDBConnectionString = connectionString;
        }

        /// <summary>Key of the encrypted connection strings the setup facade exchanges.</summary>
        public const string CryptedConnectionKey = "ConfigDataStore DBConfig";

        /// <summary>The configuration database's connection, encrypted (SDBConnection.ToCryptedString).</summary>
        public static string getCryptedDBConnectionString()
        {
            return new SDBConnection(getDBConnectionString()).ToCryptedString(CryptedConnectionKey);
        }

        public static void setCryptedDBConnectionString(string cryptedConnectionString)
        {
            setDBConnectionString(SDBConnection.FromCryptedString(CryptedConnectionKey, cryptedConnectionString).ConnectionString(false));
        }

        /// <summary>The reporting database's connection, encrypted; "" when none is set.</summary>
        public static string getCryptedReportDBConnectionString()
        {
            string connectionString = getReportDBConnectionString();
            return connectionString.Length == 0 ? "" : new SDBConnection(connectionString).ToCryptedString(CryptedConnectionKey);
        }

        public static void setCryptedReportDBConnectionString(string cryptedConnectionString)
        {
            setReportDBConnectionString(SDBConnection.FromCryptedString(CryptedConnectionKey, cryptedConnectionString).ConnectionString(false));
        }

        /// <summary>The configuration database's connection for traces (password hidden).</summary>
        public static string getCSSDBConnectionInfo()
        {
            return SDBConnection.ForTracing(getDBConnectionString());
        }

        private static LanvaNex.File.ProviderProfileManager s_ProviderProfileManager;

        /// <summary>The provider and number profile files of the application folder (one per process).</summary>
        public static LanvaNex.File.ProviderProfileManager ProviderProfileManager
        {
            get
            {
                lock (typeof(DBConfig))
                {
                    if (s_ProviderProfileManager == null)
                        s_ProviderProfileManager = new LanvaNex.File.ProviderProfileManager();
                    return s_ProviderProfileManager;
                }
            }
        }

        public static IPAddress getIPAddress() { return s_IPAddress; }
        public static void setIPAddress(IPAddress address) { s_IPAddress = address; }
        public static ushort getTCPPort() { return s_TCPPort; }
        public static void setTCPPort(ushort port) { s_TCPPort = port; }
        public static int getHTTPPort() { return s_HTTPPort; }
        public static void setHTTPPort(int port) { s_HTTPPort = port; }
        public static int getReportingTCPPort() { return s_ReportingTCPPort; }
        public static void setReportingTCPPort(int port) { s_ReportingTCPPort = port; }
    }
}

/*
 * Loads and stores the contact store's HTTP server and LDAP settings in the Windows registry,
 * under a subkey whose path is built from the company name passed to the constructor. ReadSettings
 * first reads the trace level from HKLM, then reads HKCU values and records which ones the user
 * supplied, lets HKLM fill only the gaps, and finally applies defaults and host rules; it throws
 * if no accessible content folder results. SaveSettings writes the UI flags and LDAP values to
 * HKCU, and rewrites host and port only when they changed and the remote connector permits it. The
 * private Get* helpers return false for missing or unparsable values, so callers keep whatever
 * value they already had.
 */
using System;
using System.DirectoryServices;
using System.IO;
using IpPbx.Client.PlugIns.ContactStore.LDAP;
using IpPbx.Client.PlugIns.Tools;
using Microsoft.Win32;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
	/// <summary>
	/// Contact store settings.
	/// </summary>
	[Serializable]
	public class ContactStoreSettings
	{
		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigHost = "Host";

		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigLogon1 = "L1";

		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigLogon2 = "L2";

		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigBaseDN = "BaseDN";

		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigAuthenticationType = "AuthenticationType";
        
		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigUseEnhancedSearch = "EnhancedSearchEnabled";

		/// <summary>
		/// Configuration value name.
		/// </summary>
		public const string LDAPConfigPort = "Port";

		/// <summary>
		/// Configuration sub key name.
		/// </summary>
		public const string LDAPConfig = "LDAP";

		/// <summary>
		/// Configuration value name.
		/// </summary>
        public const string HTTPServerPortConfig = "HttpPort";

        

        /// <summary>
        /// A host stored as this marker means "use the default server": ReadSettings swaps it for
        /// the default server name, and SaveSettings counts it as the default when deciding whether
        /// the host changed.
        /// </summary>
        private const string SetupHostDefaultPlaceholder = "~";
        private const string DefaultBaseDN = @"dc=meta";
        private const string ConfigDebugModeEnabled = "DebugModeEnabled";
        private const string ConfigWebSrvLocalFilesFolder = "WebSrvLocalFilesFolder";
        private const string ConfigLDAPUIEnabled = "LDAPEnabled";
        private const string ConfigLDAPUIEnabledWhenCloud = "OverrideRemoteConnectorLDAP";
        private const string ConfigLoginUIEnabled = "LoginEnabled";
        private const string ConfigPageSize = "PageSize";
        private const string ConfigSizeLimit = "SizeLimit";
        private const string ConfigResourceXMLPath = "ResourceXmlPath";
        private const string ConnectionTestTimeoutKeyName = "ConnectionTestTimeout";
        /// <summary>
        /// {0} receives the company name; the doubled braces are string.Format escapes, so the
        /// finished path ends in the GUID wrapped in single braces, which is the form
        /// ReadSkinVersion strips off again.
        /// </summary>
        private const string RegKeyPathConfig = @"SOFTWARE\{0}\Client Line Manager\CurrentVersion\Options\PlugIns\{{FC76152D-C278-43F6-ADB9-D28CD530907B}}";
        private const string TraceLevelConfig = "TraceLevel";
		
        /// <summary>
        /// Serves both as the out value GetTraceLevel starts with and as the default handed to
        /// RegistryKey.GetValue when no TraceLevel value exists.
        /// </summary>
        private const int DefaultTraceLevel = (int)System.Diagnostics.TraceLevel.Off;

		/// <summary>
		/// Applied when no port is stored or the stored port is zero, and compared against in
		/// SaveSettings to tell whether the user kept the default port.
		/// </summary>
		private const int LDAPDefaultPort = 712;
		/// <summary>
		/// Replaces any negative SizeLimit left after both registry hives have been read.
		/// </summary>
		private const int DefaultSizeLimitValue = 50;
		
        /// <summary>
        /// CryptString and DecryptString must get the same entropy bytes, or credentials saved by
        /// SaveSettings can no longer be read back by ReadConnectionInfo.
        /// </summary>
        private static readonly byte[] CRDecEntropy = new byte[] { 0, 0, 0, 0, 0 };

		/// <summary>
		/// Initializes a new instance of the <see cref="ContactStoreSettings"/> class.
		/// </summary>
		public ContactStoreSettings(string resOEMCompanyName)
		{			
			// Every read, write and delete in this class works under this path, so the same
			// company name must be used to save and to read.
			RegistryRootKey = string.Format(RegKeyPathConfig, resOEMCompanyName);
			// Negative acts as "not configured": ReadSettings replaces any negative value with
			// DefaultSizeLimitValue after both hives are read.
			SizeLimit = -1;
			// Stays zero unless a PageSize value is found in HKCU or HKLM.
			PageSize = 0;
			// Kept true unless an EnhancedSearchEnabled value under the LDAP subkey says
			// otherwise.
			UseEnhancedSearch = true;
		}

		/// <summary>
		/// Gets or sets the LDAP connection info.
		/// </summary>
		/// <value>The connection info.</value>
        public LDAPConnectionInfo ConnectionInfo { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [use enhanced search].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [use enhanced search]; otherwise, <c>false</c>.
		/// </value>
		public bool UseEnhancedSearch { get; set; }
				
		/// <summary>
		/// Gets or sets the debug flag.
		/// </summary>
		/// <value>The debug flag.</value>
        public bool DebugFlag { get; set; }

		/// <summary>
		/// Gets or sets the HTTP web server content folder.
		/// </summary>
		/// <value>The HTTP server content folder.</value>
		public string ContentFolder { get; set; }
        
		/// <summary>
		/// Gets or sets the HTTP web server port.
		/// </summary>
		/// <value>The HTTP server port.</value>
        public ushort HttpPort { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether UI LDAP options are visible.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if UI LDAP settings are visible; otherwise, <c>false</c>.
		/// </value>
        public bool UILDAPEnabled { get; set; }

        /// <summary>
		/// Gets or sets a value indicating whether UI LDAP options may be used while the remote connector is active.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if UI LDAP settings may be used while the remote connector is active; otherwise, <c>false</c>.
		/// </value>
        public bool UILDAPEnabledWhenCloudActive { get; set; }
               
		/// <summary>
		/// Gets or sets a value indicating whether UI login options are visible.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if UI login settings are visible; otherwise, <c>false</c>.
		/// </value>
        public bool UILoginEnabled { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the remote connector is active.
        /// </summary>
        public bool ConfigIsCloudConnectorActive { get; set; }

		/// <summary>
		/// Gets or sets the page size.
		/// </summary>
		/// <value>The page size.</value>
        public int PageSize { get; set; }

		/// <summary>
		/// Gets or sets the limit of results from a query.
		/// </summary>
		/// <value>The size limit.</value>
        public int SizeLimit { get; set; }

        /// <summary>
        /// Gets or sets the resource XML path.
        /// </summary>
        /// <value>The resource XML path.</value>
        public string ResourceXmlPath { get; set; }
        
		/// <summary>
		/// This is a registry subkey path where configuration settings are/will be stored.
		/// </summary>
		/// <value>The registry root key.</value>
		public string RegistryRootKey { get; private set; }

		/// <summary>
		/// Gets the get setup host default placeholder.
		/// </summary>
		/// <value>The get setup host default placeholder.</value>
		public string GetSetupHostDefaultPlaceholder
		{
			// Exposes the private host marker so callers can store or compare it without
			// hard-coding it.
			get { return SetupHostDefaultPlaceholder; }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="defaultServer">The default server.</param>
        /// <param name="isCloudConnectorActive">Specifies if the remote connector is actually configured.</param>
        public static void SaveSettings(ContactStoreSettings settings, string defaultServer, bool isCloudConnectorActive)
        {
            // Both keys start as null so the finally block disposes only the keys that were
            // actually opened or created.
            RegistryKey ipPbxCfgKey = null;
            RegistryKey ldapSettigsKey = null;
            try
            {
                Tracer.TraceInformation("SaveSettings (DefaultServer: {0} / IsCloudConnectorActive: {1})", defaultServer, isCloudConnectorActive);
                
                // Opened writable because values are set below; created when the user has never
                // saved settings.
                ipPbxCfgKey = Registry.CurrentUser.OpenSubKey(settings.RegistryRootKey, true);
                if (ipPbxCfgKey == null)
                {
                    Tracer.TraceInformation("Creating HKCU registry sub key for ContactStore general settings");
                    ipPbxCfgKey = Registry.CurrentUser.CreateSubKey(settings.RegistryRootKey);
                }

                // Booleans are written as the strings "True"/"False", which GetBoolVal reads back
                // through bool.TryParse.
                ipPbxCfgKey.SetValue(ConfigLDAPUIEnabled, settings.UILDAPEnabled.ToString());
                ipPbxCfgKey.SetValue(ConfigLDAPUIEnabledWhenCloud, settings.UILDAPEnabledWhenCloudActive.ToString());
                ipPbxCfgKey.SetValue(ConfigLoginUIEnabled, settings.UILoginEnabled.ToString());

                // Host, port, credentials and base DN all live in the LDAP subkey, which is
                // created on first save.
                ldapSettigsKey = ipPbxCfgKey.OpenSubKey(LDAPConfig, true);
                if (ldapSettigsKey == null)
                {
                    Tracer.TraceInformation("Creating HKCU registry sub key for ContactStore LDAP settings");
                    ldapSettigsKey = ipPbxCfgKey.CreateSubKey(LDAPConfig);
                }

                LDAPConnectionInfo connInfo = settings.ConnectionInfo;

                // True when the user left the host at the default server, as opposed to typing a
                // different one.
                bool userEnteredIP = connInfo.Host.Equals(defaultServer);
                bool userEnteredPort = connInfo.Port.Equals((ushort)LDAPDefaultPort);

                // Registry settings vs connection info from user input
                string currentRegHost = string.Empty;
                // ldapSettigsKey is never null here, so a missing Host value just leaves
                // currentRegHost empty and the comparisons below count it as a change.
                GetStringVal(ldapSettigsKey, LDAPConfigHost, out currentRegHost);
                bool registryEqualsDefaultHostname = currentRegHost.Equals(SetupHostDefaultPlaceholder) || currentRegHost.Equals(defaultServer);

                int currentRegPort;
                // A missing or unparsable Port leaves int.MinValue, which never equals the default
                // port or any ushort, so it counts as a change.
                GetIntVal(ldapSettigsKey, LDAPConfigPort, out currentRegPort);
                bool registryEqualsDefaultPort = currentRegPort.Equals(LDAPDefaultPort);

                // Values entered in ContactStoreSetup
                bool registryAndConnInfoAreEqual =
                               (userEnteredIP && userEnteredPort && registryEqualsDefaultHostname && registryEqualsDefaultPort) 
                            || (connInfo.Host.Equals(currentRegHost) && connInfo.Port.Equals((ushort)currentRegPort));


                // Copied from the caller's settings object, so the override comes from the UI
                // state being saved, not from the registry.
                bool ldapConfigureableWhenCloudActive = settings.UILDAPEnabledWhenCloudActive;
             
                Tracer.TraceInformation("IsCloudConnectorActive:      {0}", isCloudConnectorActive);
                Tracer.TraceInformation("LdapConfigureableWhenCloud:  {0}", ldapConfigureableWhenCloudActive);
                Tracer.TraceInformation("registryAndConnInfoAreEqual: {0}", registryAndConnInfoAreEqual);

                // Host and port may be written when the remote connector is off, or when it is on
                // and the user override allows LDAP to be configured anyway.
                bool allowedToContinue = !isCloudConnectorActive || ldapConfigureableWhenCloudActive;
                bool serverChanged = !registryAndConnInfoAreEqual;

                // Example: defaultServer "srv", input "srv"/712, registry "~"/712: the first
                // clause holds, nothing is rewritten and the marker stays. With registry "old"/712
                // neither clause holds, so "srv"/712 is written if allowed.
                if (allowedToContinue && serverChanged)
                {
                    Tracer.TraceInformation("Updating LDAP host and port. New values: {0} / {1}", connInfo.Host, connInfo.Port);

                    ldapSettigsKey.SetValue(LDAPConfigHost, connInfo.Host, RegistryValueKind.String);
                    // Port is stored as a DWORD here; ReadConnectionInfo parses it from its text
                    // form, so a string value would also be accepted on read.
                    ldapSettigsKey.SetValue(LDAPConfigPort, connInfo.Port, RegistryValueKind.DWord);
                }
                else if (!allowedToContinue)
                {
                    // Credentials and base DN below are still written in this case; only host and
                    // port are held back.
                    Tracer.TraceWarning("LDAP host and port were not updated because the remote connector is active.");
                }

                // Write always
                ldapSettigsKey.SetValue(LDAPConfigLogon1, ToolBox.CryptString(connInfo.Username, CRDecEntropy), RegistryValueKind.String);
                // Username and password are passed through CryptString with the shared entropy;
                // ReadConnectionInfo reverses this with DecryptString.
                ldapSettigsKey.SetValue(LDAPConfigLogon2, ToolBox.CryptString(connInfo.Password, CRDecEntropy), RegistryValueKind.String);
                ldapSettigsKey.SetValue(LDAPConfigBaseDN, connInfo.BaseDN, RegistryValueKind.String);
            }
            finally
            {
                // The LDAP subkey is disposed before its parent key, the reverse of the order they
                // were opened.
                if (ldapSettigsKey != null)
                {
                    ldapSettigsKey.Dispose();
                }

                if (ipPbxCfgKey != null)
                {
                    ipPbxCfgKey.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the user LDAP settings.
        /// </summary>
        public static void DeleteUserSettings(string resOEMCompanyName)
        {
            Tracer.TraceInformation("Deleting user LDAP settings (HKCU)");

            // Built only to derive RegistryRootKey from the company name; none of its other values
            // are used.
            ContactStoreSettings tempSettings = new ContactStoreSettings(resOEMCompanyName);

            try
            {
                // Opened writable, because DeleteValue needs write access.
                using (RegistryKey ipPbxCfgKey = Registry.CurrentUser.OpenSubKey(tempSettings.RegistryRootKey, true))
                {
                    if (ipPbxCfgKey == null)
                    {
                        Tracer.TraceWarning("Plugin RegistryRootKey does not exist: '{0}'", tempSettings.RegistryRootKey);
                        return;
                    }

                    Tracer.TraceInformation("Trying to delete the LoginEnabled value...");
                    // The single-argument DeleteValue throws when the value is absent, so the
                    // first missing value ends the sequence in the catch below and every value
                    // after it is left in place.
                    ipPbxCfgKey.DeleteValue(ConfigLoginUIEnabled);

                    Tracer.TraceInformation("Trying to delete the LDAPEnabled value...");
                    ipPbxCfgKey.DeleteValue(ConfigLDAPUIEnabled);

                    Tracer.TraceInformation("Trying to delete the OverrideRemoteConnectorLDAP value...");
                    ipPbxCfgKey.DeleteValue(ConfigLDAPUIEnabledWhenCloud);

                    // A missing LDAP subkey ends the method after the three UI values have already
                    // been removed.
                    using (RegistryKey ldapSettigsKey = ipPbxCfgKey.OpenSubKey(LDAPConfig, true))
                    {
                        if (ldapSettigsKey == null)
                        {
                            Tracer.TraceWarning("LDAP key does not exist");
                            return;
                        }

                        Tracer.TraceInformation("Trying to delete the BaseDN value...");
                        ldapSettigsKey.DeleteValue(LDAPConfigBaseDN);

                        Tracer.TraceInformation("Trying to delete the Host value...");
                        ldapSettigsKey.DeleteValue(LDAPConfigHost);

                        Tracer.TraceInformation("Trying to delete the L1 value...");
                        ldapSettigsKey.DeleteValue(LDAPConfigLogon1);

                        Tracer.TraceInformation("Trying to delete the L2 value...");
                        ldapSettigsKey.DeleteValue(LDAPConfigLogon2);

                        Tracer.TraceInformation("Trying to delete the Port value...");
                        ldapSettigsKey.DeleteValue(LDAPConfigPort);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing value or denied access, is only traced; callers
                // never see an exception.
                Tracer.TraceInformation("LDAP subkey removal failed with error: {0}", ex.Message);
            }
        }
        
        /// <summary>
		/// Reads the settings. First the user settings are read from HKCU, then machine wide settings in HKLM.
		/// </summary>
		/// <param name="isCloudConnectorActive">Specifies if the remote connector is actually configured.</param>
        public static ContactStoreSettings ReadSettings(string defaultLDAPServer, string resOEMCompanyName, bool isCloudConnectorActive)
		{
			// Starts with the constructor defaults: SizeLimit -1, PageSize 0, enhanced search on.
			ContactStoreSettings config = new ContactStoreSettings(resOEMCompanyName);
			LDAPConnectionInfo ldapConnectionInfo = null;

			// Settings read from HKCU override HKLM
			string value = null;
			ushort httpPort;

			// Each flag records that HKCU supplied the value, so the HKLM pass must not overwrite
			// it and the final defaults know whether a user value exists.
			bool userHasContentFolder = false;
			bool userHasConnectionInfo = false;
			bool userHasDebugFlag = false;
			bool userHasServerPort = false;
			bool userHasUILDAPEnabled = false;
			bool userHasUILoginEnabled = false;
			bool userHasPageSize = false;
			bool userHasSizeLimit = false;
			bool userHasUseEnhancedSearchFlag = false;
            bool userHasLDAPEnabledWhenCloud = false;

			// Fallback HTTP port, kept when neither hive holds a parsable HttpPort.
			config.HttpPort = 8996;

			// Trace level is set from HKLM before anything else, so the traces emitted during the
			// rest of the read honour it.
			using (RegistryKey ipPbxKey = Registry.LocalMachine.OpenSubKey(config.RegistryRootKey, false))
			{
			    int traceLevel;
			    // When the TraceLevel value is absent, GetValue returns the Off default, so this
			    // still succeeds and tracing is switched off.
			    if (GetTraceLevel(ipPbxKey, out traceLevel))
			    {
			        Tracer.CurrentTraceLevel = traceLevel;
			    }
			}

			using (RegistryKey ipPbxCfgKey = Registry.CurrentUser.OpenSubKey(config.RegistryRootKey, false))
			{
				if (ipPbxCfgKey != null)
				{
					bool userValue;
					using (RegistryKey ldapSettigsKey = ipPbxCfgKey.OpenSubKey(LDAPConfig, false))
					{
						// Returns null when the LDAP subkey is missing or holds neither Host nor
						// Port, which lets HKLM supply the connection info instead.
						ldapConnectionInfo = ReadConnectionInfo(ldapSettigsKey);
						if (ldapConnectionInfo != null)
						{
							userHasConnectionInfo = true;
						}

                        if (GetUseEnhancedSearchFlag(ldapSettigsKey, out userValue))
						{
							config.UseEnhancedSearch = userValue;
							userHasUseEnhancedSearchFlag = true;
						}
					}

					if (GetConfigDebugFlag(ipPbxCfgKey, out userValue))
					{
						config.DebugFlag = userValue;
						userHasDebugFlag = true;
					}

					if (GetHttpServerPort(ipPbxCfgKey, out httpPort))
					{
						config.HttpPort = httpPort;
						userHasServerPort = true;
					}

					// A user folder counts only if it currently exists; otherwise the HKLM folder
					// is tried.
					if (GetWebServiceLocalFileFolder(ipPbxCfgKey, out value) && Directory.Exists(value))
					{
						config.ContentFolder = value;
						userHasContentFolder = true;
					}

					// The three UI flags are read only from HKCU; the HKLM pass does not look at
					// them.
					if (GetBoolVal(ipPbxCfgKey, ConfigLDAPUIEnabled, out userValue))
					{
						config.UILDAPEnabled = userValue;
						userHasUILDAPEnabled = true;
					}

					if (GetBoolVal(ipPbxCfgKey, ConfigLDAPUIEnabledWhenCloud, out userValue))
					{
						config.UILDAPEnabledWhenCloudActive = userValue;
						userHasLDAPEnabledWhenCloud = true;
					}

					if (GetBoolVal(ipPbxCfgKey, ConfigLoginUIEnabled, out userValue))
					{
						config.UILoginEnabled = userValue;
						userHasUILoginEnabled = true;
					}

					int intValue;
					// GetIntVal leaves int.MinValue in intValue on failure, but the property is
					// assigned only when it returns true.
					if (GetIntVal(ipPbxCfgKey, ConfigPageSize, out intValue))
					{
						config.PageSize = intValue;
						userHasPageSize = true;
					}

					if (GetIntVal(ipPbxCfgKey, ConfigSizeLimit, out intValue))
					{
						config.SizeLimit = intValue;
						userHasSizeLimit = true;
					}
				}
			}

			Tracer.TraceInformation("UserHasConnectionInfo: {0}", userHasConnectionInfo);
			Tracer.TraceInformation("UserHasDebugFlag:      {0}", userHasDebugFlag);
			Tracer.TraceInformation("UserHasServerPort:     {0}", userHasServerPort);
            Tracer.TraceInformation("UserHasFolder:         {0}", userHasContentFolder);
			Tracer.TraceInformation("UserHasUILoginEnabled: {0}", userHasUILoginEnabled);
			Tracer.TraceInformation("UserHasPageSize:       {0}", userHasPageSize);
			Tracer.TraceInformation("UserHasSizeLimit:      {0}", userHasSizeLimit);
			Tracer.TraceInformation("UserHasUILDAPEnabled:  {0}", userHasUILDAPEnabled);
			Tracer.TraceInformation("UserHasUseEnhancedSearchFlag: {0}", userHasUseEnhancedSearchFlag);
			Tracer.TraceInformation("UserHasUILDAPEnabledWhenCloudActive: {0}", userHasLDAPEnabledWhenCloud);            

			// Second pass: HKLM supplies only values whose user flag is still false.
			using (RegistryKey ipPbxKey = Registry.LocalMachine.OpenSubKey(config.RegistryRootKey, false))
			{
				bool machineValue;
				using (RegistryKey ldapSettigsKey = ipPbxKey.OpenSubKey(LDAPConfig, false))
				{
					// Connection info is taken whole from one hive; HKLM values do not fill gaps
					// in a partial HKCU entry.
					if (!userHasConnectionInfo)
					{
						ldapConnectionInfo = ReadConnectionInfo(ldapSettigsKey);
					}

					if (!userHasUseEnhancedSearchFlag && GetUseEnhancedSearchFlag(ldapSettigsKey, out machineValue))
					{
						config.UseEnhancedSearch = machineValue;
					}
				}
				
				// A missing or unparsable HKLM value keeps whatever default is already in config.
				if (!userHasDebugFlag && GetConfigDebugFlag(ipPbxKey, out machineValue))
				{
					config.DebugFlag = machineValue;
				}

				if (!userHasServerPort && GetHttpServerPort(ipPbxKey, out httpPort))
				{
					config.HttpPort = httpPort;
				}

				// Unlike the user value, the machine folder is not checked for existence here; the
				// final check in this method catches an inaccessible folder.
				if (!userHasContentFolder && GetWebServiceLocalFileFolder(ipPbxKey, out value))
				{
					config.ContentFolder = value;
				}

				int intValue;
				if (!userHasPageSize && GetIntVal(ipPbxKey, ConfigPageSize, out intValue))
				{
					config.PageSize = intValue;
				}

				if (!userHasSizeLimit && GetIntVal(ipPbxKey, ConfigSizeLimit, out intValue))
				{
					config.SizeLimit = intValue;
				}

				int connectionTestTimeOut;
				// The connection test timeout is read only from HKLM and is applied to whichever
				// connection info was chosen.
				if (GetIntVal(ipPbxKey, ConnectionTestTimeoutKeyName, out connectionTestTimeOut))
				{
					// ldapConnectionInfo is still null here if neither hive had LDAP connection
					// info, so the defaults are created first.
					if (ldapConnectionInfo == null)
					{
						ldapConnectionInfo = new LDAPConnectionInfo { Host = defaultLDAPServer, Port = LDAPDefaultPort, BaseDN = DefaultBaseDN };
					}
					ldapConnectionInfo.ConnectionTestTimeout = connectionTestTimeOut;
				}

				string path;
				// ResourceXmlPath is machine-wide only and is kept only when the file exists, so
				// otherwise the property stays null.
				if (GetStringVal(ipPbxKey, ConfigResourceXMLPath, out path) && File.Exists(path))
				{
					config.ResourceXmlPath = path;
				}
			}

			// Neither hive gave a host or port, so the default server, port and base DN are used.
			if (ldapConnectionInfo == null)
			{
				ldapConnectionInfo = new LDAPConnectionInfo
				{
					Host = defaultLDAPServer,
					Port = LDAPDefaultPort,
					BaseDN = DefaultBaseDN
				};
			}
			else
			{
				// Stored info can lack a port, either because only Host was present or because
				// Port failed to parse; zero falls back to the default.
				if (ldapConnectionInfo.Port <= 0)
				{
					ldapConnectionInfo.Port = LDAPDefaultPort;
				}

				// A stored Host without a BaseDN value leaves BaseDN unset, so the default is
				// filled in here.
				if (string.IsNullOrEmpty(ldapConnectionInfo.BaseDN))
				{
					ldapConnectionInfo.BaseDN = DefaultBaseDN;
				}
			}
			
			// With the remote connector active and the user override not enabled, any stored host is
			// replaced by the default server.
			if ((isCloudConnectorActive && !config.UILDAPEnabledWhenCloudActive) || ldapConnectionInfo.Host.Equals(SetupHostDefaultPlaceholder))
			{
				// A stored host equal to the "~" marker also resolves to the default server here.
				ldapConnectionInfo.Host = defaultLDAPServer;
			}
			
			config.ConnectionInfo = ldapConnectionInfo;

			// Example: neither hive has SizeLimit, so the constructor's -1 remains and becomes 50;
			// a stored 0 is kept as 0.
			if (config.SizeLimit < 0)
			{
				config.SizeLimit = DefaultSizeLimitValue;
			}

			// These UI flags are enabled only by an explicit HKCU value; without one they end up
			// false.
			if (!userHasUILDAPEnabled)
			{
				config.UILDAPEnabled = false;
			}

			if (!userHasLDAPEnabledWhenCloud)
			{
				config.UILDAPEnabledWhenCloudActive = false;
			}

			if (!userHasUILoginEnabled)
			{
				config.UILoginEnabled = false;
			}

			// The content folder is required: if neither hive names an existing directory, reading
			// settings fails with IOException.
			if (string.IsNullOrEmpty(config.ContentFolder) || !Directory.Exists(config.ContentFolder))
			{
				throw new IOException(string.Format("Directory \"{0}\" is not accessible.", config.ContentFolder));
			}
            
            // Stored so later code can see the connector state that was used while reading.
            config.ConfigIsCloudConnectorActive = isCloudConnectorActive;
			return config;
		}

		/// <summary>
		/// Succeeds only for string-typed values; a DWORD or other type gives null from the as cast
		/// and returns false, and exceptions are traced and ignored.
		/// </summary>
		private static bool GetStringVal(RegistryKey cfgKey, string keyName, out string value)
		{
			value = string.Empty;
			bool result = false;
			try
			{
				object keyValue = cfgKey.GetValue(keyName);
				if (keyValue != null)
				{
					value = keyValue as string;
					result = (value != null);
				}
			}
			catch (Exception ex)
			{
				Tracer.TraceWarning("Exception in GetStringVal, reading key \"{0}\": \"{1}\" - ignored.", keyName, ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Parses the value's text form, so both DWORD and string values work, but only within 0 to
		/// 65535; a failed parse returns false and callers ignore the out value.
		/// </summary>
		private static bool GetHttpServerPort(RegistryKey key, out ushort value)
		{
			value = 8996;
			if (key == null)
				return false;

			object obj = key.GetValue(HTTPServerPortConfig);
			if (obj == null)
				return false;
			
			string str = obj.ToString();
			if (string.IsNullOrWhiteSpace(str))
				return false;

			if (ushort.TryParse(str, out value) == false)
			{
				Tracer.TraceWarning("GetHttpServerPort: Unable to parse value out of '{0}'.", str);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads a numeric trace level from the given key; unlike the other helpers, a missing
		/// value yields the default level and returns true.
		/// </summary>
		private static bool GetTraceLevel(RegistryKey key, out int value)
		{
			value = DefaultTraceLevel;
			if (key == null)
				return false;

			// Passing a default means GetValue returns it instead of null when the value is
			// missing, so the null check below only matters for odd stored data.
			var obj = key.GetValue(TraceLevelConfig, DefaultTraceLevel);
			if (obj == null)
				return false;

			var str = obj.ToString();
			if (string.IsNullOrWhiteSpace(str))
				return false;

			if (int.TryParse(str, out value) == false)
			{
				Tracer.TraceWarning("GetTraceLevel: Unable to parse value out of \"{0}\".", str);
				return false;
			}
			return true;
		}
        
        /// <summary>
        /// Builds connection info only when Host or Port is present; logon, base DN and
        /// authentication values are ignored unless one of those two exists.
        /// </summary>
        private static LDAPConnectionInfo ReadConnectionInfo(RegistryKey key)
		{
		    if (key == null)
		    {
		        return null;
		    }

		    LDAPConnectionInfo info = null;

			// Host
			object keyHost = key.GetValue(LDAPConfigHost);

			// Port			
			object keyPort = key.GetValue(LDAPConfigPort);

			// Logon1
			object keyLogon1 = key.GetValue(LDAPConfigLogon1);

			// Logon2			
			object keyLogon2 = key.GetValue(LDAPConfigLogon2);

			// BaseDN
			object keyBaseDN = key.GetValue(LDAPConfigBaseDN);

			// AuthenticationType
			object keyAuthenticationType = key.GetValue(LDAPConfigAuthenticationType);
		    
            try
			{
				// The as cast gives a null Host if the value is not a string.
				if (keyHost != null)
				{
					info = new LDAPConnectionInfo { Host = keyHost as string };
				}
				
				if (keyPort != null)
				{
				    if (info == null)
				    {
				        info = new LDAPConnectionInfo();
				    }

					ushort port;
					// An unparsable or out-of-range port leaves Port untouched, and ReadSettings
					// later replaces zero with the default port.
					if (ushort.TryParse(keyPort.ToString(), out port))
					{
						info.Port = port;
					}
				}

			    if (info != null)
				{
					if (keyLogon1 != null)
					{
						// Reverses CryptString from SaveSettings using the same entropy bytes.
						info.Username = ToolBox.DecryptString(keyLogon1.ToString(), CRDecEntropy);
					}

					if (keyLogon2 != null)
					{
						info.Password = ToolBox.DecryptString(keyLogon2.ToString(), CRDecEntropy);
					}

					if (keyBaseDN != null)
					{
						info.BaseDN = keyBaseDN.ToString();
						// An empty stored base DN is treated the same as a missing one.
						if (string.IsNullOrEmpty(info.BaseDN))
						{
							info.BaseDN = DefaultBaseDN;
						}
					}
					
					// The authentication type is only read here; SaveSettings never writes it, so
					// it comes from values placed in the registry by other means.
					if (keyAuthenticationType != null)
					{
						int iAuth;
						if (int.TryParse(keyAuthenticationType.ToString(), out iAuth))
						{
							try
							{
								AuthenticationTypes authType = (AuthenticationTypes)iAuth;
								info.Authentication = authType;
							}
							catch (InvalidCastException ex)
							{
								Tracer.TraceWarning("AuthTypes: InvalidCastException: \"{0}\", Message: {1}, using defaults.", iAuth, ex.Message);
								info.Authentication = AuthenticationTypes.ServerBind;
							}
						}
						else
						{
							Tracer.TraceWarning("AuthTypes: Unable to cast \"{0}\" to int.", keyAuthenticationType.ToString());
						}
					}
				}				
			}
			catch (Exception ex)
			{
				// A failure partway through keeps whatever info was built so far rather than
				// discarding it.
				Tracer.TraceWarning("Unable to read out Jallavik LDAP connection settings. ({0})", ex.GetType());
			}
			
            if (info != null)
			{
				Tracer.TraceInformation("Using Jallavik LDAP connection: Host: {0} Port: {1}", info.Host, info.Port);
			}
			else
			{
				Tracer.TraceInformation("No connection info in key \"{0}\".", key.ToString());
			}

			return info;
		}        

		/// <summary>
		/// Same rules as GetStringVal but fixed to the local files folder value; existence of the
		/// folder is checked by the caller.
		/// </summary>
		private static bool GetWebServiceLocalFileFolder(RegistryKey cfgKey, out string value)
		{
			value = string.Empty;
			bool result = false;
			try
			{
				object keyValue = cfgKey.GetValue(ConfigWebSrvLocalFilesFolder);
				if (keyValue != null)
				{
                    value = keyValue as string;
                    result = (value != null);
                }
			}
			catch (Exception ex)
			{
				Tracer.TraceWarning("Exception in GetWebServiceLocalFileFolder: \"{0}\" - ignored.", ex.Message);
			}
            return result;
        }
		
        private static bool GetUseEnhancedSearchFlag(RegistryKey key, out bool value)
		{
			return GetBoolVal(key, LDAPConfigUseEnhancedSearch, out value);
		}        

		private static bool GetConfigDebugFlag(RegistryKey cfgKey, out bool value)
		{
			return GetBoolVal(cfgKey, ConfigDebugModeEnabled, out value);
		}

		/// <summary>
		/// Accepts "True"/"False" in any case through bool.TryParse, plus "1" and "0"; for example
		/// a DWORD 1 has text "1" and yields true. Anything else returns false with value false.
		/// </summary>
		private static bool GetBoolVal(RegistryKey cfgKey, string keyName, out bool value)
		{
			value = false;

			if (cfgKey == null)
			{
				Tracer.TraceError("GetBoolVal > RegistryKey is null");
				return false;
			}

			if (string.IsNullOrWhiteSpace(keyName))
			{
				Tracer.TraceError("GetBoolVal > KeyName is null or empty");
				return false;
			}

			try
			{
				object keyValue = cfgKey.GetValue(keyName);
				if (keyValue == null)
				{
					return false;
				}
				string stringValue = keyValue.ToString();

				if (bool.TryParse(stringValue, out value))
				{
					return true;
				}

				// Covers DWORD flags, whose text form is a digit rather than a word.
				if (stringValue.Equals("1"))
				{
					value = true;
					return true;
				}

				if (stringValue.Equals("0"))
				{
					return true;
				}

				Tracer.TraceError("GetBoolVal > Unable to parse a boolean value out of configuration '{0}'", keyName);
			}
			catch (Exception ex)
			{
				Tracer.TraceError("Exception occured in GetBoolVal (KeyName: '{0}'). Exception message: '{1}'", keyName, ex.Message);
			}
			
			return false;
		}

		/// <summary>
		/// Starts value at int.MinValue so callers comparing a failed read against real settings,
		/// as SaveSettings does with the port, never get a match.
		/// </summary>
		private static bool GetIntVal(RegistryKey cfgKey, string keyName, out int value)
		{
			value = int.MinValue;

			if (cfgKey == null)
			{
				Tracer.TraceError("GetIntVal > RegistryKey is null");
				return false;
			}

			if (string.IsNullOrWhiteSpace(keyName))
			{
				Tracer.TraceError("GetIntVal > KeyName is null or empty");
				return false;
			}

			try
			{
				object keyValue = cfgKey.GetValue(keyName);

				if (keyValue == null)
				{
					return false;
				}

				if (!int.TryParse(keyValue.ToString(), out value))
				{
					Tracer.TraceError("GetIntVal > Unable to parse a Int32 value out of configuration '{0}'.", keyName);
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				Tracer.TraceError("Exception occured in GetIntVal (KeyName: '{0}'). Exception message: '{1}'", keyName, ex.Message);
			}
			return false;
		}
        
		/// <summary>
		/// Reads the skin version.
		/// </summary>
		/// <returns></returns>
        public string ReadSkinVersion()
        {
            // Baseline and minimum version; it is returned whenever the registry gives nothing
            // usable.
            int result = 7;
            
			if (string.IsNullOrWhiteSpace(RegistryRootKey))
			{
				Tracer.TraceError("ReadSkinVersion > RegistryRootKey is empty or null > Using default value for skin version ({0})", result);
				return result.ToString();
            }           

            try
            {
				// Removing the plugin suffix from the root path gives its parent Options key,
				// where SkinVersion is stored.
				string basePathMinusCLParentKeySOFTWARE = RegistryRootKey.Replace(@"\PlugIns\{FC76152D-C278-43F6-ADB9-D28CD530907B}", string.Empty);

				using (RegistryKey cfgKey = Registry.CurrentUser.OpenSubKey(basePathMinusCLParentKeySOFTWARE, false))
                {
					if (cfgKey != null)
                    {
						Tracer.TraceInformation("ReadSkinVersion > Reading key 'SkinVersion' from '{0}'", basePathMinusCLParentKeySOFTWARE);
						// The string default makes the as int? cast null unless SkinVersion is
						// stored as a DWORD. Example: DWORD 9 gives 9, DWORD 5 gives max(5, 7) =
						// 7, a string value leaves 7.
						int? skinVersionValue = cfgKey.GetValue("SkinVersion", result.ToString()) as int?;

						if (skinVersionValue != null)
						{
							result = Math.Max(skinVersionValue.Value, result);
							Tracer.TraceInformation("ReadSkinVersion > SkinVersion found > Value: '{0}'", result);
						}
                    }
                }
                
                using (RegistryKey cfgKey = Registry.CurrentUser.OpenSubKey(RegistryRootKey, false))
                {
					if (cfgKey != null)
                    {
						Tracer.TraceInformation("ReadSkinVersion > Reading key 'ForcedSkinVersion' from '{0}'", RegistryRootKey);
						// Only a DWORD ForcedSkinVersion of exactly 7 has an effect, pulling any
						// higher SkinVersion back down to 7; other values are ignored.
						int? forcedSkinVersionValue = cfgKey.GetValue("ForcedSkinVersion", "7") as int?;
                        
						if (forcedSkinVersionValue != null && forcedSkinVersionValue == 7)
						{
							result = 7;
							Tracer.TraceInformation("ReadSkinVersion > ForcedSkinVersion found > Value: 7");
						}
                    }
                }
            }
            catch (Exception ex)
			{
                // Registry errors are traced and the version found so far is still returned.
                Tracer.TraceException(ex, "ReadSkinVersion");
            }

			Tracer.TraceInformation("ReadSkinVersion > Using version {0}", result);
			return result.ToString();
        }
    }
}

/*
 * Helper routines for configuration tasks that read options under HKLM\SOFTWARE\{OEM}, query
 * Windows Installer data and build CDS connections. The inherited Parameters dictionary is the
 * shared state: "OEM" selects the registry branch, and "UpgradeCode" plus the component IDs select
 * what Windows Installer is asked about. The server type is read from the local registry when no
 * server name is given. Otherwise it is asked of a remote server through a LibManager from
 * GetDefaultLibManager, which may first restart and start the local services. Path parameters
 * follow a fixed chain: AddPathParameter parses the XML Root attribute, ResolveRoot maps it to a
 * folder, and the Installer-based helpers supply install or component locations. DoWork and OnLoad
 * do nothing, so only the helper methods have an effect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using IpPbxConfigUtility;
using IpPbxConfigurationEngine;
using Microsoft.Win32;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataSharedLib.Exceptions;
using ZenmeDor.UpdateDACFx;
using WindowsInstaller;

namespace ConfigurationTasks
{
    #region UtilityMethodsTask

    [ConfigurationTask]
    public class UtilityMethodsTask : IpPbxBaseConfigurationTask
    {
        #region Standard configuration task methods

        protected override void DoWork()
        {
            // Dummy for inheritance
        }

        public override void OnLoad()
        {
            // Dummy for inheritance
        }

        #endregion

        #region Installation related

        #region IsHostedSetup

        /// <summary>
        /// Reads InstallationType from the General options key. Only the exact value 1 counts as
        /// hosted, so 0, 2 or a missing value (which defaults to "0") all return false.
        /// </summary>
        public bool IsHostedSetup()
        {
            RegistryKey genericServiceOptions = OpenOEMServiceOptionsKey("General");

            if (genericServiceOptions == null)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Cannot open 'general' registry key");
                LogMessage(TraceEventType.Error, message);
                throw new IpPbxConfigTaskException(message);
            }

            // Convert.ToInt32 accepts either a DWORD or a numeric string. A non-numeric string
            // throws FormatException instead of returning false.
            int installState = Convert.ToInt32(genericServiceOptions.GetValue("InstallationType", "0"), CultureInfo.InvariantCulture);
            genericServiceOptions.Close();

            return (installState == 1);
        }

        #endregion


        #region OpenOEMServiceOptionsKey
        /// <summary>
        /// Opens service options registry key.
        /// </summary>
        /// <param name="serviceName">Name of service</param>
        /// <returns>Opened registry key</returns>
        internal RegistryKey OpenOEMServiceOptionsKey(string serviceName)
        {
            // Passes createKey false, so a missing key throws IpPbxConfigTaskException rather than
            // being created.
            return OpenOemServiceOptionsKey(serviceName, false);
        }

        /// <summary>
        /// Opens service options registry key.
        /// </summary>
        /// <param name="serviceName">Name of service</param>
        /// <param name="createKey">Create option</param>
        /// <returns>Opened registry key</returns>
        public RegistryKey OpenOemServiceOptionsKey(string serviceName, bool createKey)
        {
            RegistryKey openedKey;
            // With OEM "Oem1" and serviceName "IpPbxSrv", this yields
            // SOFTWARE\Oem1\IpPbxSrv\CurrentVersion\Options under HKLM.
            string serviceKeyPath = string.Format(
                CultureInfo.InvariantCulture,
                @"SOFTWARE\{0}\{1}\CurrentVersion\Options",
                (string)Parameters["OEM"],
                serviceName);
            // Opened writable, so the process needs write access to this HKLM key. Without it,
            // OpenSubKey throws a SecurityException.
            openedKey = Registry.LocalMachine.OpenSubKey(serviceKeyPath, true);
            if (openedKey == null)
            {
                if (createKey)
                {
                    // The key returned by CreateSubKey is closed at once, and the key is reopened
                    // writable. Either way the caller gets an open handle.
                    Registry.LocalMachine.CreateSubKey(serviceKeyPath).Close();
                    openedKey = Registry.LocalMachine.OpenSubKey(serviceKeyPath, true);
                }
                else
                {
                    string message = string.Format(
                        CultureInfo.InvariantCulture,
                        "Cannot open registry key: HKLM\\{0}\\{1}",
                        serviceKeyPath,
                        serviceName);
                    LogMessage(TraceEventType.Error, message);
                    throw new IpPbxConfigTaskException(message);
                }
            }

            // The caller owns the returned key and must Close it, as IsHostedSetup and
            // GetServerType do.
            return openedKey;
        }
        #endregion


        #region GetDefaultLibManager
        /// <summary>
        /// Fills and returns a default CDS LibManager for the given server
        /// </summary>
        /// <param name="serverName">
        /// serverName is null or empty or "localhost": LibManager for the local IpPbxCDS with 127.0.0.1 as server name
        /// serverName is e.g. IpPbxHub: LibManager with Windows authentication and this server name
        /// Exceptions: ArgumentException - If serverName is null or empty and IpPbxCDS is not installed on this computer.
        /// </param>
        /// <param name="userName">Username for the authentication</param>
        /// <param name="userPassword">User password for the authentication</param>
        /// <returns>A default LibManager</returns>
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "CDS objects cannot be reliably disposed :-( But disposing is not that important here.")]
        public LibManager GetDefaultLibManager(string serverName, string userName = "", string userPassword = "")
        {
            // Remote servers keep Windows authentication unless both credentials are given below.
            SProxyObject.AuthenticationMode authenticationMode = SProxyObject.AuthenticationMode.Windows;

            // A null, blank or "localhost" (any casing) server name means the CDS on this machine,
            // reached through 127.0.0.1.
            if (string.IsNullOrWhiteSpace(serverName) || serverName.Equals("localhost", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!IpPbxServices.IsInstalled("IpPbxCDS"))
                {
                    throw new ArgumentException(
                        string.Format("{0} is not installed on this computer. Set IpPbx server name in Unattended.xml (<c:Parameter Name=\"IpPbxServerName\">)", "IpPbxCDS"));
                }

                serverName = "127.0.0.1";
                authenticationMode = SProxyObject.AuthenticationMode.UsernameToken;

                // If service was in setup modus before, it should be restarted with normal modus.
                if (Setup.IsCDSSetupModusEnabled(serverName))
                {
                    RestartServiceIpPbxAndCds(true);
                }

                // The CDS is started only when it is not in the Running state. A service still in
                // StartPending also goes through StartAndWait.
                using (var controller = new ServiceController("IpPbxCDS"))
                {
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        controller.StartAndWait();
                    }
                }
            }


            if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(userPassword))
            {
                authenticationMode = SProxyObject.AuthenticationMode.UsernamePassword;
            }

            try
            {
                // Only properties are set here. An SBaseException raised while building or
                // configuring the LibManager is logged with the server name and rethrown
                // unchanged.
                var libManager = new LibManager
                {
                    WSBaseUrl = serverName,
                    AuthenticationMode = authenticationMode,
                    BaseProtocol = SProxyObject.BaseProtocol.HTTPTCP
                };

                if (authenticationMode == SProxyObject.AuthenticationMode.UsernamePassword)
                {
                    LogMessage(TraceEventType.Verbose, "Connecting libManger to {0} with UsernamePassword authentication", libManager.WSBaseUrl);
                    libManager.Username = userName;
                    libManager.Password = userPassword;
                }
                else
                {
                    LogMessage(TraceEventType.Verbose, "Connecting libManger to {0} with Windows authentication", libManager.WSBaseUrl);
                }

                // The LibManager is not disposed here; it passes to the caller.
                return libManager;
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Could not establish CDS connection to {0}", serverName);
                throw;
            }
        }
        #endregion

        #region StartCdsServiceSetupMode
        public void StartCdsServiceSetupMode()
        {
            // Passes "Setup" as the start argument. Unlike GetDefaultLibManager, it does not check
            // the current service status first.
            LogMessage(TraceEventType.Verbose, "Starting CDS service in setup mode");
            using (var controller = new ServiceController("IpPbxCDS"))
            {
                controller.StartAndWait("Setup");
            }
        }
        #endregion

        #region RestartService
        private void RestartServiceIpPbxAndCds(bool setupMode)
        {
            // All IpPbx services are stopped first. Then the CDS is started before IpPbxSrv, so
            // IpPbxSrv comes up with the CDS already running.
            new IpPbxServices().Stop(false);

            LogMessage(TraceEventType.Verbose, "Starting CDS service");
            using (var controller = new ServiceController("IpPbxCDS"))
            {
                controller.StartAndWait();
            }

            LogMessage(TraceEventType.Verbose, "Starting IpPbxSrv service in setup mode");
            using (var controller = new ServiceController("IpPbxSrv"))
            {
                // Only the setupMode flag decides whether IpPbxSrv gets the "Setup" start
                // argument.
                if (setupMode)
                {
                    controller.StartAndWait("Setup");
                }
                else
                {
                    controller.StartAndWait();
                }
            }
        }
        #endregion

        #endregion

        #region ServerType

        /// <summary>
        /// Indicates what type of IpPbx server this computer is set up to be.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested enumerators and protected types are exempt from this rule")]
        public enum ServerType
        {
            Standalone,
            Master,
            Standby,
            /// <summary>
            /// Returned by GetServerType when a remote server reports a type none of its cases
            /// handle.
            /// </summary>
            Unknown
        }

        #region GetServerType Method
        /// <summary>
        /// Gets the server from the machine it runs on
        /// </summary>
        public ServerType GetServerType(string serverName)
        {
            // Only SSecurityAccessException is caught, logged and rethrown. Other failures, such
            // as a missing IpPbxSrv options key, propagate without this log entry.
            try
            {
                if (string.IsNullOrEmpty(serverName))
                {
                    RegistryKey serviceKey = OpenOEMServiceOptionsKey("IpPbxSrv");

                    if (serviceKey != null)
                    {
                        // The comparisons below ignore case. Any other StandbyType, including the
                        // empty default, falls through to Standalone.
                        string standbyType = (string)serviceKey.GetValue("StandbyType", string.Empty);
                        serviceKey.Close();

                        if (String.Compare(standbyType, "MASTER", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            LogMessage(TraceEventType.Information, "Type of local IpPbx server: Master");
                            return ServerType.Master;
                        }
                        if (String.Compare(standbyType, "STANDBY", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            LogMessage(TraceEventType.Information, "Type of local IpPbx server: Standby");
                            return ServerType.Standby;
                        }
                    }

                    LogMessage(TraceEventType.Information, "Type of local IpPbx server: Stand alone");
                    return ServerType.Standalone;
                }
                else
                {
                    LogMessage(TraceEventType.Information, "Retrieving type of IpPbx Server '{0}'", serverName);
                    // No credentials are passed, so the remote query uses Windows authentication
                    // under the current account.
                    LibManager libManager = GetDefaultLibManager(serverName);

                    bool connectedToMaster = false;
                    bool acceptConnections = false;
                    int connectionStatus = 0;
                    // Only the returned type and connectionStatus are used. The connectedToMaster
                    // and acceptConnections outputs are discarded.
                    var type = libManager.GetAdminFacade().GetIFBServerStateAndType(out connectedToMaster,
                        out acceptConnections, out connectionStatus);

                    // hr may be zero in the case of a stand-alone machine
                    Marshal.ThrowExceptionForHR(connectionStatus);

                    switch (type)
                    {
                        case StandbyServerType.STB_SERVER_TYPE_STAND_ALONE:
                            LogMessage(TraceEventType.Information, "{0} is a standalone server", serverName);
                            return ServerType.Standalone;
                        case StandbyServerType.STB_SERVER_TYPE_MASTER:
                            LogMessage(TraceEventType.Information, "{0} is a master server", serverName);
                            return ServerType.Master;
                        // A standalone server configured as master is reported as Master, the same
                        // as a real master.
                        case StandbyServerType.STB_SERVER_TYPE_STAND_ALONE_CONFIGURED_AS_MASTER:
                            LogMessage(TraceEventType.Information, "{0} is a standalone configured as master server", serverName);
                            return ServerType.Master;
                        case StandbyServerType.STB_SERVER_TYPE_STAND_BY:
                            LogMessage(TraceEventType.Information, "{0} is a standby server", serverName);
                            return ServerType.Standby;
                    }
                }
            }
            catch (SSecurityAccessException ex)
            {
                var message = "Access denied. Please verify that the account is member of the VelvodexWare Administration Profile 'System Administrator'.";
                LogException(TraceEventType.Error, ex, message);
                throw;
            }

            return ServerType.Unknown;
        }
        #endregion

        #endregion

        #region MicroSoft domain role

        [SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested enumerators and protected types are exempt from this rule.")]
        public enum DomainRole
        {
            /// <summary>
            /// Member order gives values 0 to 5, matching the numeric DomainRole codes of WMI's
            /// Win32_ComputerSystem. Unknown (6) is used only as this class's fallback.
            /// </summary>
            StandaloneWorkstation,
            MemberWorkstation,
            StandaloneServer,
            MemberServer,
            BackupDomainController,
            PrimaryDomainController,
            Unknown
        }

        public static DomainRole ComputerDomainRole
        {
            get
            {
                using (var cimobject = new ManagementClass("Win32_ComputerSystem"))
                {
                    var moc = cimobject.GetInstances();
                    foreach (var objMO in moc)
                    {
                        try
                        {
                            // Only the first WMI instance is read. A numeric string such as "3"
                            // parses to MemberServer. Enum.Parse also accepts numbers outside the
                            // declared members, so those come back as undeclared enum values
                            // rather than Unknown.
                            return (DomainRole)Enum.Parse(typeof(DomainRole), objMO.Properties["DomainRole"].Value.ToString());
                        }
                        catch (ArgumentNullException)
                        {
                            return DomainRole.Unknown;
                        }
                        catch (ArgumentException)
                        {
                            return DomainRole.Unknown;
                        }
                    }
                    // Reached only when WMI returns no instances.
                    return DomainRole.Unknown;
                }
            }
        }

        #endregion

        #region WindowsInstaller related

        #region MsiProductName

        public string MsiProductName
        {
            get
            {
                string serviceKeyPath = string.Format(
                   CultureInfo.InvariantCulture,
                   @"SOFTWARE\{0}\IpPbxSetup\",
                   (string)Parameters["OEM"]);
                // Opened read-only. An empty string results when the setup key or its ProductCode
                // value is missing.
                RegistryKey ipPbxSetupKey = Registry.LocalMachine.OpenSubKey(serviceKeyPath, false);
                if (ipPbxSetupKey != null)
                {
                    string productCode = (string)ipPbxSetupKey.GetValue("ProductCode", string.Empty);
                    if (!string.IsNullOrEmpty(productCode))
                    {
                        // Asks Windows Installer for the installed product's display name by
                        // product code.
                        return NativeMethods.MsiGetProductProperty(productCode, "InstalledProductName");
                    }
                }
                return string.Empty;
            }
        }
        #endregion


        #region MsiProductLanguage

        public int MsiProductLanguage
        {
            get
            {
                string serviceKeyPath = string.Format(
                   CultureInfo.InvariantCulture,
                   @"SOFTWARE\{0}\IpPbxSetup\",
                   (string)Parameters["OEM"]);

                // There is no fallback here. A missing setup key makes GetValue run on null, and a
                // missing value parses "" and throws FormatException. The stored string is parsed
                // as a decimal integer with invariant culture.
                return Int32.Parse((string)Registry.LocalMachine.OpenSubKey(serviceKeyPath, false).GetValue("Language", string.Empty), CultureInfo.InvariantCulture);
            }
        }
        #endregion


        #region IsFeatureInstalled

        public bool IsFeatureInstalled(string featureName)
        {
            // Stays false unless Windows Installer reports the feature as installed locally.
            // Advertised, absent or any other state is also false.
            bool installed = false;

            try
            {
                string serviceKeyPath = string.Format(
                    CultureInfo.InvariantCulture,
                    @"SOFTWARE\{0}\IpPbxSetup\",
                    (string)Parameters["OEM"]);

                RegistryKey ipPbxSetupKey = Registry.LocalMachine.OpenSubKey(serviceKeyPath, false);
                string productCode = null;

                if (ipPbxSetupKey != null)
                {
                    productCode = (string)ipPbxSetupKey.GetValue("ProductCode", string.Empty);
                    if (!string.IsNullOrEmpty(productCode))
                    {
                        NativeMethods.InstallState state = NativeMethods.MsiGetFeatureState(productCode, featureName);
                        installed = state == NativeMethods.InstallState.Local;
                        LogMessage(TraceEventType.Information, "Feature {0}, installstate:{1}", featureName, state);
                    }
                }

                // Covers both a missing setup key and an empty ProductCode. Either way an error is
                // logged and false is returned.
                if (string.IsNullOrEmpty(productCode))
                {
                    LogMessage(TraceEventType.Error, "ProductCode not found in registry");
                }
            }
            catch (ExternalException ex)
            {
                LogException(TraceEventType.Error, ex, "Could not determine '{0}' installation state", featureName);
            }

            return installed;
        }

        public static string GetInstallPathFromUpgradeCode(string upgradeCode)
        {
            string res = string.Empty;
            // Creates the Windows Installer automation object by its ProgID.
            Installer installer = (Installer)Activator.CreateInstance(Type.GetTypeFromProgID("WindowsInstaller.Installer"));

            var relatedProducts = installer.RelatedProducts[upgradeCode];
            var productEnumerator = relatedProducts.GetEnumerator();

            string productCode = string.Empty;
            // RelatedProducts lists every installed product code sharing the upgrade code. Only
            // the first is used, and with none the result stays empty.
            if (relatedProducts.Count > 0)
            {
                productEnumerator.MoveNext();
                productCode = Convert.ToString(productEnumerator.Current);
                res = installer.get_ProductInfo(productCode, "InstallLocation");
            }
            return res;
        }

        public static string GetComponentPath(string upgradeCode, string componentId)
        {
            string res = string.Empty;
            Installer installer = (Installer)Activator.CreateInstance(Type.GetTypeFromProgID("WindowsInstaller.Installer"));

            var relatedProducts = installer.RelatedProducts[upgradeCode];
            var productEnumerator = relatedProducts.GetEnumerator();

            string productCode = string.Empty;
            if (relatedProducts.Count > 0)
            {
                productEnumerator.MoveNext();
                productCode = Convert.ToString(productEnumerator.Current);
                // ComponentPath returns the component's key path. GetDirectoryName then keeps only
                // its folder, so "C:\Data\App\app.cfg" becomes "C:\Data\App".
                res = installer.get_ComponentPath(productCode, componentId);
                res = Path.GetDirectoryName(res);
            }

            return res;
        }

        #endregion


        #endregion

        #region ResolveRoot

        [SuppressMessage("Microsoft.Design", "CA1034", Justification = "Used in relation to this class.")]
        public enum RootFolder
        {
            /// <summary>
            /// These names must match the XML Root attribute exactly, because AddPathParameter
            /// parses it with case-sensitive Enum.Parse.
            /// </summary>
            Current,
            ProgramFolder,
            ProgramDataFolder,
            ProgramCommonFilesFolder
        }

        public string ResolveRoot(RootFolder rootName)
        {
            // Both component IDs are read up front, but each matters only for its own case below.
            string appData = (string)Parameters["AppDataComponentId"];
            string commonProgramFiles = (string)Parameters["CommonProgramFilesComponentID"];

            switch (rootName)
            {
                case RootFolder.Current:
                    // The process's current working directory, not the install folder.
                    return Environment.CurrentDirectory;

                case RootFolder.ProgramFolder:
                    return GetInstallPathFromUpgradeCode((string)Parameters["UpgradeCode"]);

                case RootFolder.ProgramDataFolder:
                    // Without a component ID in Parameters, the data and common-files cases return
                    // an empty string.
                    if (!string.IsNullOrEmpty(appData))
                    {
                        return GetComponentPath((string)Parameters["UpgradeCode"], appData);
                    }
                    break;

                case RootFolder.ProgramCommonFilesFolder:
                    if (!string.IsNullOrEmpty(commonProgramFiles))
                    {
                        return GetComponentPath((string)Parameters["UpgradeCode"], commonProgramFiles);
                    }
                    break;
            }

            return string.Empty;
        }

        #endregion

        #region AddOrUpdateParameter

        public static void AddOrUpdateParameter<T>(IDictionary<string, object> parameterCollection, string parameterName,
            T parameterValue)
        {
            if (parameterCollection == null)
            {
                // The exception's parameter name is set to the signature of the running method,
                // taken from the first stack frame.
                throw new ArgumentNullException(new StackTrace().GetFrame(0).GetMethod().ToString());
            }

            // An existing entry is overwritten, so repeated calls with one name keep only the last
            // value.
            if (parameterCollection.ContainsKey(parameterName))
            {
                parameterCollection[parameterName] = parameterValue;
            }
            else
            {
                parameterCollection.Add(parameterName, parameterValue);
            }
        }
        #endregion


        #region AddPathParameter

        public void AddPathParameter(IDictionary<string, object> parameterCollection, System.Xml.XPath.XPathNavigator node, string parameterName)
        {
            if ((parameterCollection == null) || (node == null))
            {
                throw new ArgumentNullException(new StackTrace().GetFrame(0).GetMethod().ToString());
            }

            // A node without attributes adds nothing, and any existing parameter stays unchanged.
            if (node.HasAttributes)
            {
                string root = node.GetAttribute("Root", string.Empty);
                string path = string.Empty;

                if (!string.IsNullOrEmpty(root))
                {
                    // An unknown Root name throws ArgumentException from Enum.Parse.
                    path = ResolveRoot((RootFolder)Enum.Parse(typeof(RootFolder), root));
                }

                string partialPath = node.GetAttribute("Path", string.Empty);
                if (!string.IsNullOrEmpty(partialPath))
                {
                    // For example, Root="ProgramFolder" with install location "C:\Prog" and
                    // Path="Logs" gives "C:\Prog\Logs". A rooted Path replaces the resolved root
                    // entirely.
                    path = Path.Combine(path, partialPath);
                }

                // If both attributes are empty, an empty string is stored under the name.
                AddOrUpdateParameter(parameterCollection, parameterName, Convert.ToString(path));
            }
        }

        #endregion

    }
    #endregion
}

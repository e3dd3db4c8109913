/*
 * Loads and stores PBX login settings in the registry under a path built from the OEM and product
 * names. Construction creates the current-user key if needed and writes a default for each value
 * not yet present, so ReadSettings can cast current-user values directly. ReadSettings gives
 * machine-wide values for connector usage, connector certificate and public server names
 * precedence over per-user ones. The save and set methods write only to the current-user key.
 */
using Microsoft.Win32;
using NLog;
using System;

namespace IpPbx.Client.ClMgr.Login
{
    /// <summary>
    /// Holds the settings for login control
    /// </summary>
    internal class LoginControlSettings
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        private const string BackupPbxServer = "BackupPbxServer";
        private const string Certificate = "ConnectorCertificate";
        private const string Connector = "ConnectorUsage";
        private const string Cti = "RunAsCtiMaster";
        private const string PbxServer = "PbxServer";
        private const string PbxUser = "PbxUser";
        private const string PublicBackupServerName = "PublicBackupServerName";
        private const string PublicServerName = "PublicServerName";
        /// <summary>
        /// Format placeholders: {0} takes the OEM name and {1} the product name from application
        /// settings.
        /// </summary>
        private const string RegKeyPathConfig = @"SOFTWARE\{0}\{1}\CurrentVersion\Options";
        private const string RestProxyThumbprintKey = "RestProxyThumbprint";
        private const string Thumbprint = "ClientThumbprint";
        private const string Trusted = "TrustedAuthentication";

        internal LoginControlSettings()
        {
            Trace.Info(string.Empty);
            RegistryRootKey = string.Format(RegKeyPathConfig,
                Properties.Settings.Default.Get("OEMName"),
                Properties.Settings.Default.Get("ProductName"));
            // Must run before ReadSettings, since it ensures each current-user value that
            // ReadSettings casts directly exists. Failures while opening or creating the key are
            // not caught there and leave the constructor as exceptions.
            InitialiseRegistrySettings();
        }

        /// <summary>
        /// The backup pbx server
        /// </summary>
        public string BackupServer { get; set; }

        /// <summary>
        /// Kept as the raw registry object; initialised as an empty binary value.
        /// </summary>
        public object ClientThumbprint { get; private set; }

        public int ConnectorCertificate { get; private set; }

        public int ConnectorUsage { get; private set; }

        /// <summary>
        /// Is the user having CTI ownership at login time
        /// </summary>
        public int CtiUseEachTime { get; private set; }

        public string PublicBackupServer { get; private set; }

        public string PublicServer { get; private set; }

        /// <summary>
        /// The key registry path used by these settings.
        /// </summary>
        public string RegistryRootKey { get; private set; }

        /// <summary>
        /// The new RestProxyThumbprint.
        /// </summary>
        public byte[] RestProxyThumbprint { get; private set; }

        /// <summary>
        /// The PBX server to use for login (this can be a server pair like 'myServer1,myServer2').
        /// </summary>
        public string Server { get; internal set; }

        /// <summary>
        /// Should trusted security model be used while authentication.
        /// </summary>
        public bool TrustedAuthentication { get; internal set; }

        /// <summary>
        /// The user ID to be used for login.
        /// </summary>
        public string User { get; internal set; }

        #region Methods

        public void ReadSettings()
        {
            Trace.Debug(string.Empty);
            // These flags record what the local-machine key supplied, so the current-user key is
            // consulted only for values the machine key did not set.
            var connector = false;
            var certificate = false;
            // True when at least one machine-wide public server name is non-empty.
            var nonempty = false;

            using (var localMachineKey = Registry.LocalMachine.OpenSubKey(RegistryRootKey, false))
            {
                if (localMachineKey != null)
                {
                    object objValue;
                    if (localMachineKey.GetValue(Connector) != null)
                    {
                        objValue = localMachineKey.GetValue(Connector);
                        // The cast assumes a DWORD value; any other stored type makes it throw,
                        // and ReadSettings has no catch, so the exception reaches the caller.
                        ConnectorUsage = (int)objValue;
                        connector = true;
                    }
                    if (localMachineKey.GetValue(Certificate) != null)
                    {
                        objValue = localMachineKey.GetValue(Certificate);
                        ConnectorCertificate = (int)objValue;
                        certificate = true;
                    }
                    if (localMachineKey.GetValue(PublicServerName) != null)
                    {
                        objValue = localMachineKey.GetValue(PublicServerName);
                        PublicServer = (string)objValue;
                        // Both public names are treated as one group. For example, machine values
                        // "" and "backup" make nonempty true, so both keep their machine values;
                        // if both are empty or absent, both are replaced by the per-user values
                        // below.
                        nonempty = !string.IsNullOrEmpty(PublicServer);
                    }
                    if (localMachineKey.GetValue(PublicBackupServerName) != null)
                    {
                        objValue = localMachineKey.GetValue(PublicBackupServerName);
                        PublicBackupServer = (string)objValue;
                        nonempty |= !string.IsNullOrEmpty(PublicBackupServer);
                    }
                }
            }

            using (var currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryRootKey, false))
            {
                if (currentUserKey != null)
                {
                    // GetValue yields null for a missing value. The string casts then give null,
                    // but the int casts below throw, which is why the constructor writes defaults
                    // first.
                    var objValue = currentUserKey.GetValue(PbxServer);
                    Server = (string)objValue;
                    objValue = currentUserKey.GetValue(BackupPbxServer);
                    BackupServer = (string)objValue;
                    objValue = currentUserKey.GetValue(PbxUser);
                    User = (string)objValue;
                    objValue = currentUserKey.GetValue(Trusted);
                    // Stored as a DWORD, and any non-zero value means true.
                    TrustedAuthentication = System.Convert.ToBoolean((int)objValue);
                    if (!connector)
                    {
                        objValue = currentUserKey.GetValue(Connector);
                        ConnectorUsage = (int)objValue;
                    }

                    // This check and the next share one condition, so the two public names always
                    // come from the same key.
                    if (!nonempty)
                    {
                        objValue = currentUserKey.GetValue(PublicServerName);
                        PublicServer = (string)objValue;
                    }

                    if (!nonempty)
                    {
                        objValue = currentUserKey.GetValue(PublicBackupServerName);
                        PublicBackupServer = (string)objValue;
                    }

                    if (!certificate)
                    {
                        objValue = currentUserKey.GetValue(Certificate);
                        ConnectorCertificate = (int)objValue;
                    }
                    objValue = currentUserKey.GetValue(Thumbprint);
                    ClientThumbprint = objValue;
                    objValue = currentUserKey.GetValue(RestProxyThumbprintKey);
                    RestProxyThumbprint = (byte[])objValue;
                    objValue = currentUserKey.GetValue(Cti);
                    CtiUseEachTime = (int)objValue;
                }
            }
        }

        public void SaveSettings()
        {
            Trace.Info(string.Empty);
            // Declared outside the try so that finally can dispose it whether or not the writes
            // succeed.
            RegistryKey key = null;
            try
            {
                // Reopens the key for writing, or creates it again if it was removed after
                // construction.
                key = Registry.CurrentUser.OpenSubKey(RegistryRootKey, true) ??
                      Registry.CurrentUser.CreateSubKey(RegistryRootKey);

                // Only the server, the user and the trusted flag are written; BackupServer and the
                // other properties are not saved here.
                key.SetValue(PbxServer, Server);
                key.SetValue(PbxUser, User);
                // Stored as an int, 1 for true and 0 for false, which matches how ReadSettings
                // converts it back.
                key.SetValue(Trusted, System.Convert.ToInt32(TrustedAuthentication));
            }
            catch (Exception ex)
            {
                Trace.Error(ex);
            }
            finally
            {
                key?.Dispose();
            }
        }

        public void SetCtiUseEachTime(bool ctiUseEachTime)
        {
            try
            {
                var useEachTime = ctiUseEachTime ? 1 : 0;

                var reg = Registry.CurrentUser.OpenSubKey(RegistryRootKey, true) ??
                          Registry.CurrentUser.CreateSubKey(RegistryRootKey);
                // Written explicitly as a DWord so that the int cast in ReadSettings succeeds. The
                // property is updated only after the write, so a failed write leaves it unchanged.
                reg?.SetValue(Cti, useEachTime, RegistryValueKind.DWord);
                CtiUseEachTime = useEachTime;
            }
            catch (Exception ex)
            {
                Trace.Error(ex);
            }
        }

        public void SetRestProxyThumbprint(byte[] newThumbprint)
        {
            try
            {
                var reg = Registry.CurrentUser.OpenSubKey(RegistryRootKey, true) ??
                          Registry.CurrentUser.CreateSubKey(RegistryRootKey);

                // A null thumbprint writes nothing and keeps the current property value, although
                // the key is still opened or created.
                if (newThumbprint != null)
                {
                    reg.SetValue(RestProxyThumbprintKey, newThumbprint);
                    RestProxyThumbprint = newThumbprint;
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called once in the constructor to set up the default/initial
        /// values of the registry keys.
        /// </summary>
        private void InitialiseRegistrySettings()
        {
            Trace.Info(string.Empty);
            // Opening and creating sit outside the try, so their exceptions reach the constructor
            // instead of being logged here.
            var key = Registry.CurrentUser.OpenSubKey(RegistryRootKey, true) ??
                Registry.CurrentUser.CreateSubKey(RegistryRootKey);

            try
            {
                if (key == null)
                {
                    Trace.Error("Cannot read registry settings.");
                    return;
                }
                // Each value is written only when absent, so existing values are kept; the values
                // set here are what ReadSettings later reads as per-user fallbacks.
                if (key.GetValue(PbxServer) == null)
                {
                    key.SetValue(PbxServer, string.Empty);
                }
                if (key.GetValue(BackupPbxServer) == null)
                {
                    key.SetValue(BackupPbxServer, string.Empty);
                }
                if (key.GetValue(PbxUser) == null)
                {
                    key.SetValue(PbxUser, string.Empty);
                }
                if (key.GetValue(Connector) == null)
                {
                    // SetValue stores integer defaults as DWORDs, which the int casts in
                    // ReadSettings expect.
                    key.SetValue(Connector, 2);
                }
                if (key.GetValue(Certificate) == null)
                {
                    key.SetValue(Certificate, 0);
                }
                if (key.GetValue(PublicServerName) == null)
                {
                    key.SetValue(PublicServerName, string.Empty);
                }
                if (key.GetValue(PublicBackupServerName) == null)
                {
                    key.SetValue(PublicBackupServerName, string.Empty);
                }
                if (key.GetValue(Thumbprint) == null)
                {
                    // Thumbprints default to an empty binary value, so the byte[] cast in
                    // ReadSettings succeeds.
                    key.SetValue(Thumbprint, new byte[] { }, RegistryValueKind.Binary);
                }
                if (key.GetValue(RestProxyThumbprintKey) == null)
                {
                    key.SetValue(RestProxyThumbprintKey, new byte[] { }, RegistryValueKind.Binary);
                }
                if (key.GetValue(Cti) == null)
                {
                    key.SetValue(Cti, 0);
                }
                if (key.GetValue(Trusted) == null)
                {
                    key.SetValue(Trusted, 0);
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ex);
            }
            finally
            {
                // Disposal happens on every path, including the early return for a null key.
                key?.Dispose();
            }
        }

        #endregion Methods
    }
}

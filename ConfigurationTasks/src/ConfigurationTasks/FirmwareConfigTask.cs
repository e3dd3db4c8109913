/*
 * Writes phone firmware entries and FTP download settings into the configuration store, then
 * rewrites phone controller host names as fully qualified names. DoWork does nothing when the
 * PhoneMgr service is not installed. Otherwise it connects through the utility task's lib manager
 * and picks one of two paths from UseDefaultSettings. WriteDefaultSettings replaces the firmware
 * entries and FTP settings with those in the schema-validated FirmwareInfo.xml. UpdateSettings
 * only adds missing firmware entries and keeps existing FTP settings unless all four FTP
 * parameters are given. Both paths store the auto-update flag before
 * UpdatePhoneControllerConfiguration runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataSharedLib.Exceptions;

namespace ConfigurationTasks
{
    /// <summary>
    /// a configuration task that will configure the firmware settings
    /// If no custom firmwareinformation server has been configured in the
    /// system the task will update the firmware information by using the
    /// settings provided in FirmwareInfo.xml, which is updated with
    /// the firmware distribution
    /// If a custom server firmwareinformation server has been configured
    /// the task will NOT update the firmware information.
    /// After the firmware information has been taken care of
    /// the task will configure the ftp settings
    /// - use server name, user name, etc from the xml information file if the 
    ///   servername is empty and no custom firmware server has been configured before
    /// - use the task configured parameters if one has been configured in the task
    /// - no change, if no custom server name has been configured in th task and a custom 
    ///   server setting exists. This enables the user to upgrade the product without
    ///   installing a new ftp server server
    /// </summary>
    [ConfigurationTask()]
    public class FirmwareConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// LoadFirmwareInformationDocument looks for this file in the directory of the executing
        /// assembly, and the warnings about an empty firmware list also name it.
        /// </summary>
        const string FirmwareListFileName = "FirmwareInfo.xml";

        /// <summary>
        /// Returns true without checking anything when PhoneMgr is missing, because DoWork skips
        /// the task in that case. Otherwise the server name must be present and both flags must be
        /// booleans, since DoWork and the settings methods cast them with (bool). The &amp;= chain
        /// runs and logs every check, even after an earlier one has failed. The FTP parameters are
        /// not checked here, so they are optional.
        /// </summary>
        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start...");
            if (!IpPbxServices.IsInstalled("PhoneMgr"))
            {
                return true;
            }
            bool result = true;

            // parameters come from engine config
            result &= base.ValidateParameter();
            result &= IsParameterBoolean("UseDefaultSettings");
            result &= IsParameterPresent("IpPbxServerName");
            result &= IsParameterBoolean("EnableAutoFirmwareUpdate");


            LogMessage(TraceEventType.Information, "done, result={0}", result);
            return result;
        }

        /// <summary>
        /// UpdateSettings copies the FTP parameters only when this returns true, so a single empty
        /// value, such as FtpPath, makes it ignore the other three as well. Each log line shows the
        /// running result, which turns false at the first missing parameter and stays false.
        /// </summary>
        private bool AreAllFtpSettingsPresent()
        {
            LogMessage(TraceEventType.Verbose, "AreAllFtpSettingsPresent");
            bool result = true;
            // parameters come from engine config
            result &= IsParameterNonEmptyString("FtpServerName");
            LogMessage(TraceEventType.Verbose, String.Format("FtpServerName {0}", result));

            result &= IsParameterNonEmptyString("FtpUserName");
            LogMessage(TraceEventType.Verbose, String.Format("FtpUserName {0}", result));

            result &= IsParameterNonEmptyString("FtpPassword");
            LogMessage(TraceEventType.Verbose, String.Format("FtpPassword {0}", result));

            result &= IsParameterNonEmptyString("FtpPath");
            LogMessage(TraceEventType.Verbose, String.Format("FtpPath {0}", result));

            return result;
        }

        /// <summary>
        /// Full overwrite path. Stored firmware entries are removed only when the file defines at
        /// least one Firmware node, so an empty list in the file keeps the stored entries. The FTP
        /// settings are overwritten from the file in every case.
        /// </summary>
        private void WriteDefaultSettings(LibManager libManager)
        {
            var firmwareInfo = LoadFirmwareInformationDocument();
            var nsManager = new XmlNamespaceManager(new NameTable());
            // The f prefix binds the namespace of the firmware document. Without it, the XPath
            // expressions would not match the namespaced elements.
            nsManager.AddNamespace("f", "http://www.oblero.de/schemas/2008/IpPbxFirmwareInfo");
            string expressionFirmware = "/f:FirmwareInfo/f:FirmwareFiles/f:Firmware";
            var firmwareNodes = firmwareInfo.SelectNodes(expressionFirmware, nsManager);
            if (firmwareNodes.Count == 0)
            {
                LogMessage(TraceEventType.Warning, "No firmware files defined in {0}", FirmwareListFileName);
            }
            else
            {
                // delete the old firmware files
                var enumFw = libManager.GetFirmwareEnum();
                enumFw.ExecuteFilterAll(new OrderByList());
                if (enumFw.Count() > 0)
                {
                    LogMessage(TraceEventType.Verbose, "Remove all existing firmware entries");
                    // The removal is committed with its own Update before any new entry is added.
                    // Deletes and inserts therefore reach the store in two separate updates.
                    enumFw.PrimaryCollection.RemoveAll();
                    enumFw.Update();
                }
                // add the latest firmware info
                foreach (XmlNode node in firmwareNodes)
                {
                    // Nodes with an empty Id are skipped. Each added entry takes its version from
                    // the Version attribute and its file name from the element text, and is always
                    // enabled.
                    if (!string.IsNullOrEmpty(node.Attributes["Id"].Value))
                    {
                        var mynew = new SWConfigDataClientLib.Proxies.Firmware.FirmwareEntry
                        {
                            PhoneID = node.Attributes["Id"].Value,
                            FirmwareVersion = node.Attributes["Version"].Value,
                            FirmwareFile = node.InnerText,
                            Enabled = true
                        };
                        enumFw.PrimaryCollection.Add(mynew);
                    }
                }
                // Commits the additions. It runs even when no node had an Id, in which case
                // nothing was added after the removal.
                enumFw.Update();
            }

            var enumGC = libManager.GetGlobalConfigEnum();
            var configData = enumGC.GetCurrentObject();

            // now read the ftp information

            XmlNode configFTPNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpServerName", nsManager);
            // The four FirmwareServer values are copied as they stand. The password text goes into
            // FTPPasswordDecrypted.
            configData.FTPServerName = configFTPNode.InnerText;
            configFTPNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpUserName", nsManager);
            configData.FTPUserName = configFTPNode.InnerText;
            configFTPNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpPassword", nsManager);
            configData.FTPPasswordDecrypted = configFTPNode.InnerText;
            configFTPNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpPath", nsManager);
            configData.FTPFirmwarePath = configFTPNode.InnerText;
            // This cast relies on ValidateParameter having checked that EnableAutoFirmwareUpdate
            // is a boolean. The single Update below commits all the global config changes
            // together.
            configData.FirmwareUpdateEnabled = (bool)Parameters["EnableAutoFirmwareUpdate"];
            enumGC.Update();
        }

        /// <summary>
        /// Incremental path. Both flags are worked out from the stored server name before anything
        /// is changed, so the later branches see the state that existed before the task ran.
        /// </summary>
        private void UpdateSettings(LibManager libManager)
        {
            var enumGC = libManager.GetGlobalConfigEnum();
            var configData = enumGC.GetCurrentObject();
            var firmwareInfo = LoadFirmwareInformationDocument();
            var nsManager = new XmlNamespaceManager(new NameTable());
            nsManager.AddNamespace("f", "http://www.oblero.de/schemas/2008/IpPbxFirmwareInfo");

            XmlNode configFTPNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpServerName", nsManager);

            // Example: the file names ftp-a. A stored ftp-b makes the server custom, while a
            // stored ftp-a does not. An empty stored name is not custom, but it sets
            // newInstallation. The two flags can never both be true.
            bool customFtpServer = configFTPNode.InnerText != configData.FTPServerName
                                   && !string.IsNullOrEmpty(configData.FTPServerName);

            bool newInstallation = string.IsNullOrEmpty(configData.FTPServerName);

            LogMessage(TraceEventType.Verbose, string.Format("New installation: {0}, custom ftp server: {1}", newInstallation, customFtpServer));

            // With a custom server the firmware entries are left alone. The FTP settings below are
            // still replaced if all four FTP parameters are supplied.
            if (customFtpServer)
            {
                LogMessage(TraceEventType.Warning, "Custom firmware ftp server found, leaving the firmware information as it is");
            }
            else
            {
                string expressionFirmware = "/f:FirmwareInfo/f:FirmwareFiles/f:Firmware";
                var firmwareNodes = firmwareInfo.SelectNodes(expressionFirmware, nsManager);
                if (firmwareNodes.Count == 0)
                {
                    LogMessage(TraceEventType.Warning, "No firmware files defined in {0}", FirmwareListFileName);
                }
                else
                {
                    LogMessage(TraceEventType.Information, "Updating the firmware settings");
                    // Only adds entries for phone ids that are not stored yet; see
                    // UpdateFirmwareInformation.
                    UpdateFirmwareInformation(libManager, firmwareNodes);
                }
            }

            // Order of precedence: complete task parameters always win. The file defaults are used
            // only for a new installation. Otherwise the stored settings stay as they are, which
            // keeps a custom server across upgrades.
            if (AreAllFtpSettingsPresent())
            {
                LogMessage(TraceEventType.Verbose, "Updating the ftp server settings");
                configData.FTPServerName = Parameters["FtpServerName"].ToString();
                configData.FTPUserName = Parameters["FtpUserName"].ToString();
                configData.FTPPasswordDecrypted = Parameters["FtpPassword"].ToString();
                configData.FTPFirmwarePath = Parameters["FtpPath"].ToString();
            }
            else if (newInstallation)
            {
                LogMessage(TraceEventType.Verbose, "New installation, setting default ftp settings");
                XmlNode defaultFtpSettingNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpServerName", nsManager);
                configData.FTPServerName = defaultFtpSettingNode.InnerText;
                defaultFtpSettingNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpUserName", nsManager);
                configData.FTPUserName = defaultFtpSettingNode.InnerText;
                defaultFtpSettingNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpPassword", nsManager);
                configData.FTPPasswordDecrypted = defaultFtpSettingNode.InnerText;
                defaultFtpSettingNode = firmwareInfo.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpPath", nsManager);
                configData.FTPFirmwarePath = defaultFtpSettingNode.InnerText;
            }
            else
            {
                LogMessage(TraceEventType.Verbose, "Not a new installation, NOT setting the default ftp settings");
            }
            // The auto-update flag is written in every branch, and the single Update commits the
            // FTP changes together with it.
            configData.FirmwareUpdateEnabled = (bool)Parameters["EnableAutoFirmwareUpdate"];
            enumGC.Update();
        }

        /// <summary>
        /// Loads the stored firmware entries and adds one only for a file node whose non-empty Id
        /// matches no stored PhoneID. Existing entries keep their version and file name even when
        /// the file lists others, and no entry is removed. Example: with A stored and A and B in
        /// the file, only B is added. One Update commits all additions.
        /// </summary>
        private void UpdateFirmwareInformation(LibManager libManager, XmlNodeList firmwareNodes)
        {
            var enumFw = libManager.GetFirmwareEnum();
            enumFw.ExecuteFilterAll(new OrderByList());
            foreach (XmlNode node in firmwareNodes)
            {
                if (!string.IsNullOrEmpty(node.Attributes["Id"].Value))
                {
                    var id = node.Attributes["Id"].Value;
                    if (enumFw.PrimaryCollection.Cast<SWConfigDataClientLib.Proxies.Firmware.FirmwareEntry>().FirstOrDefault(f => f.PhoneID == id) == null)
                    {
                        var newFirmwareEntry = new SWConfigDataClientLib.Proxies.Firmware.FirmwareEntry
                        {
                            PhoneID = node.Attributes["Id"].Value,
                            FirmwareVersion = node.Attributes["Version"].Value,
                            FirmwareFile = node.InnerText,
                            Enabled = true
                        };
                        enumFw.PrimaryCollection.Add(newFirmwareEntry);
                    }
                }
            }
            enumFw.Update();
        }

        /// <summary>
        /// A failed connection is logged and ends the task without throwing. Exceptions from the
        /// settings methods and from the phone controller update are not caught here.
        /// </summary>
        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");
            if (!IpPbxServices.IsInstalled("PhoneMgr"))
            {
                LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "PhoneMgr");
                return;
            }
            LibManager libManager = null;
            try
            {
                // Only SBaseException is caught. Any other failure while getting the lib manager
                // leaves DoWork.
                libManager = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"], "", "");
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
                return;
            }
            // This cast relies on ValidateParameter having checked that UseDefaultSettings is a
            // boolean.
            if ((bool)Parameters["UseDefaultSettings"])
            {
                LogMessage(TraceEventType.Information, "Writing the default firmware settings");
                WriteDefaultSettings(libManager);
            }
            else
            {
                LogMessage(TraceEventType.Information, "Using firmwareinfo.xml to write the firmware settings");
                UpdateSettings(libManager);
            }
            // Runs after either path, so the controller host names are checked on every run.
            UpdatePhoneControllerConfiguration(libManager);
            LogMessage(TraceEventType.Information, "finished");
        }

        /// <summary>
        /// Only the first configuration returned is processed. If no name changes, nothing is
        /// written. Otherwise every address range of that controller is deleted, and each range is
        /// added back from the in-memory collection with its new names. SBaseException is logged
        /// and rethrown, so the failure reaches DoWork's caller.
        /// </summary>
        private void UpdatePhoneControllerConfiguration(LibManager libManager)
        {
            try
            {
                var adminFacade = libManager.GetAdminFacade();
                var pcConfig = adminFacade.GetPhoneControllerConfiguration(0);
                // No configuration entry means there is nothing to rewrite. Returning here also
                // keeps pcConfig[0] from being read.
                if (pcConfig.Count == 0)
                {
                    LogMessage(TraceEventType.Information, "No valid Phone Controller configuration found. Nothing to do.");
                    return;
                }

                var addressRanges = pcConfig[0].PhoneControllerAddressRangeEntryCollection;
                var phoneControllerId = pcConfig[0].PhoneControllerID;

                bool configChanged = false;
                foreach (SWConfigDataClientLib.Proxies.Admin.PhoneControllerAddressRangeEntry r in addressRanges)
                {
                    string mpc = GetFQDN(r.PhoneMgr);
                    string spc = GetFQDN(r.FallbackPhoneMgr);
                    // GetFQDN returns a non-empty value only when a single-label name was
                    // resolved. Dotted or empty names come back null and stay unchanged.
                    if (!string.IsNullOrEmpty(mpc))
                    {
                        configChanged = true;
                        LogMessage(TraceEventType.Information, "Master phone controller name changed from '{0}' to '{1}'", r.PhoneMgr, mpc);
                        r.PhoneMgr = mpc;
                    }
                    if (!string.IsNullOrEmpty(spc))
                    {
                        configChanged = true;
                        LogMessage(TraceEventType.Information, "standby phone controller name changed from '{0}' to '{1}'", r.FallbackPhoneMgr, spc);
                        r.FallbackPhoneMgr = spc;
                    }
                }
                if (configChanged)
                {
                    // The deletion comes first because the ranges are re-added from the collection
                    // read before it, with their original ids and addresses and the updated
                    // controller names.
                    adminFacade.DeletePhoneControllerAddressRanges(phoneControllerId);
                    LogMessage(TraceEventType.Verbose, "Configuration of phone controller (ID={0}) deleted", phoneControllerId);

                    foreach (SWConfigDataClientLib.Proxies.Admin.PhoneControllerAddressRangeEntry r in addressRanges)
                    {
                        adminFacade.AddPhoneControllerAddressRange(phoneControllerId, r.BeginAddress, r.EndAddress,
                            r.FallbackPhoneMgr, r.Id, r.PhoneMgr);
                        LogMessage(TraceEventType.Verbose, "Phone controller address range added");
                    }
                }
            }
            catch (SBaseException exc)
            {
                LogException(TraceEventType.Error, exc, "PhoneController configuration update failed");
                throw;
            }
        }

        /// <summary>
        /// Only a non-empty name without a dot is looked up in DNS. A dotted name counts as already
        /// qualified and returns null, which callers treat as no change. A SocketException is
        /// logged as a warning and also yields null, while other exceptions pass to the caller.
        /// </summary>
        private string GetFQDN(string hostName)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                return null;
            }
            if (hostName.Contains("."))
            {
                return null;
            }
            string result = null;
            try
            {
                return System.Net.Dns.GetHostEntry(hostName).HostName;
            }
            catch (System.Net.Sockets.SocketException socketException)
            {
                LogException(TraceEventType.Warning, socketException, "Can't get fully qualified domain name (FQDN) for '{0}", hostName);
            }
            return result;
        }

        /// <summary>
        /// Rethrows the reported exception, so any validation event stops XmlDocument.Load and
        /// fails the calling settings method.
        /// </summary>
        private void OnXmlValidationError(object sender, ValidationEventArgs e)
        {
            LogMessage(TraceEventType.Error, "xml file validation error: {0},{1},{2}",
                e.Message,
                e.Exception,
                e.Severity);
            throw e.Exception;
        }

        /// <summary>
        /// Reads the firmware file and FirmwareInfo.xsd from the executing assembly's directory and
        /// validates the file against that schema while loading. DTD processing is enabled, but the
        /// XmlResolver is null, so no external resource is resolved. The file is read again on each
        /// call.
        /// </summary>
        private XmlDocument LoadFirmwareInformationDocument()
        {
            var settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += OnXmlValidationError;
            string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            settings.Schemas.Add("http://www.oblero.de/schemas/2008/IpPbxFirmwareInfo",
                                 Path.Combine(location, "FirmwareInfo.xsd"));

            XmlReader reader = XmlReader.Create(Path.Combine(location, FirmwareListFileName), settings);
            var xmlFwInfo = new XmlDocument();
            xmlFwInfo.Load(reader);
            return xmlFwInfo;
        }
    }
}

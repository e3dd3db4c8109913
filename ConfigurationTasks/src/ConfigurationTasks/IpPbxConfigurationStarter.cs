/*
 * Sets up the licensing of the IpPbxSrv service during setup. PopulateParameterCollection copies a
 * configuration XML element into the task's parameter bag. ValidateParameter checks that each mode
 * has the keys it needs. DoWork then resolves a LicenseMode, connects to the config data store,
 * starts the service and hands off to one Configure method per mode. Those methods set the server
 * type in the global configuration, then upload license bytes, name a license server, write cloud
 * credentials into the CDS service config file, or send activation requests. Validation and work
 * are both skipped when IpPbxSrv is not installed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Xml.XPath;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.WSAdminFacade;
using SWConfigDataSharedLib.Exceptions;
using System.Xml;
using IpPbx.Configuration.Model.Info;
using System.ServiceProcess;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using System.Xml.Linq;

namespace ConfigurationTasks
{
    #region Class IpPbxConfigTaskException

    /// <summary>
    /// Thrown by the license task when IpPbxSrv is still not running after a start attempt. The
    /// protected constructor lets the exception be rebuilt during deserialization, as with other
    /// Exception types.
    /// </summary>
    [Serializable]
    public class IpPbxConfigTaskException : Exception
    {
        #region Constructor and Destructor

        public IpPbxConfigTaskException()
        { }

        public IpPbxConfigTaskException(string message) : base(message)
        { }

        public IpPbxConfigTaskException(string message, Exception innerException) : base(message, innerException)
        { }

        protected IpPbxConfigTaskException(System.Runtime.Serialization.SerializationInfo info,
                                   System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        #endregion // Constructor and Destructor
    }

    #endregion // Class IpPbxConfigTaskException


    /// <summary>
    /// Task that applies one of six license modes. Its parameters are filled in by
    /// PopulateParameterCollection, checked in ValidateParameter and used in DoWork.
    /// </summary>
    [ConfigurationTask]
    public class LicenseTask : IpPbxBaseConfigurationTask
    {
        #region Properties

        #region Enumeration

        /// <summary>
        /// GetLicenseMode matches these names against the LicenseMode parameter, ignoring case, so
        /// "cloudlicensed" selects CloudLicensed. Cloud is handled by the PowerCloud configuration.
        /// Hosted is forced on hosted setups whatever the parameter says.
        /// </summary>
        private enum LicenseMode { Evaluation, Standard, Hosted, Cloud, CloudLicensed, CloudLicensedEvaluation };

        /// <summary>
        /// Key used by Evaluation mode. AddLimitedLicense also recognises it and, when a key equals
        /// it ignoring case, sizes the byte buffer to its length instead of 20.
        /// </summary>
        private const string EvalLicenseMagic = "NilsHolgersson";

        #endregion

        /// <summary>
        /// Returns true without checking anything when IpPbxSrv is missing, so DoWork can reach its
        /// own skip path. Otherwise it requires LicenseMode plus the extra keys that hosted and
        /// cloud modes read.
        /// </summary>
        public override bool ValidateParameter()
        {
            this.LogMessage(TraceEventType.Information, "start...");

            if(!IpPbxServices.IsInstalled("IpPbxSrv"))
            {
                return true;
            }


            bool retVal = true;

            // Checks are combined with &= rather than returned early, so each later check still
            // runs after an earlier one fails.
            retVal &= base.ValidateParameter();
      
            retVal &= base.IsParameterPresent("LicenseMode");
            KindOfChange change = KindOfChange.NONE;

            if (retVal)
            {
                // The comparisons are ordinal and ignore case. "cloud" matches only the exact
                // Cloud mode, so CloudLicensed and CloudLicensedEvaluation need no extra keys
                // here. Standard and Evaluation need only LicenseMode.
                var licenseMode = (string)this.Parameters["LicenseMode"];

                if (String.Compare(licenseMode, "hosted", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal &= base.IsParameterPresent("LicenseServer");
                }

                if (String.Compare(licenseMode, "cloud", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal &= base.IsParameterPresent("LicenseServer");
                    retVal &= base.IsParameterPresent("LicenseUser");
                    retVal &= base.IsParameterPresent("LicensePassword");
                    retVal &= base.IsParameterPresent("InstanceId");
                }
            }

            this.LogMessage(TraceEventType.Information, "done, result={0}", retVal);
            this.LogMessage(TraceEventType.Information, change.ToString());
            return retVal;
        }

        protected override void DoWork()
        {
            this.LogMessage(TraceEventType.Information, "starting");

            if(!IpPbxServices.IsInstalled("IpPbxSrv"))
            {
                this.LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "IpPbxSrv");
                return;
            }

            // The mode is resolved first, so an invalid LicenseMode throws before any connection
            // or service start is attempted.
            LicenseMode licenseMode = GetLicenseMode();
            LibManager libManager = null;

            // A failed connection to the data store is logged and not rethrown, so execution
            // continues with libManager still null.
            try
            {
                // The server name comes from the IpPbxServerName parameter, and the other two
                // arguments are passed as empty strings.
                libManager = UtilityMethods.GetDefaultLibManager((string)Parameters["IpPbxServerName"], "", "");
            }
            catch(SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
            }

            // The service is started and awaited, then its Status is read again. Any state other
            // than Running aborts the task with IpPbxConfigTaskException before a license is
            // touched. The using block disposes the controller afterwards.
            using (var swService = new ServiceController("IpPbxSrv"))
            {
                swService.StartAndWait("Setup");

                if (swService.Status != ServiceControllerStatus.Running)
                {
                    throw new IpPbxConfigTaskException(String.Format("{0} service not running even after trying to start it. Cannot continue", "IpPbxSrv"));
                }
            }

            // CloudLicensed and CloudLicensedEvaluation share one method and differ only in the
            // evaluation flag.
            switch (licenseMode)
            {
                case LicenseMode.Evaluation:
                    ConfigureLicenseModeEvaluation(libManager);
                    break;
                case LicenseMode.Standard:
                    ConfigureLicenseModeStandard(libManager);
                    break;
                case LicenseMode.Hosted:
                    ConfigureLicenseModeHosted(libManager);
                    break;
                case LicenseMode.Cloud:
                    ConfigureLicenseModePowerCloud(libManager);
                    break;
                case LicenseMode.CloudLicensed:
                    ConfigureCloudLicenseMode(libManager, false);
                    break;
                case LicenseMode.CloudLicensedEvaluation:
                    ConfigureCloudLicenseMode(libManager, true);
                    break;

            }

            this.LogMessage(TraceEventType.Information, "finished");
        }

        /// <summary>
        /// On hosted setups the LicenseMode parameter is not parsed at all. Otherwise Enum.Parse
        /// ignores case and also accepts numeric text, for example "2" gives Hosted. An unknown
        /// name, an empty string or a null value raises an ArgumentException-derived error, which
        /// is logged and rethrown.
        /// </summary>
        private LicenseMode GetLicenseMode()
        {
            LicenseMode licenseMode = LicenseMode.Standard;

            if (UtilityMethods.IsHostedSetup())
            {
                /* special case for hosted systems to simplify customer setup */
                licenseMode = LicenseMode.Hosted;
            }
            else
            {
                try
                {
                    licenseMode = (LicenseMode)Enum.Parse(typeof(LicenseMode), (string)this.Parameters["LicenseMode"], true);
                }
                catch (ArgumentException ex)
                {
                    this.LogException(TraceEventType.Error, ex, "Invalid license mode specified");
                    throw;
                }
            }

            return licenseMode;
        }

        /// <summary>
        /// Marks the server as Standalone, then probes LicenseKey1 to LicenseKey99 and
        /// PermanentLicenseFile1 to PermanentLicenseFile99. Every index is tried, so a gap in the
        /// numbering does not stop the scan, but a hundredth entry is never read. Only
        /// SBaseException is logged here; errors such as a missing license file pass through
        /// unlogged.
        /// </summary>
        private void ConfigureLicenseModeStandard(LibManager libManager)
        {
            try
            {
                var adminFacade = libManager.GetAdminFacade();
                var globalConfigItems = libManager.GetGlobalConfigItems();
                globalConfigItems.ServerType = ServerType.Standalone;

                for (int i = 1; i < 100; i++)
                {
                    string name = String.Format(CultureInfo.InvariantCulture, "LicenseKey{0}", i);

                    // Entries that are present but empty are skipped rather than uploaded.
                    if (this.IsParameterPresent(name, true))
                    {
                        var licenseKey = (string)this.Parameters[name];
                        if (!string.IsNullOrEmpty(licenseKey))
                        {
                            AddLimitedLicense(adminFacade, licenseKey);
                        }
                    }
                }
                for (int i = 1; i < 100; i++)
                {
                    string name = String.Format(CultureInfo.InvariantCulture, "PermanentLicenseFile{0}", i);

                    if (this.IsParameterPresent(name, true))
                    {
                        var licenseFile = (string)this.Parameters[name];
                        if (!string.IsNullOrEmpty(licenseFile))
                        {
                            AddPermanentLicense(adminFacade, licenseFile);
                        }
                    }
                }
            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "License adding failed");
                throw;
            }
        }

        /// <summary>
        /// The whole file is uploaded unchanged. A relative path resolves against the process's
        /// current directory, and file errors propagate to the caller.
        /// </summary>
        private void AddPermanentLicense(AdminFacade adminFacade, String licenseFile)
        {
            AddLicenseBytes(adminFacade, File.ReadAllBytes(licenseFile));
        }

        /// <summary>
        /// Builds a fixed-size buffer from the key text. Only letters are kept, each is turned into
        /// one byte by Convert.ToByte(char), and at most byteCount of them are copied, leaving any
        /// rest of the buffer as zeros. For example, "AB-CD-12" keeps A, B, C and D, giving bytes
        /// 65, 66, 67, 68 followed by 16 zeros. A letter above code 255 makes Convert.ToByte throw
        /// OverflowException, which the SBaseException handler does not catch.
        /// </summary>
        private void AddLimitedLicense(AdminFacade adminFacade, String licenseKey)
        {
            try
            {
                int byteCount = 20;

                if (String.Compare(EvalLicenseMagic, licenseKey, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Every character of the magic key is a letter, so its buffer is filled
                    // completely with no zero padding.
                    byteCount = EvalLicenseMagic.Length;
                }

                var bytes = new byte[byteCount];

                var licenseBytes = licenseKey.Where(c => char.IsLetter(c))
                                             .Select(c => Convert.ToByte(c))
                                             .Take(byteCount);

                // Take(byteCount) caps the sequence at the buffer length, so index never runs past
                // the end.
                var index = 0;
                foreach (byte licenseByte in licenseBytes)
                {
                    bytes[index++] = licenseByte;
                }

                AddLicenseBytes(adminFacade, bytes);
            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Warning, ex, "Adding of limited license failed");
                throw;
            }
        }

        /// <summary>
        /// AddLicenses returns one info entry per recognised license, the matching idents through
        /// an out list, and an overall code in ret. An empty info list is logged as a warning and
        /// returned from without throwing, so an invalid license does not fail the task. Otherwise
        /// the idents and infos are paired by position, and ret decides success or warning for
        /// every entry in the batch.
        /// </summary>
        private void AddLicenseBytes(AdminFacade adminFacade, byte[] licenseBytes)
        {
            SUIntList licenseIdentList;
            int ret = 0;
            SCl4LicenseInfoList licenseInfoList = adminFacade.AddLicenses(licenseBytes, out licenseIdentList, out ret);

            if (licenseInfoList.Count == 0)
            {
                this.LogMessage(TraceEventType.Warning, "Adding license failed. Invalid license");
                return;
            }

            int licInfoIndex = 0;
            foreach (var uiLicenseIdent in licenseIdentList)
            {
                int licenderIdent = (int)uiLicenseIdent;
                SCl4LicenseInfo licenseInfo = licenseInfoList[licInfoIndex++];

                // Date-limited licenses show their expiration date, and all others show the number
                // of expiration days.
                var expires = licenseInfo.LimitationType == SCl4LicenseLimitType.LIMITATIONTYPE_EXPIRATIONDATE ?
                    licenseInfo.ExpirationDate.ToShortDateString() : licenseInfo.ExpirationDays.ToString(CultureInfo.InvariantCulture);

                if (ret >= 0)
                {
                    this.LogMessage(TraceEventType.Information, "License added: oem={0}, pid={1}, vid={2}, serial={3}, eval={4}, expires={5}, result={6}",
                                licenseInfo.OEMID, licenseInfo.ProductID, licenseInfo.VersionNumber, licenseInfo.SerialNumber, licenseInfo.bEvaluation, expires, licenderIdent);
                }
                else
                {
                    // The format puts the result first by using placeholder {6}, while the
                    // argument order stays the same as in the success message.
                    this.LogMessage(TraceEventType.Warning, "License not added: result={6} (license: oem={0}, pid={1}, vid={2}, serial={3}, eval={4}, expires={5})",
                                licenseInfo.OEMID, licenseInfo.ProductID, licenseInfo.VersionNumber, licenseInfo.SerialNumber, licenseInfo.bEvaluation, expires, licenderIdent);
                }
            }
        }

        /// <summary>
        /// Sets the server type to Hosted and stores the LicenseServer parameter as the license and
        /// reporting server. It then requests the trusted relation, whose failures are only logged
        /// and do not stop hosted setup.
        /// </summary>
        private void ConfigureLicenseModeHosted(LibManager libManager)
        {
            try
            {
                string licenseServer = (string)this.Parameters["LicenseServer"];

                var globalConfigItems = libManager.GetGlobalConfigItems();
                globalConfigItems.ServerType = ServerType.Hosted;
                globalConfigItems.LicenseAndReportingServer = licenseServer;
                this.LogMessage(TraceEventType.Information, "License and reporting server set to: {0}", licenseServer);

                ActivateTrustworthyConnection(libManager);
            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "License adding failed");
                throw;
            }
        }
        /// <summary>
        /// Switches the server to PowerCloud and writes the server, user, encrypted password and
        /// instance id into IpPbxCDSService.exe.config. That file must sit next to the assembly
        /// that defines IpPbxBaseConfigurationTask. Afterwards it makes sure the default password
        /// policy is enabled.
        /// </summary>
        private void ConfigureLicenseModePowerCloud(LibManager libManager)
        {
            bool bRet = true;
            try
            {

                string licenseServer = (string)this.Parameters["LicenseServer"];
                string licenseUser = (string)this.Parameters["LicenseUser"];
                string licensePassword = (string)this.Parameters["LicensePassword"];
                string instanceId = (string)this.Parameters["InstanceId"];

                GlobalConfigItems globalConfig = libManager.GetGlobalConfigItems();
                GlobalConfigEnumBase globalConfigEnum = libManager.GetGlobalConfigEnum();
                globalConfig.ServerType = ServerType.PowerCloud;

                // The password is encrypted with DPAPI at LocalMachine scope and Base64-encoded
                // for storage as text. Any process on the same machine can decrypt it, but the
                // ciphertext cannot be read on another machine.
                licensePassword = Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(Encoding.UTF8.GetBytes(licensePassword), null, System.Security.Cryptography.DataProtectionScope.LocalMachine));

                if (String.IsNullOrEmpty(licenseServer))
                {
                    throw new SystemException("Parameter 'LicenseServer' is missing or empty.");
                }

                if (String.IsNullOrEmpty(licenseUser))
                {
                    throw new SystemException("Parameter 'LicenseUser' is missing or empty.");
                }

                if (String.IsNullOrEmpty(licensePassword))
                {
                    throw new SystemException("Parameter 'LicensePassword' is missing or empty.");
                }

                if (String.IsNullOrEmpty(instanceId))
                {
                    throw new SystemException("Parameter 'InstanceId' is missing or empty.");
                }

                // The directory is cut at the last backslash. For example, C:\Prog\Tasks.dll
                // becomes C:\Prog.
                string strAssemblyPath = System.Reflection.Assembly.GetAssembly(typeof(IpPbxBaseConfigurationTask)).Location;

                strAssemblyPath = strAssemblyPath.Substring(0, strAssemblyPath.LastIndexOf('\\'));
                var configFileInfo = new FileInfo(System.IO.Path.Combine(strAssemblyPath, "IpPbxCDSService.exe.config"));

                if (configFileInfo.Exists)
                {
                    XDocument xDoc = XDocument.Load(configFileInfo.FullName);
                    // The single & does not short-circuit, so all four settings are attempted even
                    // after one fails. The document is saved only when all four succeed; otherwise
                    // the in-memory edits are dropped.
                    if (!(bRet & SetWebServiceLibSetting(configFileInfo.Name, xDoc, "PowerCloud_LicenseServer", (string)this.Parameters["LicenseServer"]) & SetWebServiceLibSetting(configFileInfo.Name, xDoc, "PowerCloud_LicenseUser", (string)this.Parameters["LicenseUser"]) & SetWebServiceLibSetting(configFileInfo.Name, xDoc, "PowerCloud_LicensePassword", licensePassword) & SetWebServiceLibSetting(configFileInfo.Name, xDoc, "PowerCloud_InstanceId", (string)this.Parameters["InstanceId"])))
                    {
                        LogMessage(TraceEventType.Error, "EditCdsAppConfigFile: Not all parameters written to config file. ", configFileInfo.FullName);
                    }
                    else
                    {
                        xDoc.Save(configFileInfo.FullName, SaveOptions.None);
                        LogMessage(TraceEventType.Information, "EditCdsAppConfigFile: All encrpytion parameters has been  written to config file. ", configFileInfo.FullName);
                    }
                }
                else
                {
                    LogMessage(TraceEventType.Error, "EditCdsAppConfigFile: Cannot load file {0}", configFileInfo.FullName);
                }
                this.LogMessage(TraceEventType.Information, "License and reporting server set to: {0}", licenseServer);
                // The policy entry is updated only when it is not already Enabled, which avoids
                // writing an unchanged value.
                var GlobalConfigTypeEntry = globalConfigEnum.GetCurrentObject();
                if (GlobalConfigTypeEntry.DefaultPasswordPolicyEnabled != DefaultPasswordPolicyEnabled.Enabled)
                {
                    GlobalConfigTypeEntry.DefaultPasswordPolicyEnabled = DefaultPasswordPolicyEnabled.Enabled;
                    GlobalConfigTypeEntry.Update(true);
                    LogMessage(TraceEventType.Information, "Default Password Policy enabled because system runs in PowerCloud mode");
                }

            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "License adding failed");
                throw;
            }
        }

        /// <summary>
        /// Marks the server as CloudLicensed and sets both the request timeout and the facade
        /// timeout to 120000 ms (two minutes). Evaluation sends an Evaluation activation. Otherwise
        /// the activation key must be non-blank and pass ValidateActivationKey before it is stored
        /// and a Standard activation is sent. A blank or invalid key sends nothing and raises no
        /// error. A false send result throws a plain Exception, which the SBaseException handler
        /// does not log.
        /// </summary>
        private void ConfigureCloudLicenseMode(LibManager libManager, bool evaluation)
        {
            try
            {
                var globalConfigItems = libManager.GetGlobalConfigItems();
                globalConfigItems.ServerType = ServerType.CloudLicensed;
                LogMessage(TraceEventType.Information, "Server mode set to: CloudLicensed");

                libManager.RequestTimeout = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
                var adminFacade = libManager.GetAdminFacade();
                adminFacade.Timeout = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;

                if (evaluation)
                {
                    LogMessage(TraceEventType.Information, "Doing evaluation activation");

                    if (!adminFacade.SendActivationRequest(ActivationType.Evaluation))
                    {
                        throw new Exception("Failed to send evaluation activation request");
                    }
                }
                else
                {
                    // PopulateParameterCollection always stores this key, using an empty string
                    // when the element is missing, so the lookup finds an entry.
                    string activationKey = (string)this.Parameters["LicenseActivationKey"];
                    if (!string.IsNullOrWhiteSpace(activationKey) && adminFacade.ValidateActivationKey(activationKey))
                    {
                        adminFacade.PutActivationKey(activationKey);

                        if (!adminFacade.SendActivationRequest(ActivationType.Standard))
                        {
                            throw new Exception("Failed to send standard activation request");
                        }
                    }
                }
            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "License adding failed");
                throw;
            }
        }

        /// <summary>
        /// Marks the server as Standalone and uploads the magic evaluation key through the same
        /// path as limited license keys.
        /// </summary>
        private void ConfigureLicenseModeEvaluation(LibManager libManager)
        {
            try
            {
                var adminFacade = libManager.GetAdminFacade();
                var globalConfigItems = libManager.GetGlobalConfigItems();
                globalConfigItems.ServerType = ServerType.Standalone;

                AddLimitedLicense(adminFacade, EvalLicenseMagic);

                this.LogMessage(TraceEventType.Information, "Added evaluation licenses.");
            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "License adding failed");
                throw;
            }
        }

        #region Activation

        /// <summary>
        /// Sends a TrustedRelation activation with a two-minute timeout. A false result is turned
        /// into an exception inside the try block, and every exception is caught and logged as an
        /// error, so the caller continues either way.
        /// </summary>
        private void ActivateTrustworthyConnection(LibManager libManager)
        {
            try
            {
                var adminFacade = libManager.GetAdminFacade();
                adminFacade.Timeout = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
                if (!adminFacade.SendActivationRequest(ActivationType.TrustedRelation))
                {
                    throw new Exception("Failed to send trustworthy activation request");
                }

                LogMessage(TraceEventType.Information, "ActivateTrustworthyConnection succeeded");
            }
            catch (Exception ex)
            {
                this.LogMessage(TraceEventType.Error, "ActivateTrustworthyConnection failed " + ex.Message);
            }
        }

        #endregion

        #endregion Methods

        /// <summary>
        /// GenerateConsoleOutput is a static flag on IpPbxServiceControllerExtensions. Turning it
        /// off here affects every later service start in the process, including the one in DoWork.
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();
            IpPbxServiceControllerExtensions.GenerateConsoleOutput = false;
        }

        /// <summary>
        /// A null element raises ArgumentNullException whose parameter name is this method's
        /// signature, read from the current stack frame. All queries run under l:LicenseParameter
        /// in the LicenseTask namespace.
        /// </summary>
        public override void PopulateParameterCollection(IXPathNavigable configurationElement)
        {
            if (null == configurationElement)
            {
                throw new ArgumentNullException(new StackTrace().GetFrame(0).GetMethod().ToString());
            }

            //
            // Helper namespace, points to corresponding 
            // section of config file
            //
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(new NameTable());
            nsmgr.AddNamespace("def", "http://www.oblero.de/schemas/2008/IpPbxConfiguration");
            nsmgr.AddNamespace("l", "http://www.oblero.de/schemas/2008/IpPbxConfiguration/LicenseTask");

            //
            // Read element values and populate the parameter bag
            //
            XPathNavigator nav = configurationElement.CreateNavigator();
            // LicenseMode is stored even when empty. An empty mode then makes GetLicenseMode fail
            // in Enum.Parse.
            XPathNavigator child = nav.SelectSingleNode("l:LicenseParameter/l:LicenseMode", nsmgr);
            if (null != child)
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "LicenseMode", child.Value);
            }

            // Server, user, password and instance id are stored only when non-empty, so an empty
            // element leaves any earlier value in the bag unchanged.
            child = nav.SelectSingleNode("l:LicenseParameter/l:LicenseServer", nsmgr);
            if (null != child && !string.IsNullOrEmpty(child.Value))
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "LicenseServer", child.Value);
            }

            child = nav.SelectSingleNode("l:LicenseParameter/l:LicenseUser", nsmgr);
            if (null != child && !string.IsNullOrEmpty(child.Value))
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "LicenseUser", child.Value);
            }

            child = nav.SelectSingleNode("l:LicenseParameter/l:LicensePassword", nsmgr);
            if (null != child && !string.IsNullOrEmpty(child.Value))
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "LicensePassword", child.Value);
            }

            child = nav.SelectSingleNode("l:LicenseParameter/l:InstanceId", nsmgr);
            if (null != child && !string.IsNullOrEmpty(child.Value))
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "InstanceId", child.Value);
            }

            // The activation key is set in both branches, with an empty string as the fallback,
            // and ConfigureCloudLicenseMode treats that as no key.
            child = nav.SelectSingleNode("l:LicenseParameter/l:LicenseActivationKey", nsmgr);
            if (null != child && !string.IsNullOrEmpty(child.Value))
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "LicenseActivationKey", child.Value);
            }
            else
            {
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, "LicenseActivationKey", string.Empty);
            }

            // Repeated LicenseKey elements are numbered from 1 in document order as LicenseKey1,
            // LicenseKey2 and so on, matching the 1 to 99 scan in ConfigureLicenseModeStandard.
            XPathNodeIterator iterator = nav.Select("l:LicenseParameter/l:LimitedLicenses/l:LicenseKey", nsmgr);
            int idx = 1;

            foreach (XPathNavigator node in iterator)
            {
                string licenseKey = node.Value;
                string name = String.Format(CultureInfo.InvariantCulture, "LicenseKey{0}", idx++);
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, name, licenseKey);
            }

            // The numbering restarts at 1 for PermanentLicenseFile entries. Each value here is a
            // file path, even though the variable is named licenseKey.
            iterator = nav.Select("l:LicenseParameter/l:PermanentLicenses/l:LicenseFile", nsmgr);
            idx = 1;

            foreach (XPathNavigator node in iterator)
            {
                string licenseKey = node.Value;
                string name = String.Format(CultureInfo.InvariantCulture, "PermanentLicenseFile{0}", idx++);
                UtilityMethodsTask.AddOrUpdateParameter(this.Parameters, name, licenseKey);
            }
        }
    }
}

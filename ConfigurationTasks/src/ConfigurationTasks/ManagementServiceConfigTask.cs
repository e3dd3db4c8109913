/*
 * Writes installer parameters into the app settings of the management REST service's config file,
 * then sets up its URL reservation and its event log source. DoWork first locates the config
 * folder, from the installed component or else from a parameter, and stops if neither gives one.
 * It then overwrites selected settings from parameters, saves them, and only after a successful
 * save moves the URL reservation to the chosen port. A separate step reads the application and
 * product names from the same opened configuration to register the event source, so each stage's
 * failure is logged without stopping the later stage.
 */
using System;
using System.Configuration;
using System.IO;
using IpPbxConfigurationEngine;
using SWConfigDataSharedLib.Config;
using ZenmeDor.UpdateDACFx;
using static SWConfigDataSharedLib.Config.HttpConfig;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class ManagementServiceConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Only UpgradeCode is required, because DoWork uses it to look up the config folder; every
        /// other parameter is optional.
        /// </summary>
        public override bool ValidateParameter()
        {
            bool result = true;


            LogMessage(System.Diagnostics.TraceEventType.Information, "start...");

            result &= IsParameterPresent("UpgradeCode");
            
            
            LogMessage(System.Diagnostics.TraceEventType.Information, "done, result={0}", result);

            return result;
        }

        /// <summary>
        /// Component whose installed path DoWork looks up, together with UpgradeCode, to find the
        /// folder holding ConfigFileName.
        /// </summary>
        private Guid configFileComponentGuid = new Guid("{B3CA9657-4C4C-44F4-BB25-ADDB14B3871F}");
        private const string ConfigFileName = "IpPbx.Rest.Api.WindowsService.exe.config";

        /// <summary>
        /// A RemoveReservationForPort value of 0 or a non-numeric value means there is nothing to
        /// clean up. For example, with an old port of 9200 and a new port of 9201, the 9200
        /// reservation is deleted only if it exists, and 9201 is added only if it is not already
        /// reserved.
        /// </summary>
        private void SetupUrlReservations(int newPort)
        {
            LogMessage(System.Diagnostics.TraceEventType.Information, "Setting up URL reservations ...");

            int oldPort = IsParameterNumeric("IpPbx.Mgmt.RemoveReservationForPort", true) ? Convert.ToInt32(Parameters["IpPbx.Mgmt.RemoveReservationForPort"]) : 0;

            string result;
            switch (oldPort)
            {
                case 0:
                    break;

                default:
                    if (!IsUrlRegistered(true, "ippbx", oldPort, out result, null))
                    {
                        LogMessage(System.Diagnostics.TraceEventType.Information, "Old port {0} specified, but no registration found, skipping the clean up", oldPort);
                        break;
                    }

                    LogMessage(System.Diagnostics.TraceEventType.Information, "Removing old reservation for port {0}", oldPort);
                    UrlDeleteRegisteration(true, "ippbx", oldPort, out result);
                    break;
            }
            

            // An existing reservation on the new port is left as it is, with its certificate
            // binding untouched.
            if (IsUrlRegistered(true, "ippbx", newPort, out result, null))
            {
                LogMessage(System.Diagnostics.TraceEventType.Information, "Url reservation already in place, skipping. Consider choosing another port");
                return;
            }

            Setup.AddUrlAndSslCertificate(HttpConfiguration.IpPbxMgmt, null, newPort);
        }
        protected override void DoWork()
        {
            LogMessage(System.Diagnostics.TraceEventType.Information, "starting");
            
            string configRoot = UtilityMethodsTask.GetComponentPath(
                (string)Parameters["UpgradeCode"],
                configFileComponentGuid.ToString("B"));
            
            if (string.IsNullOrEmpty(configRoot))
            {
                if (IsParameterPresent("IpPbx.Management.ConfigFilePath", true))
                    configRoot = (string)Parameters["IpPbx.Management.ConfigFilePath"];

                if (string.IsNullOrEmpty(configRoot))
                {
                    LogMessage(System.Diagnostics.TraceEventType.Information, "config file not found. Do nothing");
                    return;
                }

                LogMessage(System.Diagnostics.TraceEventType.Information, "Found config file via unattended.xml: " + configRoot);
            }
            else
            {
                LogMessage(System.Diagnostics.TraceEventType.Information, "Found config file via installer: " + configRoot);
            }

            // It stays null only on the path that returns, so the later steps can use it without a
            // check.
            Configuration exeConfiguration = null;
            try
            {
                // OpenExeConfiguration expects the executable path and appends ".config" itself,
                // so the suffix is stripped: "<root>\IpPbx.Rest.Api.WindowsService.exe.config"
                // becomes "<root>\IpPbx.Rest.Api.WindowsService.exe".
                configRoot = Path.Combine(configRoot, ConfigFileName).Replace(".config", string.Empty);
                exeConfiguration = ConfigurationManager.OpenExeConfiguration(configRoot);
            }
            catch (Exception ex)
            {
                LogException(System.Diagnostics.TraceEventType.Error, ex, "Could not open config file. " + ex.Message);
                return;
            }


            try
            {
                LogMessage(System.Diagnostics.TraceEventType.Information, "Updating {0} ...", configRoot);

                // The indexer returns null for a key that is absent, so the keys set below through
                // it must already exist in the file. Otherwise the assignment throws, the catch
                // below logs it, and nothing is saved.
                KeyValueConfigurationCollection exeSettings = exeConfiguration.AppSettings.Settings;

                if (IsParameterPresent("Cloud.Rps.Api.Url", true))
                {
                    exeSettings["Common.RedirectProvisioningService.Url"].Value = (string)Parameters["Cloud.Rps.Api.Url"];
                }
                else if (UtilityMethods.IsHostedSetup())
                {
                    exeSettings["Common.RedirectProvisioningService.Url"].Value = "https://rps.service.example ";
                }


                if (IsParameterPresent("Cloud.Fis.Api.Url", true))
                {
                    exeSettings["Common.FirmwareInfoService.Url"].Value = (string)Parameters["Cloud.Fis.Api.Url"];
                }

                if (IsParameterPresent("Fis.InstanceId", true))
                {
                    exeSettings["InstanceId"].Value = (string)Parameters["Fis.InstanceId"];
                }

                if (IsParameterPresent("VelvodexOn.Api.Url", true))
                {
                    exeSettings["VelvodexOn.Api.Url"].Value = (string)Parameters["VelvodexOn.Api.Url"];
                }

                // Falls back to 9201 when the port parameter is missing or not numeric.
                int port = IsParameterNumeric("IpPbx.Mgmt.Port", true) ? Convert.ToInt32(Parameters["IpPbx.Mgmt.Port"]) : 9201;
                LogMessage(System.Diagnostics.TraceEventType.Information, "Trying to update setting IpPbx.Port to {0}", port);
                // Removing and then adding the key works whether or not it already exists.
                // Assigning through the indexer would fail on a missing key.
                exeSettings.Remove("IpPbx.Port");
                exeSettings.Add("IpPbx.Port", Convert.ToString(port));


                if (IsParameterPresent("IpPbx.Management.ForbiddenRoles", true))
                {
                    LogMessage(System.Diagnostics.TraceEventType.Verbose, "Trying to update setting IpPbx.ForbiddenRoles");
                    string forbiddenRoles = (string)Parameters["IpPbx.Management.ForbiddenRoles"];
                    // Spaces are stripped so that "A, B" is split and parsed as "A" and "B".
                    forbiddenRoles = forbiddenRoles?.Replace(" ", string.Empty);
                    
                    if (AreValidForbiddenRoles(forbiddenRoles))
                        exeSettings["IpPbx.ForbiddenRoles"].Value = forbiddenRoles;
                }


                // Modified mode writes back only the changed settings. RefreshSection makes the
                // current process re-read appSettings from disk instead of a cached copy.
                exeConfiguration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(exeConfiguration.AppSettings.SectionInformation.Name);
                LogMessage(System.Diagnostics.TraceEventType.Information, "Done.", configRoot);

                // This runs inside the same try block, so the reservation moves only after the
                // config was saved. A failure in it is reported as a config update error.
                SetupUrlReservations(port);
            }
            catch (Exception ex)
            {
                LogException(System.Diagnostics.TraceEventType.Error, ex, "Could not update config file. " + ex.Message);
            }
            
            try
            {
                LogMessage(System.Diagnostics.TraceEventType.Information, "Checking Eventlog Category ...");

                // The `as` cast gives null if the section has another type. The lambda then throws
                // on first use, and the catch below logs it.
                System.Configuration.ClientSettingsSection configSection = exeConfiguration.SectionGroups["applicationSettings"].Sections["IpPbx.Rest.Api.WindowsService.Properties.Settings"] as ClientSettingsSection;
                
                // Reads the inner text of a setting's serialized XML value. A missing setting name
                // throws.
                Func<string, string> readPublicConfig = (name) => configSection.Settings.Get(name).Value.ValueXml.InnerText;
                string applicationName = readPublicConfig("ApplicationName");
                string productName = readPublicConfig("ProductName");

                // The source is created only once, and it is tied to the log named by productName.
                // The call to CreateEventSource needs administrative rights.
                if (!System.Diagnostics.EventLog.SourceExists(applicationName))
                {
                    LogMessage(System.Diagnostics.TraceEventType.Information, "Creating Eventlog Source {0}, {1} ...", applicationName, productName);
                    System.Diagnostics.EventLog.CreateEventSource(
                        applicationName,
                        productName);
                }
            }
            catch (Exception ex)
            {
                LogException(System.Diagnostics.TraceEventType.Error, ex, "Could not create event log category. " + ex.Message);
            }
            
            LogMessage(System.Diagnostics.TraceEventType.Information, "finished");
        }


        /// <summary>
        /// A null value, an empty value or one made only of commas yields no entries and counts as
        /// valid, so an empty role list is written. Each entry must parse as a UserRole through
        /// Enum.TryParse, which is case-sensitive here and also accepts numeric strings. The first
        /// invalid entry logs a warning and rejects the whole list, which leaves the existing
        /// setting unchanged.
        /// </summary>
        private bool AreValidForbiddenRoles(string forbiddenRoles)
        {
            var values = forbiddenRoles?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (values == null || values.Length == 0)
                return true;

            foreach (string value in values)
            {
                if (!Enum.TryParse(value, out UserRole _))
                {
                    LogMessage(System.Diagnostics.TraceEventType.Warning, $"Could not update the IpPbx.Management.ForbiddenRoles parameter! Invalid role {value}");
                    return false;
                }
            }

            return true;
        }
    }
}

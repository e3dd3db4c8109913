using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using IpPbxConfigurationEngine;
using SWConfigDataClientLib;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataClientLib.Proxies.GlobalConfig;

namespace ConfigurationTasks
{
    /// <summary>
    /// This configuration task set the global config option "UseNewIMService" to enable/disable the usage of the new IM service.
    /// </summary>
    [ConfigurationTask]
    public class IMConfigurationTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Determines if all parameters needed by the task are available.
        /// </summary>
        /// <returns>true, if all parameters are available, otherwise false.</returns>
        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start...");

            bool success = true;

            success &= IsParameterPresent(ParameterName.UseNewIMService);

            LogMessage(TraceEventType.Information, "done, result={0}", success);

            return success;
        }

        /// <summary>
        /// This method will update CDS with the user's choice of using the new IM service.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CDS objects cannot be reliably disposed :-( But disposing is not that important here.")]
        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            // Throws if the parameter is missing; ValidateParameter is expected to have checked it
            // first.
            string useNewIM = Parameters[ParameterName.UseNewIMService].ToString();

            try
            {
                // GetLibManager returns null when the connection fails, so the null check below
                // covers both that case and a missing entry.
                GlobalConfigEntry gce = GetLibManager()?.GetGlobalConfigEntry();

                if (gce == null)
                {
                    LogMessage(TraceEventType.Error, "IMConfigurationTask GlobalConfig not available");
                    return;
                }

                // Only "true" in any letter case selects CPaaS. Any other value, including an
                // empty string, selects Cmi.
                bool useCPaaS = string.Compare(useNewIM, "true", StringComparison.OrdinalIgnoreCase) == 0;
                gce.MessagingSystem = useCPaaS ? MessagingSystem.CPaaS : MessagingSystem.Cmi;
                gce.Update(true);

                LogMessage(TraceEventType.Information, $"Updated IM global config flag with {useCPaaS}: {gce.MessagingSystem}");
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Failed to write IM option");
            }
        }

        private LibManager GetLibManager()
        {
            LibManager libManager = null;
            try
            {
                // A container installation without the local IpPbxSrv feature has to connect to
                // the remote server using the container admin credentials.
                if (IsContainerInstallation && !UtilityMethods.IsFeatureInstalled("IpPbxSrv"))
                {
                    // Omitted or blank credentials take the defaults the container admin was created with.
                    Parameters.TryGetValue(ParameterName.ContainerAdminUserName, out object userName);
                    Parameters.TryGetValue(ParameterName.ContainerAdminUserPassword, out object userPassword);
                    libManager = UtilityMethods.GetDefaultLibManager(Parameters[ParameterName.IpPbxServerName] as string,
                        string.IsNullOrWhiteSpace(userName as string) ? UsersGroupsConfigTask.ContainerAdminDefaultName : (string)userName,
                        string.IsNullOrWhiteSpace(userPassword as string) ? UsersGroupsConfigTask.ContainerAdminDefaultPassword : (string)userPassword);
                }
                else
                {
                    libManager = UtilityMethods.GetDefaultLibManager(Parameters[ParameterName.IpPbxServerName] as string);
                }
            }
            catch (SBaseException ex)
            {
                LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
            }

            return libManager;
        }
    }
}

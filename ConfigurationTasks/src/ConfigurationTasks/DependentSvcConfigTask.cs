/*
 * Points the installed dependent services at the IpPbx server by writing the configured server
 * name into each service's options registry key. ValidateParameter adds only a presence check for
 * IpPbxServerName to the base checks. DoWork then reads that name, turns a local address into an
 * empty string, and writes it for each installed service except the three core services.
 */
using System;
using System.Diagnostics;
using System.Linq;
using IpPbxConfigUtility;
using IpPbxConfigurationEngine;
using SWCDSExceptions = SWConfigDataSharedLib.Exceptions;
using System.Collections.Generic;
using System.Management;

namespace ConfigurationTasks
{
    
    [ConfigurationTask]
    public class DependentSvcConfigTask : IpPbxBaseConfigurationTask
    {            
        public override bool ValidateParameter()
        {
            // Each check is combined with &= (not &&), so every check runs and logs even after an
            // earlier one fails.
            bool ok = true;
            LogMessage(TraceEventType.Information, "start...");
            ok &= base.ValidateParameter();
            ok &= IsParameterPresent("IpPbxServerName");            
               
            LogMessage(TraceEventType.Information, "done, result={0}", ok);
            return ok;
        }
        
        protected override void DoWork()
        {           
            LogMessage(TraceEventType.Information, "starting");
            string ipPbxServerName = (string)Parameters["IpPbxServerName"];
            if (ipPbxServerName == "." || ipPbxServerName == "127.0.0.1")
            {                
                LogMessage(TraceEventType.Information, "Local IpPbxSrv, configure dependent services with empty string");
                ipPbxServerName = string.Empty;
            }

            string[] skippedServices = null;
            skippedServices = new string[3] {
                                                "HwDSrv", 
                                                "IpPbxCDS",
                                                "IpPbxSrv",
                                            };

            IpPbxServices ips = new IpPbxServices();
            // Both sides are uppercased, so the exclusion ignores case; Except also drops
            // duplicate names, so each service is written once under its uppercase name.
            IEnumerable<string> depSvcs =
                  ips.GetInstalledServices(false)
                      .Select(s => s.ToUpperInvariant())
                      .Except(
                          from skippedService in skippedServices
                          select skippedService.ToUpperInvariant());
            foreach (string svcName in depSvcs)
            {
                LogMessage(TraceEventType.Information, "Set IpPbxServername of service '{0}' to '{1}'", svcName, ipPbxServerName);
                // The helper creates a missing options key; a key that still cannot be opened is
                // skipped, and the remaining services are still updated.
                Microsoft.Win32.RegistryKey opt = UtilityMethods.OpenOemServiceOptionsKey(svcName, true);
                if (opt == null)
                {
                    LogMessage(TraceEventType.Warning, "No options key for service '{0}', skipped", svcName);
                    continue;
                }
                // The value is written as a string even when empty, so a local server leaves an
                // empty IpPbxServer entry rather than removing it.
                opt.SetValue("IpPbxServer", ipPbxServerName, Microsoft.Win32.RegistryValueKind.String);
                opt.Close();
            }

            LogMessage(TraceEventType.Information, "finished");
        }       
    }
}

/*
 * Updates settings of an installed trace tool. It can load a trace-level file into the tool by
 * running its executable, and it writes two partner URL values into the tool's XML configuration
 * file. The configuration file and the executable are each found through a separate Windows
 * Installer component lookup, and the task does nothing when the configuration component is not
 * installed locally. The trace-level load runs before the URL check, so it still happens when both
 * URLs are empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class TraceToolConfigTask : IpPbxBaseConfigurationTask
    {
        private const string TraceToolConfigComponentGuid = "{A5150C55-BAC5-4532-96E5-EF2F7F7D4176}";
        private const string TraceToolAppComponentGuid = "{80AB13BA-C68D-45D1-984A-768A8F51A5A6}";

        /// <summary>
        /// All three parameters must be present, though each may be empty; empty values are handled
        /// in DoWork.
        /// </summary>
        public override bool ValidateParameter()
        {
            bool result = true;

            LogMessage(TraceEventType.Information, "start...");
            result &= base.ValidateParameter();
            result &= IsParameterPresent("UploadPartnerUrl");
            result &= IsParameterPresent("TicketValidationPartnerUrl");
            result &= IsParameterPresent("CustomTraceLevelFile");

            LogMessage(TraceEventType.Information, "done, result={0}", result);

            return result;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            // The component's location is the path of the XML configuration file that is later
            // loaded and saved.
            MsiLocateComponentResult traceToolConfiguration = NativeMethods.MsiLocateComponent(TraceToolConfigComponentGuid);

            if (traceToolConfiguration.State != NativeMethods.InstallState.INSTALLSTATE_LOCAL ||
                String.IsNullOrEmpty(traceToolConfiguration.Location))
            {
                LogMessage(TraceEventType.Information, "Tracetool not found. Nothing to do");
                return;
            }

            string customTraceLevelFile = (string)Parameters["CustomTraceLevelFile"];

            if (!string.IsNullOrEmpty(customTraceLevelFile))
            {
                // A relative path is resolved against the folder of the executing assembly, so
                // "levels.xml" becomes that folder's path joined with levels.xml.
                if (!Path.IsPathRooted(customTraceLevelFile))
                {
                    customTraceLevelFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), customTraceLevelFile);
                }

                // The quotes keep a path that contains spaces as one argument.
                RunTraceToolCommand("/load \"" + customTraceLevelFile + "\"");
            }

            string tracetoolConfigFile = traceToolConfiguration.Location;

            string uploadPartnerUrl = (string)Parameters["UploadPartnerUrl"];
            string ticketValidationPartnerUrl = (string)Parameters["TicketValidationPartnerUrl"];

            // The task stops only when both are empty; if just one is given, the other is still
            // written, as empty text.
            if (string.IsNullOrEmpty(uploadPartnerUrl) && string.IsNullOrEmpty(ticketValidationPartnerUrl))
            {
                LogMessage(TraceEventType.Information, "No URL specified. Nothing to do");
                return;
            }
    
            XmlDocument tracetoolXmlConfig = new XmlDocument();
            tracetoolXmlConfig.Load(tracetoolConfigFile);

            // Each setting is updated in place only if its value element already exists; a missing
            // element is logged and not created.
            XmlNode configNode = tracetoolXmlConfig.SelectSingleNode("/configuration/applicationSettings/TraceTool.Properties.Settings/setting[@name=\"UploadPartnerUrl\"]/value");
            if (configNode != null)
            {
                configNode.InnerText = uploadPartnerUrl;
            }
            else
            {
                LogMessage(TraceEventType.Warning, "tracetool.exe.config does not contain setting element UploadPartnerUrl");
            }

            configNode = tracetoolXmlConfig.SelectSingleNode("/configuration/applicationSettings/TraceTool.Properties.Settings/setting[@name=\"TicketValidationPartnerUrl\"]/value");
            if (configNode != null)
            {
                configNode.InnerText = ticketValidationPartnerUrl;
            }
            else
            {
                LogMessage(TraceEventType.Warning, "tracetool.exe.config does not contain setting element TicketValidationPartnerUrl");
            }

            // Saving overwrites the located file, even when neither element was found and nothing
            // changed.
            tracetoolXmlConfig.Save(tracetoolConfigFile);

            LogMessage(TraceEventType.Information, "done");
        }

        /// <summary>
        /// Runs the trace tool executable in silent mode with the given arguments; an uninstalled
        /// tool, a timeout or a nonzero exit code is only logged.
        /// </summary>
        private void RunTraceToolCommand(string args)
        {
            MsiLocateComponentResult traceToolApp = NativeMethods.MsiLocateComponent(TraceToolAppComponentGuid);

            if (traceToolApp.State != NativeMethods.InstallState.INSTALLSTATE_LOCAL)
            {
                LogMessage(TraceEventType.Information, "Trace tool not installed (installstate={0}). Cannot run it.", traceToolApp.State);
                return;
            }

            LogMessage(TraceEventType.Information, "Run tracetool.exe /silent {0}", args);

            // The executable path comes from its own component lookup, separate from the
            // configuration file's.
            ProcessStartInfo psi = new ProcessStartInfo(traceToolApp.Location);
            psi.Arguments = "/silent " + args;
            psi.CreateNoWindow = true;
            psi.UseShellExecute = true;

            Process traceToolProcess = Process.Start(psi);

            // Waits at most 60 seconds; on timeout the process is left running and its exit code
            // is not read.
            if (!traceToolProcess.WaitForExit(60 * 1000))
            {
                LogMessage(TraceEventType.Warning, "time out while waiting for tracetool.exe to finish.");
                return;
            }

            // Exit codes 1 and 2 are logged with the meanings in the messages; any other nonzero
            // value is logged as unknown.
            switch (traceToolProcess.ExitCode)
            {
                case 0:
                    LogMessage(TraceEventType.Information, "Result: Success");
                    break;

                case 1:
                    LogMessage(TraceEventType.Warning, "Result: User has insufficient rights.");
                    break;

                case 2:
                    LogMessage(TraceEventType.Warning, "Result: An exception occurred. Check Windows event log for details.");
                    break;

                default:
                    LogMessage(TraceEventType.Warning, "Result: unknown, exit code was {0}", traceToolProcess.ExitCode);
                    break;
            }
        }
    }
}

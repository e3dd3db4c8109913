/*
 * Stops, starts or restarts a numbered list of Windows services according to the Action parameter,
 * with Restart as the default. Services are read from parameters Service1 to Service98 in number
 * order. Stopping walks that list backwards and starting walks it forwards, so later services go
 * down first and come up last.
 */
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class RestartServicesTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Only Service1 is required; further numbered services are optional.
        /// </summary>
        public override bool ValidateParameter()
        {
            bool result = true;

            LogMessage(TraceEventType.Information, "start...");
            result &= base.ValidateParameter();
            result &= IsParameterPresent("Service1");
            LogMessage(TraceEventType.Information, "done, result={0}", result);

            return result;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");
            bool start = false;
            bool stop = false;

            // Adding the default makes a missing Action behave like Restart, which sets both
            // flags.
            if (!IsParameterPresent("Action", true))
            {
                Parameters.Add("Action", "Restart");
            }

            string action = (string)Parameters["Action"];
            // Matching ignores case; Restart sets both flags, while an unknown action sets
            // neither, so the task only logs.
            start = (string.Compare(action, "start", StringComparison.OrdinalIgnoreCase) == 0);
            start |= (string.Compare(action, "restart", StringComparison.OrdinalIgnoreCase) == 0);
            stop = (string.Compare(action, "stop", StringComparison.OrdinalIgnoreCase) == 0);
            stop |= (string.Compare(action, "restart", StringComparison.OrdinalIgnoreCase) == 0);
            List<string> serviceList = new List<string>();

            // Gaps are allowed: Service1 and Service3 without Service2 give a two-item list in
            // that order.
            for (int i = 1; i < 99; i++)
            {
                string paramID = string.Format(CultureInfo.InvariantCulture, "Service{0}", i);

                if(IsParameterPresent(paramID,true))
                {
                    serviceList.Add((string)Parameters[paramID]);
                }
            }

            var servicesStopReverse = from s in serviceList select s;
            servicesStopReverse = servicesStopReverse.Reverse();

            IpPbxServiceControllerExtensions.GenerateConsoleOutput = false;

            if (stop)
            {
                foreach (string s in servicesStopReverse)
                {
                    using (ServiceController sc = new ServiceController(s))
                    {
                        // Only services that are installed, enabled and running are stopped;
                        // others are skipped without a message.
                        if (sc.IsInstalled() && sc.IsEnabled() && sc.Status == ServiceControllerStatus.Running)
                        {
                            LogMessage(TraceEventType.Information, "Stop service '{0}'", s);
                            sc.StopAndWait();
                        }
                    }
                }

                // A fixed ten-second pause follows the stop pass, even if no service was stopped.
                Thread.Sleep(10000);
            }

            if (start)
            {
                foreach (string s in serviceList)
                {
                    using (ServiceController sc = new ServiceController(s))
                    {
                        // The current status is not checked here, so an already running service is
                        // also passed to StartAndWait.
                        if (sc.IsInstalled() && sc.IsEnabled())
                        {
                            LogMessage(TraceEventType.Information, "Start service '{0}'", s);
                            sc.StartAndWait();
                        }
                    }
                }
            }
            LogMessage(TraceEventType.Information, "done.");
        }
    }
}

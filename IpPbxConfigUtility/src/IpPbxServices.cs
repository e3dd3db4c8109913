using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Security.Principal;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace IpPbxConfigUtility
{
    /// <summary>
    /// Services handling for various purposes.
    /// </summary>
    public class IpPbxServices
    {
        #region Public Fields

        /// <summary>
        /// Name of CDS service.
        /// </summary>
        public const string ServiceCDSName = "IpPbxCDS";

        /// <summary>
        /// Name of Report service.
        /// </summary>
        public const string ServiceReportName = "IpPbxReport";

        /// <summary>
        /// Name of HwDSrv (SstLn) service.
        /// </summary>
        public const string ServiceHwdsrvName = "HwDSrv";

        /// <summary>
        /// Name of Ippbxsrv service.
        /// </summary>
        public const string ServiceIppbxsrvName = "IpPbxSrv";
        
        /// <summary>
        /// Name of Ippbxgate service.
        /// </summary>
        public const string ServiceIppbxgateName = "IpPbxGate";

        /// <summary>
        /// Name of Ippbxsrv fax service.
        /// </summary>
        public const string ServiceFaxSrvName = "IpPbxFaxSrv";
 
        /// <summary>
        /// Name of FaxPrtgate service.
        /// </summary>
        public const string ServiceFaxPrtGateName = @"IpPbxFaxPrtGate";

        /// <summary>
        /// Name of PhoneMgr service.
        /// </summary>
        public const string ServicePhoneMgrName = "PhoneMgr";

        /// <summary>
        /// Name of LinkMgr service.
        /// </summary>
        public const string ServiceLinkMgrName = "LinkMgr";

        /// <summary>
        /// Name of Queue Manager service.
        /// </summary>
        public const string ServiceQueueMgrName = "QueueManager";

        /// <summary>
        /// Name of MEM (Media Engine Manager) service.
        /// </summary>
        public const string ServiceMEMName = "IpPbxMEM";

        /// <summary>
        /// Name of ConferenceMgr service.
        /// </summary>
        public const string ServiceConferenceMgrName = "ConferenceMgr";

        /// <summary>
        /// Name of IpPbx3pcc service.
        /// </summary>
        public const string ServiceIpPbx3PccName = "IpPbx3pcc";

        /// <summary>
        /// Name of IpPbxMgmt service.
        /// </summary>
        public const string ServiceIpPbxMgmtName = "IpPbxMgmt";

        /// <summary>
        /// Name of IpPbxConnectSrv service.
        /// </summary>
        public const string ServiceIpPbxConnectSrvName = "IpPbxConnectSrv";

        /// <summary>
        /// Name of IpPbxUacsta service.
        /// </summary>
        public const string ServiceIpPbxUacstaName = "IpPbx.uaCSTA";


        #endregion

        #region Constructors

        /// <summary>
        /// Takes a snapshot of which listed services are running right now, so AreServicesRunning
        /// and WillStop are meaningful before any Stop call.
        /// </summary>
        public IpPbxServices()
        {
            // Holds ServiceController objects in start order; Stop walks it backwards and Restart
            // walks it forwards.
            stoppedServices = new ArrayList();
            GetRunning();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// True only after Stop(true) and until Start or Restart runs; Restart does nothing while
        /// it is false.
        /// </summary>
        public bool ServicesHadBeenStopped
        {
            get
            {
                return servicesHadBeenStopped;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts CDS service.
        /// </summary>
        public static void StartCDS()
        {
            using (ServiceController service = new ServiceController(ServiceCDSName))
            {
                service.StartAndWait();
            }
        }

        /// <summary>
        /// Stops CDS service.
        /// </summary>
        public static void StopCDS()
        {
            using (ServiceController service = new ServiceController(ServiceCDSName))
            {
                service.StopAndWait();
            }
        }

        /// <summary>
        /// Starts Reporting service.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811", Justification = "Added for completeness")]
        public static void StartReporting()
        {
            using (ServiceController service = new ServiceController(ServiceReportName))
            {
                service.StartAndWait();
            }
        }

        /// <summary>
        /// Stops Reporting service.
        /// </summary>
        public static void StopReporting()
        {
            using (ServiceController service = new ServiceController(ServiceReportName))
            {
                service.StopAndWait();
            }
        }

        /// <summary>
        /// Adds a running service once per service name, so a service reached both directly and as
        /// a dependent of another listed service appears only at its first position. Returns false
        /// for services not running or already listed.
        /// </summary>
        private bool AddToList(ServiceController sc)
        {
            if (sc.Status != ServiceControllerStatus.Running)
            {
                return false;
            }
            foreach (ServiceController t in stoppedServices)
            {
                if (t.ServiceName == sc.ServiceName)
                {
                    return false;                   // we already have a service of this objects group
                }
            }
            stoppedServices.Add(sc);
            return true;
        }

        /// <summary>
        /// True when a controller for the given name can read its service name, which fails for
        /// services not installed.
        /// </summary>
        public static bool IsInstalled(string name)
        {
            using (ServiceController sc = new ServiceController(name))
            {
                return sc.IsInstalled();
            }
        }

        /// <summary>
        /// Rebuilds the list in three passes: the ordered main services, then every running
        /// dependent of them, then the independent services. The pass order fixes the start order,
        /// and its reverse the stop order, so dependents stop before what they depend on.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "ServiceController crashes for not installed services and disposing is not that important here")]
        private void GetRunning()
        {
            // Clearing first keeps services that have since stopped out of the snapshot.
            stoppedServices.Clear();
            foreach (var startupServiceName in serviceNames)
            {
                var sc = new ServiceController(startupServiceName);
                if (sc.IsInstalled())
                {
                    AddToList(sc);
                }
            }
            // Dependents come after all main services so that on reversal they are stopped before
            // any of them.
            foreach (var startupServiceName in serviceNames)
            {
                var sc = new ServiceController(startupServiceName);
                if (sc.IsInstalled())
                {
                    foreach (ServiceController scx in sc.DependentServices)
                    {
                        AddToList(scx);
                    }
                }
            }
            // Independent services go last, so Stop stops them first.
            foreach (var startupServiceName in independentServiceNames)
            {
                var sc = new ServiceController(startupServiceName);
                if (sc.IsInstalled())
                {
                    AddToList(sc);
                }
            }
        }

        /// <summary>
        /// Get a list of all services installed on this machine.
        /// </summary>
        /// <param name="includeDisabled">Flag whether a service must be running or disabled services should be included also</param>
        public ReadOnlyCollection<string> GetInstalledServices(bool includeDisabled)
        {
            // Order of the result: enabled (or all) main services, then independent services, then
            // dependents not already listed, each dependent once.
            var installedServices = new List<string>();
            foreach (var startupServiceName in serviceNames)
            {
                using (var sc = new ServiceController(startupServiceName))
                {
                    if (sc.IsInstalled())
                    {
                        if (includeDisabled || sc.GetStartType() != ServiceStartType.ServiceDisabled)
                        {
                            installedServices.Add(sc.ServiceName);
                        }
                    }
                }
            }

            // Dependents are collected separately and appended at the end, after the independent
            // services.
            var dependentServices = new List<string>();
            foreach (var depServiceName in installedServices)
            {
                using (var sc = new ServiceController(depServiceName))
                {
                    // A dependent scan is skipped only when the service is not installed and is
                    // also disabled-filtered; every name here came from an installed service.
                    if ((sc.IsInstalled() != true) && (includeDisabled || sc.GetStartType() != ServiceStartType.ServiceDisabled)) continue;
                    foreach (ServiceController scx in sc.DependentServices)
                    {
                        // A dependent shared by several main services, or itself a main service,
                        // is added only once.
                        if (!installedServices.Contains(scx.ServiceName) && !dependentServices.Contains(scx.ServiceName))
                        {
                            dependentServices.Add(scx.ServiceName);
                        }
                    }
                }
            }
            foreach (var startupServiceName in independentServiceNames)
            {
                using (var sc = new ServiceController(startupServiceName))
                {
                    if (sc.IsInstalled())
                    {
                        if (includeDisabled || sc.GetStartType() != ServiceStartType.ServiceDisabled)
                        {
                            installedServices.Add(sc.ServiceName);
                        }
                    }
                }
            }
            // Dependents added last keep them after the services they depend on.
            installedServices.AddRange(dependentServices);

            return installedServices.AsReadOnly();
        }


        /// <summary>
        /// True while at least one listed service was running at the last snapshot and no
        /// remembered stop is pending.
        /// </summary>
        public bool AreServicesRunning()
        {
            return stoppedServices.Count > 0 && !servicesHadBeenStopped;
        }

        /// <summary>
        /// Returns display names of the snapshot joined by ", ", or an empty string when nothing
        /// was running.
        /// </summary>
        public string WillStop()
        {
            string retStr = string.Empty;
            foreach (ServiceController sc in stoppedServices)
            {
                if (string.IsNullOrEmpty(retStr)) retStr = sc.DisplayName;
                else retStr = retStr + ", " + sc.DisplayName;
            }
            return retStr;
        }

        /// <summary>
        /// Takes a fresh snapshot, then stops in reverse start order so dependents stop before the
        /// services they rely on. With rememberStoppedServices set, Restart will later start
        /// exactly these services again.
        /// </summary>
        public void Stop(bool rememberStoppedServices)
        {
            GetRunning();
            // Reversed in place and restored below so the list keeps start order for Restart and
            // WillStop. If a stop throws, the list stays reversed.
            stoppedServices.Reverse();
            foreach (ServiceController sc in stoppedServices)
            {
                sc.StopAndWait();
            }
            stoppedServices.Reverse();
            servicesHadBeenStopped = rememberStoppedServices;
        }

        /// <summary>
        /// Starts every installed main service, then all their dependents, then enabled independent
        /// services, whether or not they were running before Stop; StartAndWait skips running and
        /// disabled ones.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "ServiceController crashes for not installed services and disposing is not that important here")]
        public void Start()
        {
            var tempStoppedServices = new ArrayList();
            foreach (var startupServiceName in serviceNames)
            {
                var sc = new ServiceController(startupServiceName);
                if (sc.IsInstalled())
                {
                    tempStoppedServices.Add(sc);
                }
            }

            foreach (var startupServiceName in serviceNames)
            {
                var sc = new ServiceController(startupServiceName);
                if (sc.IsInstalled())
                {
                    foreach (ServiceController scx in sc.DependentServices)
                    {
                        // Unlike AddToList this may add the same dependent more than once;
                        // starting an already running service returns at once.
                        tempStoppedServices.Add(scx);
                    }
                }
            }

            foreach (var startupServiceName in independentServiceNames)
            {
                var sc = new ServiceController(startupServiceName);
                // Disabled independent services are filtered here; StartAndWait would skip them
                // anyway.
                if (sc.IsInstalled() && sc.GetStartType() != ServiceStartType.ServiceDisabled)
                {
                    tempStoppedServices.Add(sc);
                }
            }

            foreach (ServiceController sc in tempStoppedServices)
            {
                sc.StartAndWait();
            }
            // Re-snapshot so the list matches what is now running and Stop later covers it.
            GetRunning();
            servicesHadBeenStopped = false;
        }

        /// <summary>
        /// Starts only the services captured by the last remembering Stop, in start order, then
        /// re-snapshots.
        /// </summary>
        public void Restart()
        {
            // Without a remembered stop there is no list to restart from, so nothing is started.
            if (!servicesHadBeenStopped) return;
            foreach (ServiceController sc in stoppedServices)
            {
                sc.StartAndWait();
            }
            GetRunning();
            servicesHadBeenStopped = false;
        }
        #endregion

        #region Data Members

        /// <summary>
        /// ArrayList of ServiceController objects that also serves as the start and stop list.
        /// </summary>
        private ArrayList stoppedServices;
        private bool servicesHadBeenStopped;

        /// <summary>
        /// Array of services to stop on IPPBX stop. 
        /// Order for startup and reverse order for stopping is important
        /// </summary>
        private string[] serviceNames = new[] { ServiceCDSName, ServiceReportName, ServiceIpPbxUacstaName, ServiceHwdsrvName, ServiceIppbxsrvName };
        /// <summary>
        /// Services stopped and started with the group but whose dependents are not followed.
        /// </summary>
        private string[] independentServiceNames = new[] { ServiceIpPbxMgmtName };

        #endregion
    }

    /// <summary>
    /// Extended functionality for ServiceController class.
    /// </summary>
    public static class IpPbxServiceControllerExtensions
    {
        #region Fields
        /// <summary>
        /// Flag whether there shall be a feedback printed to console output or not.
        /// </summary>
        private static bool generateConsoleOutput = false;
        #endregion

        #region Properties

        /// <summary>
        /// Flag whether the methods shall generate console output or not.
        /// </summary>
        public static bool GenerateConsoleOutput
        {
            get { return generateConsoleOutput; }
            set { generateConsoleOutput = value; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether a service is installed.
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <returns>True if service is installed, otherwise false.</returns>
        public static bool IsInstalled(this ServiceController sc)
        {
            // The parameter name passed is the text of the current method, used for every null
            // check in this class.
            if (null == sc) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            try
            {
                // Reading ServiceName throws InvalidOperationException for a service that does not
                // exist, which is taken as not installed.
                return !string.IsNullOrEmpty(sc.ServiceName);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether a service is enabled.
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <returns>True if service is enabled, otherwise false.</returns>
        public static bool IsEnabled(this ServiceController sc)
        {
            // Anything other than the disabled start type, including manual, counts as enabled.
            NativeMethods.QUERY_SERVICE_CONFIG config = NativeMethods.QueryServiceConfig(sc);
            return config.dwStartType != (uint)ServiceStartType.ServiceDisabled;
        }

        /// <summary>
        /// Starts without arguments and waits until running.
        /// </summary>
        public static void StartAndWait(this ServiceController sc)
        {
            StartAndWait(sc, null);
        }

        /// <summary>
        /// Starts a service with arguments and waits until service is started.
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <param name="arguments">The list of arguments</param>
        public static void StartAndWait(this ServiceController sc, params string[] arguments)
        {
            if (null == sc) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            // Refresh first so the early return reflects the current state, not a cached one.
            sc.Refresh();
            if (sc.Status == ServiceControllerStatus.Running)
            {
                return;
            }
            if (GenerateConsoleOutput) Console.Write("Starting {0}", sc.DisplayName);
            // A disabled service is skipped without error rather than failing in Start.
            if (IsEnabled(sc) == false)
            {
                if (GenerateConsoleOutput) Console.WriteLine(" - Service is disabled");
                return;
            }
            // Each loop step sleeps 250 ms; 480 steps give about 120 seconds before the timeout
            // path.
            TimeSpan waitPeriod = new TimeSpan(/* days */0, /* hours */0, /* minutes */0, /* seconds */0, /* milliseconds */250);
            int maxsecs = 480;
            if (arguments != null)
                sc.Start(arguments);
            else
                sc.Start();
            // Stopped counts as a failure only once StartPending has been seen, since the status
            // may still read Stopped right after Start.
            bool pendingStatus = false;
            while (sc.Status != ServiceControllerStatus.Running)
            {
                if (sc.Status == ServiceControllerStatus.StartPending)
                {
                    pendingStatus = true;
                }
                else if (pendingStatus && sc.Status == ServiceControllerStatus.Stopped)
                {
                    throw new InvalidOperationException("Start of service " + sc.DisplayName + " failed. Service stopped unexpected.");
                }
                System.Threading.Thread.Sleep(waitPeriod);
                // Once the counter drops below zero, every further step calls WaitForStatus, which
                // throws a timeout if the service is still not running 250 ms later.
                maxsecs--;
                // error case if e.g. timeout
                if (maxsecs < 0)
                {
                    // throws exception if service doesn't reach the desired status after the given timeout has expired. Another service related operation is already in progress or not started, so inspecting the status has not completed before this function is called. 
                    sc.WaitForStatus(ServiceControllerStatus.Running, waitPeriod);
                }
                if (GenerateConsoleOutput) Console.Write(".");
                // Status is cached by ServiceController; without Refresh the loop would never see
                // a change.
                sc.Refresh();
            }
            if (GenerateConsoleOutput) Console.WriteLine();
        }

        /// <summary>
        /// Stops a service and waits until it is stopped.
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        public static void StopAndWait(this ServiceController sc)
        {
            if (null == sc) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            sc.Refresh();
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
                return;
            }
            if (GenerateConsoleOutput) Console.Write("Stopping {0}", sc.DisplayName);
            // A disabled service that is still running is left running and reported as disabled.
            if (IsEnabled(sc) == false)
            {
                if (GenerateConsoleOutput) Console.WriteLine(" - Service is disabled");
                return;
            }
            // Same 250 ms step and about 120 second budget as StartAndWait; there is no check for
            // the service going back to running.
            TimeSpan waitPeriod = new TimeSpan(/* days */0, /* hours */0, /* minutes */0, /* seconds */0, /* milliseconds */250);
            int maxsecs = 480;
            sc.Stop();
            while (sc.Status != ServiceControllerStatus.Stopped)
            {
                System.Threading.Thread.Sleep(waitPeriod);
                maxsecs--;
                // error case if e.g. timeout
                if (maxsecs < 0)
                {
                    // throws exception if service doesn't reach the desired status after the given timeout has expired. Another service related operation is already in progress or not started, so inspecting the status has not completed before this function is called. 
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, waitPeriod);
                }
                if (GenerateConsoleOutput) Console.Write(".");
                sc.Refresh();
            }
            if (GenerateConsoleOutput) Console.WriteLine();
        }


        /// <summary>
        /// Returns the service user account.
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <returns>A <see cref="System.Security.Principal.NTAccount"/> containing the service user account.</returns>
        public static NTAccount GetAccount(this ServiceController sc)
        {
            NativeMethods.QUERY_SERVICE_CONFIG config = NativeMethods.QueryServiceConfig(sc);
            // Removes the local machine prefix ".\" so the name can be resolved as a plain
            // account, and maps "LocalSystem" to "SYSTEM", the name Windows resolves.
            var account = config.lpServiceStartName.Replace(@".\", string.Empty);
            if (string.Compare(account, "LocalSystem", StringComparison.OrdinalIgnoreCase) == 0)
            {
                account = "SYSTEM";
            }

            // Translating to a SID and back yields the canonical name, e.g. "NT AUTHORITY\SYSTEM".
            // It throws if the account cannot be resolved.
            NTAccount accountName = new NTAccount(account);
            SecurityIdentifier id = accountName.Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;
            return id.Translate(typeof(NTAccount)) as NTAccount;
        }

        /// <summary>
        /// The path of the service
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        public static string GetPath(this ServiceController sc)
        {
            NativeMethods.QUERY_SERVICE_CONFIG config = NativeMethods.QueryServiceConfig(sc);
            // Only quotes are removed; any arguments in the command line stay in the returned
            // text.
            return config.lpBinaryPathName.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Sets service SID type
        /// </summary>
        /// <param name="service">This ServiceController</param>
        /// <param name="sidType">SID type (None, Restricted or Unrestricted)</param>
        public static void SetSidType(this ServiceController service, ServiceSidType sidType)
        {
            if (null == service) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            // Maps the public enum onto the native one; unknown values are rejected before any
            // memory is allocated.
            NativeMethods.ServiceSidInfo ssi = new NativeMethods.ServiceSidInfo();
            switch (sidType)
            {
                case ServiceSidType.None:
                    ssi.serviceSidType = NativeMethods.ServiceSidType.None;
                    break;
                case ServiceSidType.Unrestricted:
                    ssi.serviceSidType = NativeMethods.ServiceSidType.Unrestricted;
                    break;
                case ServiceSidType.Restricted:
                    ssi.serviceSidType = NativeMethods.ServiceSidType.Restricted;
                    break;
                default:
                    throw new ArgumentException("Invalid SID type", "sidType");
            }

            IntPtr buffer = IntPtr.Zero;

            try
            {
                // The native call reads the struct from unmanaged memory, so it is copied there
                // and freed in finally even if the call fails.
                buffer = Marshal.AllocHGlobal(Marshal.SizeOf(ssi));
                Marshal.StructureToPtr(ssi, buffer, true);

                if (!NativeMethods.ChangeServiceConfig2(service.ServiceHandle, NativeMethods.ServiceConfigType.Sid, buffer))
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "ChangeServiceConfig2 failed");
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Sets service user account
        /// </summary>
        /// <param name="service">This ServiceController</param>
        /// <param name="accountName">Account Name in domain\user format.</param>
        /// <param name="password">Account password.</param>
        public static void SetAccount(this ServiceController service, string accountName, string password)
        {
            if (null == service) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            // SERVICE_NO_CHANGE and null leave every other setting untouched; only account and
            // password are changed.
            if (!NativeMethods.ChangeServiceConfig(
                service.ServiceHandle,
                NativeMethods.SERVICE_NO_CHANGE,
                NativeMethods.SERVICE_NO_CHANGE,
                NativeMethods.SERVICE_NO_CHANGE,
                null, null, IntPtr.Zero, null, accountName, password, null))
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// Sets start type type
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <param name="startType">Start type type (Delayed, Automatic etc).</param>
        public static void SetStartType(this ServiceController sc, ServiceStartType startType)
        {
            if (null == sc) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            // Only the start type changes; the result of the native call is not checked, so
            // failures pass silently.
            NativeMethods.ChangeServiceConfig(sc.ServiceHandle, NativeMethods.SERVICE_NO_CHANGE, (uint)startType, NativeMethods.SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null, null, null, null);
        }

        /// <summary>
        /// Changes service state to delayed-auto-start.
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <param name="delayed">Flag whether to change to/from delayed start or not.</param>
        /// <returns>True if successful, otherwise false.</returns>
        public static bool ChangeDelayedAutoStart(this ServiceController sc, bool delayed)
        {
            if (null == sc) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            NativeMethods.SERVICE_DELAYED_AUTO_START_INFO sca = new NativeMethods.SERVICE_DELAYED_AUTO_START_INFO();
            sca.fDelayedAutostart = delayed;
            // The flag struct is copied to unmanaged memory for ChangeServiceConfig2; failure is
            // reported only by the returned bool.
            IntPtr delayedPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeMethods.SERVICE_DELAYED_AUTO_START_INFO)));
            Marshal.StructureToPtr(sca, delayedPtr, true);

            // Sets STARTUP_TYPE to DELAY_AUTO_START
            bool bResult = NativeMethods.ChangeServiceConfig2(sc.ServiceHandle, NativeMethods.ServiceConfigType.DelAutoStart, delayedPtr);

            Marshal.FreeHGlobal(delayedPtr);

            return bResult;
        }

        /// <summary>
        /// Casts the raw native start type, so values without a matching enum member pass through
        /// unchanged.
        /// </summary>
        public static ServiceStartType GetStartType(this ServiceController sc)
        {
            return (ServiceStartType)NativeMethods.QueryServiceConfig(sc).dwStartType;
        }

        /// <summary>
        /// Sets service dependencies
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        /// <param name="dependentServices">The list of dependent services</param>
        public static void SetDependencies(this ServiceController sc, string[] dependentServices)
        {
            // An empty array is allowed and passes null, which leaves the dependencies unchanged.
            if (null == sc || null == dependentServices) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            string deps = null;
            if (dependentServices.Length != 0)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (string sd in dependentServices)
                {
                    // Each name is ended with a null character and the list is closed with one
                    // more, e.g. {"A","B"} gives "A\0B\0\0".
                    builder.AppendFormat("{0}\0", sd);
                }

                // Add final terminator
                builder.Append("\0");

                deps = builder.ToString();
            }
            // Only dependencies change; the native result is not checked.
            NativeMethods.ChangeServiceConfig(sc.ServiceHandle, NativeMethods.SERVICE_NO_CHANGE, NativeMethods.SERVICE_NO_CHANGE, NativeMethods.SERVICE_NO_CHANGE, null, null, IntPtr.Zero, deps, null, null, null);
        }

        /// <summary>
        /// Sets default recovery options (none).
        /// </summary>
        /// <param name="sc">This ServiceController</param>
        public static void SetDefaultRecoveryOptions(this ServiceController sc)
        {
            if (null == sc) throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());

            NativeMethods.SetDefaultRecoveryOptions(sc.ServiceHandle);
        }

        #endregion
    }
}

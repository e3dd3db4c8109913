/*
 * Wraps Windows service control for the setup program: starting, stopping and restarting services
 * through ServiceController, changing a service's start mode or logon account and reading its
 * configuration through the Service Control Manager API, and adding DCOM launch permissions in the
 * registry. The instance methods store the message of a caught exception in m_sError, which
 * GetErrorText returns, so a caller reads it right after a false result. The static SCM methods
 * open the manager, then the service with the one access right they need, make one call, and close
 * the service handle before the manager handle. RestartServiceWithDependencies builds a tree of
 * running dependents, stops it in one traversal and starts it in another. SetDcomRights gets the
 * service's logon account from GetServiceConfig and adds an entry for it to each listed AppID's
 * LaunchPermission.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceProcess;

using SWConfigDataSharedLib.Tracing;

namespace IfbSetup
{
    partial class ServiceHandler
    {
        /// <summary>
        /// Message of the last exception caught by StartService or StopService. Those methods and
        /// RestartService reset it on entry, so an empty value after a false result means the
        /// service did not reach the wanted state, rather than that a call threw.
        /// </summary>
        private string m_sError;
        /// <summary>
        /// Trace source for the static methods; only GetServiceConfig writes to it. The switch is
        /// named Main and defaults to level 3, which TraceSwitch reads as TraceLevel.Info.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(new TraceSwitch("Main", "Main", "3"), typeof(ServiceHandler), true);

        //------------------------------------------------------------------------------
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenSCManager(
            IntPtr lpMachineName,
            IntPtr lpDatabaseName,
            uint dwDesiredAccess
        );

        /// <summary>
        /// Returns a service handle or IntPtr.Zero. Callers pass one access right: 2 to change the
        /// configuration or 1 to query it, as their inline comments say.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenService(
            IntPtr hSCManager, 
            string lpServiceName, 
            uint dwDesiredAccess
        );

        /// <summary>
        /// Used for both service and manager handles; each caller closes the service handle before
        /// the manager handle it came from.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int CloseServiceHandle(
            IntPtr hSCObject
        );


        /// <summary>
        /// With no EntryPoint, CharSet.Unicode makes the marshaller bind to ChangeServiceConfigW.
        /// Every string-like parameter is an IntPtr, so callers can only pass IntPtr.Zero and leave
        /// that setting unchanged; SetStartModeToAutomatic uses this to change the start type
        /// alone.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int ChangeServiceConfig(
            IntPtr hService, 
            uint dwServiceType, 
            uint dwStartType, 
            uint dwErrorControl, 
            IntPtr lpBinaryPathName, 
            IntPtr lpLoadOrderGroup, 
            IntPtr lpdwTagId, 
            IntPtr lpDependencies, 
            IntPtr lpServiceStartName, 
            IntPtr lpPassword, 
            IntPtr lpDisplayName
        );

        /// <summary>
        /// Binds to the same ChangeServiceConfigW function, not to the Win32 ChangeServiceConfig2.
        /// The account name and password are marshalled as Unicode strings, so SetStartAccount can
        /// set them while every other value stays unchanged.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfigW", CharSet = CharSet.Unicode)]
        public static extern int ChangeServiceConfig2(
            IntPtr hService,
            uint dwServiceType,
            uint dwStartType,
            uint dwErrorControl,
            IntPtr lpBinaryPathName,
            IntPtr lpLoadOrderGroup,
            IntPtr lpdwTagId,
            IntPtr lpDependencies,
            String lpServiceStartName,
            String lpPassword,
            IntPtr lpDisplayName
        );

        /// <summary>
        /// Fills the caller's buffer with the configuration structure followed by the strings it
        /// points to. A nonzero result means success; pcbBytesNeeded reports the size needed when
        /// the buffer is too small.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int QueryServiceConfig(IntPtr hService,
            IntPtr intPtrQueryConfig, UInt32 cbBufSize,
            ref UInt32 pcbBytesNeeded);

        /// <summary>
        /// Read right after a failed SCM call to return its Win32 error code.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetLastError();

        /// <summary>
        /// Returns the message left by the last StartService or StopService call; it is empty if
        /// that call caught no exception.
        /// </summary>
        public string GetErrorText()
        {
            return m_sError;
        }

        /// <summary>
        /// Issues Start only when the service is Stopped; a_rbWasStopped tells the caller whether a
        /// start was issued. Returns true only when the service ends up Running. Exceptions, such
        /// as an unknown service name or a wait that times out, are caught, and their message goes
        /// to m_sError.
        /// </summary>
        public bool StartService(string a_sService, ref bool a_rbWasStopped)
        {
            m_sError = "";
            ServiceController cService = new ServiceController(a_sService);
            // Five-minute limit for WaitForStatus below; if the service is not Running by then,
            // WaitForStatus throws, which the catch turns into false.
            TimeSpan cTimeout = new TimeSpan(0, 5, 0);

            a_rbWasStopped = false;

            try
            {
                if (cService.Status == ServiceControllerStatus.Stopped)
                {
                    a_rbWasStopped = true;
                    cService.Start();
                    cService.WaitForStatus(ServiceControllerStatus.Running, cTimeout);
                }

                // Reached after the wait, and also directly when the service was not Stopped. Any
                // state other than Running, for example Paused or StartPending, gives false with
                // an empty error text.
                if (cService.Status != ServiceControllerStatus.Running)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                string str = e.GetType().ToString();
                m_sError = e.Message;
                return false;
            }

            return true;
        }



        //----------------------------------------------------
        public bool StopService(string a_sService, ref bool a_rbWasStopped)
        {
            // Mirrors StartService: issues Stop only when the service is not already Stopped and
            // waits up to two minutes. a_rbWasStopped is true when nothing had to be stopped.
            // Returns true only when the final status is Stopped.
            m_sError = "";
            ServiceController cService = new ServiceController(a_sService);
            TimeSpan cTimeout = new TimeSpan(0, 2, 0);

            a_rbWasStopped = true;

            try
            {
                if (cService.Status != ServiceControllerStatus.Stopped)
                {
                    a_rbWasStopped = false;
                    cService.Stop();
                    cService.WaitForStatus(ServiceControllerStatus.Stopped, cTimeout);
                }

                if (cService.Status != ServiceControllerStatus.Stopped)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                m_sError = e.Message;
                return false;
            }

            return true;
        }

        //----------------------------------------------------
        public bool RestartService(string a_sService)
        {
            // Stops the service, then starts it; the start is tried only if the stop succeeded. A
            // service that was already stopped is therefore started as well. m_sError holds the
            // message from whichever call failed.
            bool bWasStopped = false;

            m_sError = "";
            if (false == StopService(a_sService, ref bWasStopped)) return false;
            return StartService(a_sService, ref bWasStopped);
        }
        //----------------------------------------------------
        public static UInt32 SetStartModeToAutomatic(string a_sService)
        {
            // Sets the service's start type to automatic and leaves every other setting as it is.
            // Returns 0 on success, or the Win32 error code of the first step that failed: opening
            // the manager with the connect right, opening the service with the change-config
            // right, or the change itself.
            IntPtr hSCM, hService;
            UInt32 errorCode = 0;
            hSCM = ServiceHandler.OpenSCManager(
                IntPtr.Zero,
                IntPtr.Zero,
                1u              //SC_MANAGER_CONNECT
                );
            if (hSCM == IntPtr.Zero)
            {
                errorCode = ServiceHandler.GetLastError();
            }
            else
            {
                hService = ServiceHandler.OpenService(
                    hSCM,
                    a_sService,
                    2u          //SERVICE_CHANGE_CONFIG
                    );
                if (hService == IntPtr.Zero)
                {
                    errorCode = ServiceHandler.GetLastError();
                }
                else
                {
                    // A zero result means failure. The 0xFFFFFFFF values and IntPtr.Zero pointers
                    // leave those settings as they are, so only the start type value 2 is written.
                    if (0 == ServiceHandler.ChangeServiceConfig(
                        hService,
                        0xFFFFFFFF,     //unchanged
                        2u,             //SERVICE_AUTO_START
                        0xFFFFFFFF,     //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero     //unchanged
                        ))
                    {
                        errorCode = ServiceHandler.GetLastError();
                    }
                    // Closed whether or not the change succeeded, after the error code has been
                    // read.
                    ServiceHandler.CloseServiceHandle(hService);
                }
                ServiceHandler.CloseServiceHandle(hSCM);
            }

            return errorCode;
        }

        //----------------------------------------------------
        public static UInt32 SetStartAccount(string a_sService, string a_sAccount, string a_sPassword)
        {
            // Sets the account the service logs on as and its password. It uses the same open,
            // change and close sequence and the same return codes as SetStartModeToAutomatic.
            IntPtr hSCM, hService;
            UInt32 errorCode = 0;
            hSCM = ServiceHandler.OpenSCManager(
                IntPtr.Zero,
                IntPtr.Zero,
                1u              //SC_MANAGER_CONNECT
                );
            if (hSCM == IntPtr.Zero)
            {
                errorCode = ServiceHandler.GetLastError();
            }
            else
            {
                hService = ServiceHandler.OpenService(
                    hSCM,
                    a_sService,
                    2u          //SERVICE_CHANGE_CONFIG
                    );
                if (hService == IntPtr.Zero)
                {
                    errorCode = ServiceHandler.GetLastError();
                }
                else
                {
                    

                    // Only the account and the password are passed as values; the service type,
                    // start type, error control and all pointer arguments are left unchanged.
                    if (0 == ServiceHandler.ChangeServiceConfig2(
                        hService,
                        0xFFFFFFFF,     //unchanged
                        0xFFFFFFFF,     //unchanged
                        0xFFFFFFFF,     //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        IntPtr.Zero,    //unchanged
                        a_sAccount,
                        a_sPassword,
                        IntPtr.Zero     //unchanged
                        ))
                    {
                        errorCode = ServiceHandler.GetLastError();
                    }
                    ServiceHandler.CloseServiceHandle(hService);
                }
                ServiceHandler.CloseServiceHandle(hSCM);
            }

            
            string sBlank = "                                                                                      ";
            a_sPassword = sBlank.Substring(0, a_sPassword.Length);

            return errorCode;
        }


        /// <summary>
        /// Reads the service's logon account and whether its start type is automatic. Returns true
        /// only when QueryServiceConfig succeeds; otherwise the ref arguments keep the caller's
        /// values and the cause is only traced. Opens the manager with the connect right and the
        /// service with the query-config right.
        /// </summary>
        public static bool GetServiceConfig(string a_sService, ref string a_sAccount, ref bool a_bAutomaticStart)
        {
            ClassTrace.TraceInfo("GetServiceConfig", "({0})", a_sService);
            IntPtr hSCM, hService;
            bool ret = false;
            hSCM = ServiceHandler.OpenSCManager(
                IntPtr.Zero,
                IntPtr.Zero,
                1u              //SC_MANAGER_CONNECT
                );
            if (hSCM == IntPtr.Zero)
            {
                ClassTrace.TraceError("GetServiceConfig", "hSCM == (IntPtr)0");
            }
            else
            {
                ClassTrace.TraceInfo("GetServiceConfig", "OpeningService");
                hService = ServiceHandler.OpenService(
                    hSCM,
                    a_sService,
                    1u          //SERVICE_QUERY_CONFIG
                    );
                if (hService == IntPtr.Zero)
                {
                    ClassTrace.TraceError("GetServiceConfig", "Service not found");
                }
                else
                {
                    IntPtr intPtrLocalBuffer;
                    uint bytesNeeded = 0;
                    // One fixed 8192-byte buffer must hold the structure and all its strings; a
                    // larger configuration makes the query return zero and the method return
                    // false.
                    uint buflen = 8192;
                    SCQueryService scqs = new ServiceHandler.SCQueryService();

                    intPtrLocalBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)buflen);
                    ClassTrace.TraceInfo("GetServiceConfig", "QueryService...");
                    if ( 0 != ServiceHandler.QueryServiceConfig(
                        hService,
                        intPtrLocalBuffer,
                        buflen,
                        ref bytesNeeded))
                    {
                        // The copy must come before FreeHGlobal on the next line, because the
                        // structure's string pointers point into this same buffer.
                        System.Runtime.InteropServices.Marshal.PtrToStructure(intPtrLocalBuffer, scqs);
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrLocalBuffer);
                        ClassTrace.TraceInfo("GetServiceConfig", "QueryService done");

                        a_sAccount = scqs.lpServiceStartName;
                        // Start type 2 is the value SetStartModeToAutomatic writes as
                        // SERVICE_AUTO_START.
                        a_bAutomaticStart = (2 == scqs.dwStartType);
                        ret = true;
                    }
                    ClassTrace.TraceInfo("GetServiceConfig", "Closing Service");
                    ServiceHandler.CloseServiceHandle(hService);
                }
                ClassTrace.TraceInfo("GetServiceConfig", "Closing ServiceHandler");
                ServiceHandler.CloseServiceHandle(hSCM);
            }
            ClassTrace.TraceInfo("GetServiceConfig", "result: {0}", ret);
            return ret;
        }


        /// <summary>
        /// Recursively adds under a_cRoot each dependent service that is neither Stopped nor
        /// StopPending, then that service's own running dependents. The root's data must be a
        /// ServiceController. Stopped dependents are skipped together with their own dependents. A
        /// service that depends on two tree members appears under each of them.
        /// </summary>
        private static void BuildDependencyTreeForRunningServices(CTree a_cRoot)
        {
            int iCnt;
            ServiceController[] cDependentService = ((ServiceController)a_cRoot.GetData()).DependentServices;
            
            for (iCnt = 0; iCnt < cDependentService.Length; iCnt++)
            {
                ServiceController cCurrent = cDependentService[iCnt];

                if (cCurrent.Status != ServiceControllerStatus.Stopped &&
                    cCurrent.Status != ServiceControllerStatus.StopPending)
                {
                    BuildDependencyTreeForRunningServices(a_cRoot.Add(cCurrent));
                }
            }
        }



        /// <summary>
        /// If the service is Stopped or StopPending, nothing is stopped: the service is started
        /// only when a_bStart is true, otherwise the method returns true. For example, a
        /// StopPending service with a_bStart true is not Stopped yet, so StartService returns
        /// false. A running service is stopped and restarted together with its running dependents,
        /// whatever a_bStart says.
        /// </summary>
        public bool RestartServiceWithDependencies(string a_sService, bool a_bStart)
        {
            ServiceController cService = new ServiceController(a_sService);
            CTree cTree = new CTree(cService);
            bool bWasStopped = false;

            if (cService.Status == ServiceControllerStatus.Stopped ||
                cService.Status == ServiceControllerStatus.StopPending)
            {
                if (a_bStart)
                {
                    return StartService(a_sService, ref bWasStopped);
                }
                return true;
            }

            BuildDependencyTreeForRunningServices(cTree);

            //Stop the services
            CTree.CIteratorPost cTreeIter =  new CTree.CIteratorPost(cTree);
            // Stops each node in CIteratorPost order. The first service that fails to stop ends
            // the method with false, and nothing is started again.
            while (cTreeIter.GetNode() != null)
            {
                ServiceController cCurrent = (ServiceController)cTreeIter.GetNode().GetData();
                
                if (false == StopService(cCurrent.ServiceName, ref bWasStopped))
                {
                    return false;
                }
                cTreeIter.Proceed();
            }


            //start the services
            CTree.CIteratorPre cPreTreeIter = new CTree.CIteratorPre(cTree);
            // Starts each node in CIteratorPre order. A failed start gets one retry after 20
            // seconds (20000 ms); a second failure returns false, and the nodes after it are not
            // started.
            while (cPreTreeIter.GetNode() != null)
            {
                ServiceController cCurrent = (ServiceController)cPreTreeIter.GetNode().GetData();

                if (false == StartService(cCurrent.ServiceName, ref bWasStopped))
                {
                    //Try it again after sleeping some seconds
                    System.Threading.Thread.Sleep(20000);
                    if (false == StartService(cCurrent.ServiceName, ref bWasStopped))
                    {
                        return false;
                    }
                }
                cPreTreeIter.Proceed();
            }

            return true;
        }

        //----------------------------------------------------
        static public bool SetDcomRights(string a_sService, string[] a_asComponentIds)
        {
            // Adds an entry for the logon account of a_sService to the DCOM LaunchPermission of
            // each listed AppID. Returns false if the service configuration cannot be read or the
            // account name cannot be translated to a SID; both checks happen before any registry
            // write.
            string sAccount = null;
            bool bAutomaticStart = false;

            if (false == GetServiceConfig(a_sService, ref sAccount, ref bAutomaticStart))
            {
                return false;
            }

            //1. Get the SID

            System.Security.Principal.NTAccount cAccountNT = new System.Security.Principal.NTAccount(sAccount);
            System.Security.Principal.SecurityIdentifier cSid;
            try
            {
                // Translate throws when the name maps to no SID, which returns false here.
                cSid = (System.Security.Principal.SecurityIdentifier)cAccountNT.Translate(typeof(System.Security.Principal.SecurityIdentifier));
            }
            catch (Exception )
            {
                return false;
            }





            foreach (string sComponentId in a_asComponentIds)
            {
                // An id X is looked up under HKEY_CLASSES_ROOT as AppID\{X}, with the braces added
                // here.
                string sLaunchPermission = @"AppID\{" + sComponentId + "}";

                byte[] launchPermission;
                System.Security.AccessControl.RawSecurityDescriptor security = null;

                try
                {
                  
                    // A missing value gives null, and any exception is handled the same way, as if
                    // the AppID had no LaunchPermission.
                    launchPermission = (byte[])IpPbx.Win32.Registry.ClassesRoot.OpenSubKey(sLaunchPermission).GetValue("LaunchPermission");
                }
                catch (Exception)
                {
                    launchPermission = null;
                }

                // Without a LaunchPermission of its own, the AppID starts from the machine-wide
                // DefaultLaunchPermission. All entries of its DACL are removed, so the new entry
                // becomes the only one in the list.
                if (null == launchPermission)
                {
                    try
                    {
                        //Read the security for all objects
                        launchPermission = (byte[])IpPbx.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Ole").GetValue("DefaultLaunchPermission");
                    }
                    catch (Exception)
                    {
                        // An unreadable default ends the whole loop with false; AppIDs handled
                        // before this one keep the values already written.
                        return false;
                    }
                    
                    security = new System.Security.AccessControl.RawSecurityDescriptor(launchPermission, 0);
                    
                    while (security.DiscretionaryAcl.Count > 0)
                    {
                        security.DiscretionaryAcl.RemoveAce(0);
                    }
                }
                else
                {
                    // An existing LaunchPermission is kept and the new entry is added to it.
                    // Running the method twice for the same account inserts a second entry.
                    security = new System.Security.AccessControl.RawSecurityDescriptor(launchPermission, 0);
                }

                // Access mask of the inserted allow entry.
                const int KEY_QUERY_VALUE = 10;


                System.Security.AccessControl.CommonAce cAcl = new System.Security.AccessControl.CommonAce(System.Security.AccessControl.AceFlags.None, System.Security.AccessControl.AceQualifier.AccessAllowed, KEY_QUERY_VALUE, cSid, false, null);


                // Index 0 puts the new allow entry ahead of every existing entry.
                security.DiscretionaryAcl.InsertAce(0, cAcl);
                // The descriptor is written into a buffer of exactly BinaryLength bytes and stored
                // as a binary value; CreateSubKey creates the AppID key if it does not exist yet.
                byte[] sddlForm = new byte[security.BinaryLength];
                security.GetBinaryForm(sddlForm, 0);
                IpPbx.Win32.Registry.ClassesRoot.CreateSubKey(sLaunchPermission).SetValue("LaunchPermission", sddlForm);
            }
            return true;
        }

        //----------------------------------------------------
        static public bool SetDcomRight(string sComponentId, string sAccountName, int iPermission)
        {
            // Single-AppID form of the same change: grants sAccountName the mask iPermission. Here
            // a failed SID translation or an unreadable default is not caught, so the exception
            // reaches the caller; otherwise the method returns true.
            System.Security.Principal.NTAccount cAccountNT = new System.Security.Principal.NTAccount(sAccountName);
            System.Security.Principal.SecurityIdentifier cSid = (System.Security.Principal.SecurityIdentifier)cAccountNT.Translate(typeof(System.Security.Principal.SecurityIdentifier));
            string sLaunchPermission = @"AppID\{" + sComponentId + "}";

            byte[] launchPermission;

            
            try
            {
                launchPermission = (byte[])IpPbx.Win32.Registry.ClassesRoot.OpenSubKey(sLaunchPermission).GetValue("LaunchPermission");
            }
            catch (Exception )
            {
                launchPermission = null;
            }

            System.Security.AccessControl.RawSecurityDescriptor security = null;

            if (null == launchPermission)
            {
                //Read the security for all objects
                launchPermission = (byte[])IpPbx.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Ole").GetValue("DefaultLaunchPermission");
                security = new System.Security.AccessControl.RawSecurityDescriptor(launchPermission, 0);
                while (security.DiscretionaryAcl.Count > 0)
                {
                    security.DiscretionaryAcl.RemoveAce(0);
                }
            }
            else
            {
                security = new System.Security.AccessControl.RawSecurityDescriptor(launchPermission, 0);
            }

            // iPermission is used directly as the access mask of the new allow entry.
            System.Security.AccessControl.CommonAce cAcl = new System.Security.AccessControl.CommonAce(System.Security.AccessControl.AceFlags.None, System.Security.AccessControl.AceQualifier.AccessAllowed, iPermission, cSid, false, null);

            security.DiscretionaryAcl.InsertAce(0, cAcl);
            byte[] sddlForm = new byte[security.BinaryLength];
            security.GetBinaryForm(sddlForm, 0);
            IpPbx.Win32.Registry.ClassesRoot.CreateSubKey(sLaunchPermission).SetValue("LaunchPermission", sddlForm);
            
            return true;
        }
    }


}

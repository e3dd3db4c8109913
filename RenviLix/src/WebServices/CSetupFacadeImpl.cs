/*
 * Exposes setup operations as a WCF service: reading and writing the network address, ports, fax
 * server name and encrypted database connection strings held by DBConfig, reporting component
 * versions, reporting the setup-mode flag, and raising thread pool minimums. Every operation first
 * logs the call through SDiagnostics.OnCallReceived, then delegates to DBConfig or the framework.
 * On any exception it traces the message and rethrows a FaultException<TException> built by
 * SSoapException, so clients receive a typed SOAP fault. Setup mode lives in a static flag that
 * the operations only read.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.ServiceModel;
using RenviLix.Transport;
using RenviLix.WebServices.Interfaces;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices.WCFUtils;
using LanvaNex.Config;
using System.Threading;


namespace RenviLix.WebServices
{
    /// <summary>
    /// One instance serves every client, and ConcurrencyMode.Multiple lets calls run on several
    /// threads at once, so DBConfig may be called concurrently. 2147483647 is int.MaxValue, which
    /// lifts the serializer's object count limit. IncludeExceptionDetailInFaults also exposes
    /// details for exceptions that are not wrapped in the typed fault.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,
   ConcurrencyMode = ConcurrencyMode.Multiple,
   InstanceContextMode = InstanceContextMode.Single,
   MaxItemsInObjectGraph = 2147483647)]
    public class CSetupFacadeImpl : ISetupFacade
    {
        #region properties
        /// <summary>
        /// Shared trace source passed to OnCallReceived and used by every catch block for
        /// TraceError.
        /// </summary>
        private static STraceInfo ClassTrace =
             new STraceInfo(TraceModules.SetupFacade, typeof(CSetupFacadeImpl));        

        /// <summary>
        /// Static and internal, so code elsewhere in the assembly can set it without going through
        /// the property; its value is shared by every caller.
        /// </summary>
        internal static bool _sSetupModusEnabled = false;

        /// <summary>
        /// Public static accessor for the flag that IsSetupModusEnabled reports to clients.
        /// </summary>
        public static Boolean SetupModusEnabled
        {
            get
            {
                return _sSetupModusEnabled;
            }
            set
            {
                _sSetupModusEnabled = value;
            }
        }
        #endregion

        public void SetIPAddress(String ipAddress)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetIPAddress", false);               
                if (ipAddress != null && ipAddress.Length > 0)
                {
                    DBConfig.setIPAddress(IPAddress.Parse(ipAddress));
                }
                else
                {
                    DBConfig.setIPAddress(null);
                }                       
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetIPAddress", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public String GetIPAddress()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetIPAddress", false);

                // With no stored address this returns null rather than calling ToString on null.
                if (DBConfig.getIPAddress() == null)
                    return null;

                return DBConfig.getIPAddress().ToString();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetIPAddress", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        /// <summary>
        /// The name is stored as given, with no check for null, empty or format.
        /// </summary>
        public void SetFaxServer(String FaxServer)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetFaxServer", false);
                DBConfig.FaxSrvName = FaxServer;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetFaxServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        public String GetFaxServer()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFaxServer", false);
                return DBConfig.FaxSrvName;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFaxServer", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        /// <summary>
        /// UInt16 keeps the port within 0 to 65535 at the contract level; within that range,
        /// including 0, the value goes to DBConfig unchecked.
        /// </summary>
        public void SetTCPPort(UInt16 TCPPort)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetTCPPort", false);
                DBConfig.setTCPPort(TCPPort);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetTCPPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        /// <summary>
        /// Same pattern as SetTCPPort, storing the HTTP port through DBConfig.setHTTPPort.
        /// </summary>
        public void SetHTTPPort(UInt16 HTTPPort)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetHTTPPort", false);
                DBConfig.setHTTPPort(HTTPPort);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetHTTPPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        public UInt16 GetTCPPort()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetTCPPort", false);
                return DBConfig.getTCPPort();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTCPPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        /// <summary>
        /// The string goes to DBConfig unchanged; this method performs no encryption or decryption
        /// itself.
        /// </summary>
        public void SetCryptedCDSDBConnectionString(String dbConnectionString)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetCryptedCDSDBConnectionString", false);
                DBConfig.setCryptedDBConnectionString(dbConnectionString);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetCryptedCDSDBConnectionString", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }            
        }

        public String GetCryptedCDSDBConnectionString()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCryptedCDSDBConnectionString", false);
                return DBConfig.getCryptedDBConnectionString();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCryptedCDSDBConnectionString", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Report database counterpart of SetCryptedCDSDBConnectionString, passing the value
        /// through unchanged.
        /// </summary>
        public void SetCryptedReportDBConnectionString(String dbConnectionString)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetCryptedReportDBConnectionString", false);
                DBConfig.setCryptedReportDBConnectionString(dbConnectionString);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetCryptedReportDBConnectionString", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        /// <summary>
        /// Returns whatever DBConfig holds for the report connection string, without decoding it.
        /// </summary>
        public String GetCryptedReportDBConnectionString()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCryptedReportDBConnectionString", false);
                return DBConfig.getCryptedReportDBConnectionString();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCryptedReportDBConnectionString", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Collects versions on a best-effort basis. Each TVersion is built in its own try with an
        /// empty catch, so a missing or unreadable component is silently skipped, and the array
        /// holds fewer entries in the fixed order listed. The outer catch covers only failures
        /// outside those blocks, such as resolving the folder.
        /// </summary>
        public TVersion[] GetVersions()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetVersions", false);

                List<TVersion> versions = new List<TVersion>();

                // GetEntryAssembly returns the host executable; it can be null when there is no
                // managed entry point, which leads to a NullReferenceException and a fault.
                String folderName = Assembly.GetEntryAssembly().Location;
                // Cuts at the last backslash to drop the file name, e.g. C:\App\Svc.exe becomes
                // C:\App. Without a backslash, LastIndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException, which the outer catch turns into a fault.
                folderName = folderName.Substring(0, folderName.LastIndexOf(@"\"));
                try
                {
                    // The two executables are located by file name inside the entry assembly's
                    // folder.
                    versions.Add(new TVersion(folderName,"IpPbxSrv.exe"));
                }
                catch { }
                try
                {
                    versions.Add(new TVersion(folderName, "LinkMgr.exe"));
                }
                catch { }

                try
                {
                    // The remaining entries are identified through TVersion.KnownAssemblies
                    // instead of a folder and file name.
                    versions.Add(new TVersion(TVersion.KnownAssemblies.IpPbxCDSLib));
                }
                catch { }

                try
                {
                    versions.Add(new TVersion(TVersion.KnownAssemblies.IpPbxCDSService));
                }
                catch { }

                try
                {
                    versions.Add(new TVersion(TVersion.KnownAssemblies.IpPbxCDSSharedLib));
                }
                catch { }

                try
                {
                    versions.Add(new TVersion(TVersion.KnownAssemblies.IpPbxWebServiceLib));
                }
                catch { }

                try
                {
                    versions.Add(new TVersion(TVersion.KnownAssemblies.IpPbxSharedServiceLib));
                }
                catch { }

                try
                {
                    versions.Add(new TVersion(TVersion.KnownAssemblies.IpPbxPresMgr));
                }
                catch { }

                return versions.ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetVersions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the static flag, so every client sees the same value.
        /// </summary>
        public Boolean IsSetupModusEnabled()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IsSetupModusEnabled", false);
                return SetupModusEnabled;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IsSetupModusEnabled", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// ThreadPool.SetMinThreads returns false instead of throwing when it rejects the values,
        /// e.g. negative numbers or values above the current maximums. That result is passed back
        /// to the client, and a change applies to the whole process pool, not only to this service.
        /// </summary>
        public bool SetMinThreads(Int32 workerThreads, Int32 completionPortThreads)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetMinThreads", false);
                return ThreadPool.SetMinThreads(workerThreads, completionPortThreads);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetMinThreads", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
    }
}

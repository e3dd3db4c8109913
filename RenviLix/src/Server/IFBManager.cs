/*
 * Holds one process-wide copy of the standby configuration: the server role, the master and
 * standby host names with their DNS-resolved FQDNs, and whether the local instance is active.
 * Every public static member locks ms_Lock and works on the single ms_Singleton instance. The data
 * arrives in one of two ways: SetIFBConfig pushes it, or SetActiveState, GetConfig or GetConfigEx
 * read it from the registry the first time they find the instance uninitialized. Both paths end in
 * GetServerFQDNs. bIsActive and bIsActiveMaster load nothing and throw until one of those paths
 * has marked the instance initialized.
 */
using LanvaNex.Config;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Generic;
using System.Net;

namespace RenviLix.Server
{
    /// <summary>
    /// Represents the global Standby Configuration
    /// </summary>
    internal class IFBManager
    {
        /// <summary>
        /// Reached only through the static ms_Singleton initializer. The host names must start as
        /// empty strings, not null, because ReadConfigFromRegistry reads m_strMasterServer.Length
        /// when the registry has no MasterServer value.
        /// </summary>
        private IFBManager()
        {
            m_bIntitialzed = false;

            m_bActive = false;
            m_strMasterServer = string.Empty;
            m_strMasterServerFqdn = string.Empty;
            m_strStandbyServer = string.Empty;
            m_strStandbyServerFqdn = string.Empty;
            m_dLastRCWReload = DateTime.MinValue;
        }

        /// <summary>
        /// Takes the configuration from the caller and marks the instance initialized, so no
        /// registry read happens afterwards. IfbType is cast straight to StandbyServerType without
        /// a range check. The DNS lookups in GetServerFQDNs run inside the lock, so every other
        /// reader waits until they finish.
        /// </summary>
        public static void SetIFBConfig(int IfbType, string sMasterHost, string sStandbyHost)
        {
            lock (ms_Lock)
            {
                ms_Singleton.m_bIntitialzed = true;
                ms_Singleton.m_eStandbyType = (StandbyServerType)IfbType;
                ms_Singleton.m_strMasterServer = sMasterHost;
                ms_Singleton.m_strStandbyServer = sStandbyHost;
                ms_Singleton.GetServerFQDNs();
            }
        }

        /// <summary>
        /// Reads the registry first if nothing is loaded yet, so the role and host names exist
        /// before the flag is used. That read never touches m_bActive, so the value set here always
        /// wins.
        /// </summary>
        public static void SetActiveState(bool bIsActive)
        {
            lock (ms_Lock)
            {
                ClassTrace.TraceInfo("SetActiveState", "bIsActive: {0}", bIsActive);

                if (!ms_Singleton.m_bIntitialzed)
                {
                    ms_Singleton.ReadConfigFromRegistry();
                }

                ms_Singleton.m_bActive = bIsActive;
            }
        }

        //this is the MasterHostname-Name that is read from the registry. This value is used by System notification for the Active-Information...
        //Exchange the name with the current hostname if the registry contains no master-hostname
        public static string sMasterHostname
        {
            // Never triggers a registry read. Before initialization it reports the local machine
            // name. Afterwards it returns the stored master name, which stays empty on a Standby
            // node whose registry has no MasterServer value.
            get
            {
                lock (ms_Lock)
                {
                    if (!ms_Singleton.m_bIntitialzed) return Environment.MachineName;
                    else return ms_Singleton.m_strMasterServer;
                }
            }
        }




        /// <summary>
        /// Indicates whether the local instance is active or not
        /// </summary>
        public static bool bIsActive
        {
            get
            {
                lock (ms_Lock)
                {
                    // Unlike GetConfig, this getter never loads the registry. SetIFBConfig,
                    // SetActiveState or a GetConfig call must have completed first, or the call
                    // throws.
                    if (!ms_Singleton.m_bIntitialzed)
                    {
                        throw new SConfigDataException(SMessageResources.conf_DataException_120);
                    }

                    return ms_Singleton.m_bActive;
                }
            }
        }

        /// <summary>
        /// Indicates whether the loacl instance is active and not standby
        /// On a standalone system this state is equal to bIsActive
        /// </summary>
        public static bool bIsActiveMaster
        {
            get
            {
                lock (ms_Lock)
                {
                    if (!ms_Singleton.m_bIntitialzed)
                    {
                        throw new SConfigDataException(SMessageResources.conf_DataException_120);
                    }

                    // True only for an active node whose role is not Standby. For example, active
                    // with role Standalone gives true, while an active Standby node or any
                    // inactive node gives false.
                    return ms_Singleton.m_bActive && (ms_Singleton.m_eStandbyType != StandbyServerType.Standby);
                }
            }
        }

        /// <summary>
        /// Gets the full standby configuration
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="bIsActive"></param>
        /// <param name="strMaster"></param>
        /// <param name="strStandby"></param>
        public static void GetConfig(out StandbyServerType eType, out bool bIsActive, out string strMaster, out string strStandby)
        {
            // Loads the registry on first use. If the key cannot be opened, the instance stays
            // uninitialized and the defaults come back (empty hosts, inactive), and the next call
            // tries the read again.
            lock (ms_Lock)
            {
                if (!ms_Singleton.m_bIntitialzed)
                {
                    ms_Singleton.ReadConfigFromRegistry();
                }

                eType = ms_Singleton.m_eStandbyType;
                bIsActive = ms_Singleton.m_bActive;
                strMaster = ms_Singleton.m_strMasterServer;
                strStandby = ms_Singleton.m_strStandbyServer;
            }
        }

        /// <summary>
        /// Gets the full standby configuration including masterFQDN and standbyFQDN
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="bIsActive"></param>
        /// <param name="strMasterFqdn"></param>
        /// <param name="strStandbyFqdn"></param>
        public static void GetConfigEx(out StandbyServerType eType, out bool bIsActive, out string strMasterFqdn, out string strStandbyFqdn)
        {
            // Works like GetConfig but returns the FQDN fields. These equal the plain names when a
            // name already contains a dot or DNS resolution failed.
            lock (ms_Lock)
            {
                if (!ms_Singleton.m_bIntitialzed)
                {
                    ms_Singleton.ReadConfigFromRegistry();
                }

                eType = ms_Singleton.m_eStandbyType;
                bIsActive = ms_Singleton.m_bActive;
                strMasterFqdn = ms_Singleton.m_strMasterServerFqdn;
                strStandbyFqdn = ms_Singleton.m_strStandbyServerFqdn;
            }
        }

        /// <summary>
        /// Reads the standby configuration from the registry.
        /// Note: The configuration can only be read on the Master or Standby server not on
        /// a client server
        /// </summary>
        private void ReadConfigFromRegistry()
        {
            ClassTrace.TraceInfo("ReadConfFromReg", "Reading Standby Configuration");
            Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DBConfig.IpPbxSrvAppRegKey, false);
            // A missing key returns before m_bIntitialzed is set, so every later lazy caller
            // retries the read.
            if (regkey == null)
            {
                return;
            }

            try
            {
                List<string> listOfValueNames = new List<string>(regkey.GetValueNames());
                // Role used when the StandbyType value is absent.
                string strType = "STANDALONE";

                //read type
                if (listOfValueNames.Contains("StandbyType"))
                {
                    strType = (string)regkey.GetValue("StandbyType");
                }

                //evaluate type
                if (strType.ToUpper().CompareTo("MASTER") == 0)
                {
                    m_eStandbyType = StandbyServerType.Master;
                }
                if (strType.ToUpper().CompareTo("STANDBY") == 0)
                {
                    m_eStandbyType = StandbyServerType.Standby;
                }
                if (strType.ToUpper().CompareTo("STANDALONE") == 0)
                {
                    m_eStandbyType = StandbyServerType.Standalone;
                }

                //read server
                if (listOfValueNames.Contains("MasterServer"))
                {
                    m_strMasterServer = (string)regkey.GetValue("MasterServer");
                }
                // An empty master name falls back to this machine unless this node is the standby.
                // For example, a Standalone server without a MasterServer value becomes its own
                // master.
                if (m_strMasterServer.Length == 0 && m_eStandbyType != StandbyServerType.Standby)
                {
                    m_strMasterServer = Environment.MachineName;
                }

                //standby server
                if (m_eStandbyType != StandbyServerType.Standby)
                {
                    if (listOfValueNames.Contains("StandbyServer"))
                    {
                        m_strStandbyServer = (string)regkey.GetValue("StandbyServer");
                    }
                }
                else
                {
                    // A standby node always names itself as the standby and ignores any
                    // StandbyServer value. Other roles take the registry value when present,
                    // otherwise they keep the earlier name.
                    m_strStandbyServer = Environment.MachineName;
                }

                // Runs only after both names are settled, since the FQDNs are derived from them.
                GetServerFQDNs();
            }
            catch (Exception e)
            {
                // Errors such as a non-string value failing the string cast are only traced.
                // Fields assigned before the failure keep their new values.
                ClassTrace.TraceWarning("ReadConfFromReg", e.Message);
                ClassTrace.TraceExceptionVerbose(e);
            }
            finally
            {
                // Closes the key on every path, including after a caught exception.
                regkey.Close();
            }

            ClassTrace.TraceInfo("ReadConfFromReg", "ServerType: '{0}' / MasterHost: '{1}' / MasterFQDN: '{2}' / StandbyHost: '{3}' / StandbyFQDN: '{4}'", 
                m_eStandbyType, m_strMasterServer, m_strMasterServerFqdn, m_strStandbyServer, m_strStandbyServerFqdn);

            // Reached even after a caught exception, so a partial read still counts as initialized
            // and is not retried.
            m_bIntitialzed = true;
        }

        /// <summary>
        /// Starts each FQDN as the plain name, then asks DNS only about non-empty names without a
        /// dot. A single label such as 'pbx1' is replaced by the host name DNS returns, while a
        /// dotted name is kept as it is. Both lookups share one try, so a failure on the master
        /// leaves the standby FQDN at its plain name too. Errors are traced and never thrown.
        /// </summary>
        private void GetServerFQDNs()
        {
            m_strMasterServerFqdn = m_strMasterServer;
            m_strStandbyServerFqdn = m_strStandbyServer;
            try
            {
                if (!string.IsNullOrWhiteSpace(m_strMasterServer) && !m_strMasterServer.Contains("."))
                {
                    m_strMasterServerFqdn = Dns.GetHostEntry(m_strMasterServer).HostName;
                }

                if (!string.IsNullOrWhiteSpace(m_strStandbyServer) && !m_strStandbyServer.Contains("."))
                {
                    m_strStandbyServerFqdn = Dns.GetHostEntry(m_strStandbyServer).HostName;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceException(e, true);
            }

            ClassTrace.TraceVerbose("GetServerFQDNs", "MasterHost: '{0}' / MasterFQDN: '{1}' / StandbyHost: '{2}' / StandbyFQDN: '{3}'",
                m_strMasterServer, m_strMasterServerFqdn, m_strStandbyServer, m_strStandbyServerFqdn);
        }

        #region properties

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SwWebService, typeof(IFBManager));
        /// <summary>
        /// Static initializers run in textual order, so ClassTrace exists before ms_Singleton is
        /// built. ms_Lock guards every instance field of the singleton.
        /// </summary>
        private static IFBManager ms_Singleton = new IFBManager();
        private static object ms_Lock = new object();

        /// <summary>
        /// Set by SetIFBConfig, or at the end of a registry read that opened its key. It gates lazy
        /// loading and the throwing getters.
        /// </summary>
        private bool m_bIntitialzed;

        private StandbyServerType m_eStandbyType;
        private bool m_bActive;
        private string m_strMasterServer;
        private string m_strMasterServerFqdn;
        private string m_strStandbyServer;
        private string m_strStandbyServerFqdn;

        private DateTime m_dLastRCWReload;
        #endregion
    }
}

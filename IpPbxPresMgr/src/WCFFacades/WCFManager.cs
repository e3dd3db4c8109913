/*
 * Hosts the presence manager's WCF services through one lazily created instance guarded by a
 * single lock. The instance owns two hosts: one for the subscriber and CDS facades, and one for
 * the presence sync facade alone, so the sync facade can be opened and closed on its own. Start
 * creates the instance if needed and starts both hosts, Stop requires the instance and stops both,
 * and SetActivStatus opens or closes only the sync facade.
 */
using System.Collections.Generic;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;
using IpPbxCDSSharedServiceLib.Services;
using IpPbxCDSSharedServiceLib.PresMgr;
using IpPbxPresMgr.WCFFacades.interfaces;

namespace IpPbxPresMgr.WCFFacades
{
    internal class WCFManager
    {
        IpPbxCDSSharedServiceLib.Services.WCFHosting m_WCFHosting = null;
        IpPbxCDSSharedServiceLib.Services.WCFHosting m_SyncHosting = null;
        /// <summary>
        /// Kept so SetActivStatus can open or close the sync facade's binding without touching
        /// m_WCFHosting.
        /// </summary>
        IpPbxCDSSharedServiceLib.Services.WCFHosting.ServiceBindConfig m_cServiceSnycFacade;
        #region Singleton stuff
        /// <summary>
        /// All three static entry points lock on this object, so creating, starting and stopping
        /// the hosts never interleave.
        /// </summary>
        private static object ms_oSync = new object();
        private static WCFManager ms_Manager = null;
        private WCFManager()
        {
            WCFHosting.ServiceBindConfig[] aServices = new WCFHosting.ServiceBindConfig[]{
                    new WCFHosting.ServiceBindConfig(typeof(WCFSubscriberFacadeImpl), typeof(ISubscriberFacade), true, true, false, WCFHosting.tTcpReceiveTimeout),
                    new WCFHosting.ServiceBindConfig(typeof(WCFCDSFacadeImpl), typeof(IWCFCDSFacade), true, false, false, WCFHosting.tTcpReceiveTimeout)};
            m_cServiceSnycFacade = new WCFHosting.ServiceBindConfig(typeof(WCFPresenceSyncFacadeImpl), typeof(IWCFPresenceSyncFacade), false, true, false, WCFHosting.tTcpReceiveTimeout);

            // The subscriber and CDS facades listen on TCP port 9093, the sync facade on the port
            // other sites call it on (IntersiteSyncPort, default 9093: the same port, which .NET
            // shares between the hosts of a process and Mono does not); 8093 is the MEX port.
            m_WCFHosting = new WCFHosting(aServices,
                                                "IpPbxSrv",
                                                9093,
                                                8093);
            m_SyncHosting = new WCFHosting(new WCFHosting.ServiceBindConfig[] { m_cServiceSnycFacade }, "IpPbxSrv", ConnectionFactory.IntersiteSyncPort, 8093);
        }
        #endregion Singleton stuff

        #region Public Functions
        public static void Start()
        {
            Start(false);
        }

        /// <summary>
        /// Repeated calls reuse the existing instance and call Start on both hosts again.
        /// </summary>
        public static void Start(bool bTryMex)
        {
            lock (ms_oSync)
            {
                if (ms_Manager == null)
                {
                    ms_Manager = new WCFManager();
                }
                ms_Manager.m_WCFHosting.Start(bTryMex);
                ms_Manager.m_SyncHosting.Start(bTryMex);
            }
        }

        /// <summary>
        /// ms_Manager stays set after Stop, so a later Start reuses the same hosts. SetActivStatus
        /// also creates the instance, so calling Stop after only SetActivStatus does not throw.
        /// </summary>
        public static void Stop()
        {
            lock (ms_oSync)
            {
                if (ms_Manager == null)
                {
                    throw new SSystemException("Stop incoked without prior start");
                }
                ms_Manager.m_WCFHosting.Stop();
                ms_Manager.m_SyncHosting.Stop();
            }
        }

        /// <summary>
        /// Creating the instance here starts neither host. Only the sync facade's binding is opened
        /// for true or closed for false, and the IsOpened checks make a repeated call with the same
        /// value do nothing.
        /// </summary>
        public static void SetActivStatus(bool bValue)
        {
            lock (ms_oSync)
            {
                if (ms_Manager == null)
                {
                    ms_Manager = new WCFManager();
                }
            
                if (bValue)
                {
                    if (!ms_Manager.m_cServiceSnycFacade.IsOpened)
                    {
                        ms_Manager.m_cServiceSnycFacade.Start();
                    }
                }
                else 
                {
                    if (ms_Manager.m_cServiceSnycFacade.IsOpened)
                    {
                        ms_Manager.m_cServiceSnycFacade.Stop();
                    }
                }
            }
        }
        #endregion Public Functions
    }
}

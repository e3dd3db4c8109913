/*
 * Windows service that exposes the queue manager as an out-of-process COM server. The constructor
 * fixes the service name and the process-wide COM security; OnStart then registers the class
 * factory and obtains the shared SQueuePool, and OnStop drops that reference and revokes the
 * registration with the cookie OnStart stored. Each step is traced and flushed at once.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.ComponentModel;

using QueueManager.COM;
using QueuePerformer;

namespace QueueManager
{
	/// <summary>
	/// Windows service hosting the queue manager COM server.
	/// </summary>
	public class QueueMgrSrv : System.ServiceProcess.ServiceBase
	{
        /// <summary>
        /// Shared trace context; each method sets Function first so its messages carry the method
        /// name.
        /// </summary>
        STraceInfo moduleInfo = new STraceInfo(TraceModules.QueueMgr, "QueueMgrSrv");
        /// <summary>
        /// Stays zero until OnStart registers the factory; OnStop revokes only a nonzero cookie.
        /// </summary>
        private int _cookie;                                   //Registration cookie of the class factory
        private SQueuePool utQueuePool;                        //Pool of queues
        private System.ComponentModel.IContainer components;
        public QueueMgrSrv()
		{
            moduleInfo.Function = "QueueMgrSrv";

            InitializeComponent();

            STrace.TraceInfo(moduleInfo, "QueueMgrSrv " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + " initializing");
            STrace.Flush();

            // Replaces the fixed name set in InitializeComponent, so the running name matches what
            // ProjectInstaller installs from the same setting.
            this.ServiceName = global::QueueManager.Properties.Settings.Default.ProductName;

            STrace.TraceInfo(moduleInfo, "Service name: " + ServiceName);
            STrace.Flush();

            // Process-wide COM security, set here so it precedes the class registration in
            // OnStart: packet-privacy authentication, identify-level impersonation and the
            // capability flags named below.
            ComAPI.CoInitializeSecurity((IntPtr)0, -1, (IntPtr)0, (IntPtr)0, (uint)ComAPI.AuthenticationService.RPC_C_AUTHN_LEVEL_PKT_PRIVACY, 
                                                                              (uint)ComAPI.ImpersonationLevel.RPC_C_IMP_LEVEL_IDENTIFY, 
                                                                              (IntPtr)0, 
                                                                              (uint)ComAPI.Capabilities.EOAC_SECURE_REFS | (uint)ComAPI.Capabilities.EOAC_DISABLE_AAA | (uint)ComAPI.Capabilities.EOAC_NO_CUSTOM_MARSHAL, 
                                                                              (IntPtr)0);

            STrace.TraceInfo(moduleInfo, "QueueMgrSrv component initialized");
            STrace.Flush();
        }

        public const string guidICOM = "f8e554f1-4c00-11d3-80bc-00105a653379";
        /// <summary>
        /// Class identifier under which OnStart registers the class factory.
        /// </summary>
        public const string guidCCOM = "f8e554f2-4c00-11d3-80bc-00105a653379";
        //register the COM object when the service starts
		protected override void OnStart(string[] args)
		{
            moduleInfo.Function = "OnStart";

            Guid gClassFactory = new Guid(guidCCOM);

            // One factory object serves every client of this local server (multiple use); the
            // returned cookie is kept for OnStop.
            uint uiRes = (uint)ComAPI.CoRegisterClassObject(ref gClassFactory, new COM.MyClassFactory(), (int)ComAPI.CLSCTX.CLSCTX_LOCAL_SERVER, (int)ComAPI.REGCLS.REGCLS_MULTIPLEUSE, out _cookie);

            // Any nonzero result counts as failure; the cast to uint makes the hex text show the
            // raw 32-bit code, and the throw keeps the service from starting.
            if (uiRes != 0)
            {
                STrace.TraceError(moduleInfo, "CoRegisterClassObject failed: " + uiRes.ToString("X"));
                STrace.Flush();
                throw new ApplicationException("CoRegisterClassObject failed: " + uiRes.ToString("X"));
            }
            else
            {
                // Obtains the process-wide pool; a repeated start keeps the reference already
                // held.
                if (this.utQueuePool == null)
                {
                    this.utQueuePool = SQueuePool.Instance;

                    STrace.TraceInfo(moduleInfo, "New Queue pool created");
                    STrace.Flush();
                }
            }

            STrace.TraceInfo(moduleInfo, "QueueMgrSrv started");
            STrace.Flush();
        }

        //clean up when the service stops
        protected override void OnStop()
        {
            moduleInfo.Function = "OnStop";

            if (utQueuePool != null)
            {
                // Drops only this service's reference; SQueuePool keeps its static instance and
                // the queues in it.
                utQueuePool = null;

                STrace.TraceInfo(moduleInfo, "Queue pool has been deleted");
                STrace.Flush();
            }

            if (_cookie != 0)
            {
                ComAPI.CoRevokeClassObject(_cookie);
            }

            STrace.TraceInfo(moduleInfo, "QueueMgrSrv stopped");
            STrace.Flush();
            STrace.Stop();
        }
        
        protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
        }

        /// <summary>
        /// Sets a default name that the constructor replaces right after this call.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "QueueMgr";
        }
    }
}

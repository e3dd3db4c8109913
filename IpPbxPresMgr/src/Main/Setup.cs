/*
 * Starts and stops the presence manager's WCF services through WCFManager. Before starting,
 * StartMex traces the product and file versions of both the shared service library and this
 * assembly, so each run's trace records which builds were loaded.
 */
using System;
using System.Security.Principal;
using IpPbxPresMgr;
using IpPbxCDSSharedServiceLib.CommonModules;
using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.PresMgr;

namespace IpPbxPresMgr.Main
{
    public class Setup
    {
        /// <summary>
        /// The file version is read from the assembly's file on disk, and the product version from
        /// its assembly name.
        /// </summary>
        public static void StartMex()
        {
            ClassTrace.Trace("***", "IpPbxCDSSharedServiceLib: PV:{0} FV:{1}\n",
            typeof(EntityID).Assembly.GetName().Version.ToString(),
            System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(EntityID).Assembly.Location).FileVersion);

            ClassTrace.Trace("***", "IpPbxPresMgr: PV:{0} FV:{1}\n",
                typeof(IpPbxPresMgr.WCFFacades.WCFManager).Assembly.GetName().Version.ToString(),
                System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(IpPbxPresMgr.WCFFacades.WCFManager).Assembly.Location).FileVersion);

           IpPbxPresMgr.WCFFacades.WCFManager.Start(true);
        }

        public static void Stop()
        {
           IpPbxPresMgr.WCFFacades.WCFManager.Stop();
        }

        /// <summary>
        /// The static field is initialized before the class is first used, so it is ready for
        /// StartMex even though it is declared last.
        /// </summary>
        private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(TraceModules.Presence, typeof(Setup));

    }
}

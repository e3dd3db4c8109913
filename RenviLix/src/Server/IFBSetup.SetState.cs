using System;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server
{
    public partial class IFBSetup
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SwWebService, typeof(IFBSetup));

        /// <summary>
        /// Sets the standby (IFB) state when the store starts while the PBX server already runs:
        /// the presence manager then activated this instance before the store listened. The
        /// standby configuration is the one the PBX server keeps under its registry key (read by
        /// IFBManager); a master or stand-alone server is active, a standby server stays inactive
        /// until the presence manager activates it (OnActivate).
        /// </summary>
        public static void SetState()
        {
            try
            {
                StandbyServerType eType;
                bool bIsActive;
                string sMasterHost;
                string sStandbyHost;
                IFBManager.GetConfig(out eType, out bIsActive, out sMasterHost, out sStandbyHost);

                bIsActive = eType != StandbyServerType.Standby;
                ClassTrace.TraceInfo("SetState", "ServerType: '{0}' / MasterHost: '{1}' / StandbyHost: '{2}' -> active: {3}",
                    eType, sMasterHost, sStandbyHost, bIsActive);
                IFBManager.SetActiveState(bIsActive);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetState", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
            }
        }
    }
}

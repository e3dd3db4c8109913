using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using IpPbxPresMgr.PresentityManagement;
using IpPbxPresMgr.SyncManagement;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxPresMgr.WCFFacades
{
    /// <summary>
    /// Site-to-site facade (net.tcp, open only while this presence manager is the active one): takes
    /// sync messages, user status and avatar bitmaps from the presence manager of another site and
    /// queues them for the sync queue, which stores and forwards them. The message names the
    /// trunk it came over; the trunk gives the routing port. A message whose site history already
    /// holds this site has gone round in a loop and is dropped.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WCFPresenceSyncFacadeImpl : IWCFPresenceSyncFacade
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.PresenceManager, typeof(WCFPresenceSyncFacadeImpl));

        public void IntersiteSyncMessage(string sTrunkName, string sSyncMessage)
        {
            ClassTrace.TraceInfo("IntersiteSyncMessage", "({0}, msglen={1})", sTrunkName, sSyncMessage == null ? 0 : sSyncMessage.Length);
            TPresenceConfiguration.TTrunk cTrunk = GetTrunk(sTrunkName);
            SyncMessageManager.AddAction(new ReceiveSyncMessageAction(cTrunk.iPortID, sSyncMessage, GetCallbackAddress()));
        }

        public void IntersiteUserStatus(Guid[] SiteHistory, string sTrunkName, TUserStatus[] aUserStatus)
        {
            ClassTrace.TraceInfo("IntersiteUserStatus", "({0}, {1} items)", sTrunkName, aUserStatus == null ? 0 : aUserStatus.Length);
            if (IsLoop(SiteHistory))
            {
                return;
            }
            TPresenceConfiguration.TTrunk cTrunk = GetTrunk(sTrunkName);
            SyncMessageManager.AddAction(new ReceiveIntersiteStatusAction(SiteHistory ?? new Guid[0], cTrunk.iPortID, aUserStatus ?? new TUserStatus[0], GetCallbackAddress()));
        }

        public void IntersiteUserStatus2(Guid[] SiteHistory, string sTrunkName, TRichUserStatus[] aUserStatus)
        {
            ClassTrace.TraceInfo("IntersiteUserStatus2", "({0}, {1} items)", sTrunkName, aUserStatus == null ? 0 : aUserStatus.Length);
            if (IsLoop(SiteHistory))
            {
                return;
            }
            TPresenceConfiguration.TTrunk cTrunk = GetTrunk(sTrunkName);
            SyncMessageManager.AddAction(new ReceiveIntersiteStatusAction(SiteHistory ?? new Guid[0], cTrunk.iPortID, aUserStatus ?? new TRichUserStatus[0], GetCallbackAddress()));
        }

        /// <summary>The assembly version and the file version of this presence manager.</summary>
        public void GetPresMgrVersion(out Version cAssemblyVersion, out Version cFileVersion)
        {
            System.Reflection.Assembly cAssembly = typeof(WCFPresenceSyncFacadeImpl).Assembly;
            cAssemblyVersion = cAssembly.GetName().Version;
            Version cFile;
            string sFileVersion = FileVersionInfo.GetVersionInfo(cAssembly.Location).FileVersion;
            cFileVersion = Version.TryParse(sFileVersion, out cFile) ? cFile : cAssemblyVersion;
            ClassTrace.TraceVerbose("GetPresMgrVersion", "{0} / {1}", cAssemblyVersion, cFileVersion);
        }

        public void IntersiteAvatarBitmaps(Guid[] SiteHistory, string sTrunkName, TAvatarBitmap[] bitmaps)
        {
            ClassTrace.TraceInfo("IntersiteAvatarBitmaps", "({0}, {1} items)", sTrunkName, bitmaps == null ? 0 : bitmaps.Length);
            if (IsLoop(SiteHistory))
            {
                return;
            }
            TPresenceConfiguration.TTrunk cTrunk = GetTrunk(sTrunkName);
            SyncMessageManager.AddAction(new ReceiveIntersiteBitmapAction(SiteHistory ?? new Guid[0], cTrunk.iPortID, bitmaps ?? new TAvatarBitmap[0]));
        }

        /// <summary>The configured trunk of that name; an unknown trunk ends in a fault to the sender.</summary>
        private static TPresenceConfiguration.TTrunk GetTrunk(string sTrunkName)
        {
            TPresenceConfiguration.TTrunk cTrunk = string.IsNullOrEmpty(sTrunkName) ? null : TrunkDeviceManager.GetTrunkByName(sTrunkName);
            if (cTrunk == null)
            {
                ClassTrace.TraceWarning("GetTrunk", "Unknown trunk '{0}'", sTrunkName);
                throw new FaultException(string.Format("Unknown trunk '{0}'", sTrunkName));
            }
            return cTrunk;
        }

        /// <summary>True (and traced) when the local site is in the history already.</summary>
        private static bool IsLoop(Guid[] aSiteHistory)
        {
            PresentitiySiteManager cLocal = PresentitiySiteManager.LocalPresentitySiteManager;
            if (aSiteHistory == null || cLocal == null)
            {
                return false;
            }
            Guid gLocalSite;
            try
            {
                gLocalSite = SipRealmList.GetGuidSiteID(cLocal.iSiteID);
            }
            catch (ArgumentException)
            {
                return false;
            }
            if (aSiteHistory.Contains(gLocalSite))
            {
                ClassTrace.TraceWarning("IsLoop", "Message has passed this site already, dropped");
                return true;
            }
            return false;
        }

        /// <summary>The callback address the sending site put into the inter-site header, if any.</summary>
        private static IPAddress GetCallbackAddress()
        {
            SServerContext cContext = OperationContext.Current == null ? null : SServerContext.Current;
            return cContext == null ? null : cContext.CallbackAddress;
        }
    }
}

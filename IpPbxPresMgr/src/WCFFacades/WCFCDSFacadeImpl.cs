/*
 * Receives configuration and status calls over WCF and turns them into presence-manager work. Most
 * per-user calls look up the user's presentity context and queue an action on that context's site
 * manager. Broadcast, bitmap and reload calls queue actions on SyncMessageManager, while routing,
 * trunk and user-group configuration are applied inline. Every method follows the same shape:
 * trace the call, run the work inside try, and on failure trace the message and rethrow it as a
 * FaultException so the caller receives the text as a fault.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using SWConfigDataSharedLib.Tracing;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System.Collections.Generic;
using IpPbxPresMgr.PresentityManagement;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using SWConfigDataSharedLib.Exceptions;
using IpPbxPresMgr.PresentityManagement.ActionItems;
using IpPbxCDSSharedServiceLib.CommonModules;

namespace IpPbxPresMgr.WCFFacades
{
    /// <summary>
    /// Raising MaxItemsInObjectGraph to int.MaxValue removes the serializer's cap on objects per
    /// message, so large arrays such as receiver lists, bitmaps or routing and trunk tables are not
    /// rejected for their size.
    /// </summary>
    [ServiceBehavior(MaxItemsInObjectGraph = int.MaxValue)]
    public class WCFCDSFacadeImpl : IWCFCDSFacade
    {
        #region public functions
        /// <summary>
        /// Queues one BroadcastSyncMessageActionWCF per receiver, each carrying the same msg; an
        /// empty receiver list queues nothing. If AddAction throws partway through, the receivers
        /// before it stay queued and the rest are not.
        /// </summary>
        public void BroadcastSyncMessage(TSyncMessageReceiver[] aReceiverList, string msg)
        {
            // msg must be non-null: its Length is read before the try, so a null value escapes the
            // fault conversion below.
            ClassTrace.TraceInfo("BroadcastSyncMessage", "(length:{0})", msg.Length);
            try
            {
                foreach (var rcv in aReceiverList)
                {
                    SyncManagement.SyncMessageManager.AddAction(new SyncManagement.BroadcastSyncMessageActionWCF(rcv, msg));
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SendSyncMessage", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                // Only the message text reaches the caller; the stack trace goes to the local
                // trace, and only when verbose tracing is on.
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Replaces the routing configuration by handing a list copy of the array to
        /// RoutingManager.InitFromCDS, inline rather than through a queued action.
        /// </summary>
        public void UpdateRoutingConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TRouting[] acRoutings)
        {
            // acRoutings must be non-null, since its Length is read for the trace before the try.
            ClassTrace.TraceInfo("UpdateRoutingConfig", "({0})", acRoutings.Length);
            try
            {
                RoutingManager.InitFromCDS(new List<TPresenceConfiguration.TRouting>(acRoutings));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UpdateRoutingConfig", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Asks the presence manager to queue status-information sends for every routing port
        /// RoutingManager reports, one call per port. With no ports, nothing is queued. If one port
        /// fails, the remaining ports are skipped.
        /// </summary>
        public void SendAllUserIntersiteStatusOnAllTrunks()
        {
            ClassTrace.TraceInfo("SendAllUserIntersiteStatusOnAllTrunks", "()");
            try
            {
                List<int> aRoutingPorts = PresentityManagement.RoutingManager.GetAllRoutingPortIDs();
                PresentityManagement.PresenceManager pMgr = IpPbxPresMgr.PresentityManagement.PresenceManager.GetPresentitiyManager();
                foreach (int iRoutingPort in aRoutingPorts)
                {
                    pMgr.EnqueueSendAllStatusInformationActions(iRoutingPort);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SendAllUserIntersiteStatusOnAllTrunks", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Queues the whole bitmap array as a single SendIntersiteBitmapActionWCF, unlike
        /// BroadcastSyncMessage, which queues one action per receiver.
        /// </summary>
        public void SendUserBitmapsOnTrunks(IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TAvatarBitmap[] bitmaps)
        {
            ClassTrace.TraceInfo("SendUserBitmapsOnTrunks", "()");
            try
            {
                SyncManagement.SyncMessageManager.AddAction(new SyncManagement.SendIntersiteBitmapActionWCF(bitmaps));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SendUserBitmapsOnTrunks", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Resolves the user's presentity context by user ID and queues a SetRichStatusAction
        /// carrying every status field as given; the expiration dates are neither converted nor
        /// range-checked here.
        /// </summary>
        public void SetRichStatus(int iUserID,
                                    bool bIsAway,
                                    bool bDoNotDisturb,
                                    string sAwayText,
                                    DateTime dAwayExpirationDate,
                                    string sAppointmentText,
                                    DateTime dAppointmentExpirationDate)
        {
            ClassTrace.TraceInfo("SetRichStatus", "()");
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                // The context is used without a null check. If the lookup returns null, the next
                // line throws a NullReferenceException, which the catch turns into a
                // FaultException. UpdateSingleUserConfig is the only method here that checks for
                // null instead.
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, iUserID);
                prCtx.PresentitiySiteManager.AddActionWithDelay(new SetRichStatusAction(prCtx,
                                                                                            bIsAway,
                                                                                            bDoNotDisturb,
                                                                                            sAwayText,
                                                                                            dAwayExpirationDate,
                                                                                            sAppointmentText,
                                                                                            dAppointmentExpirationDate));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetRichStatus", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Same lookup-and-queue path as SetRichStatus, passing the device session ID and the away
        /// flag to a SetDetectedAwayStatusAction.
        /// </summary>
        public void SetDetectedAwayStatus(int iUserID, string sDeviceSessionID, bool bIsAway)
        {
            ClassTrace.TraceInfo("SetDetectedAwayStatus", "()");
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, iUserID);
                prCtx.PresentitiySiteManager.AddActionWithDelay(new SetDetectedAwayStatusAction(prCtx,
                                                                                                    sDeviceSessionID,
                                                                                                    bIsAway));

            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetDetectedAwayStatus", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Builds a TUserDevice for a mobile app session from the call's fields and queues its
        /// registration under deviceSessionID on the user's context.
        /// </summary>
        public void RegisterMobileDevice(int userID, string deviceName, string deviceSessionID, string ipAddress, string privateIPAddress, long loginTime, string version,string language, string os, string osVersion)
        {
            ClassTrace.TraceInfo("RegisterMobileDevice", "userID: {0} / deviceName: {1} / deviceSessionID:{2} ", userID, deviceName, deviceSessionID);
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, userID);
                
                TUserDevice cDevice = new TUserDevice();
                // A mobile registration is never marked as CTI master and always gets device type
                // MobileApplication, whatever the caller sends.
                cDevice.m_bIsCTIMaster = false;
                // loginTime is a Windows file time in 100-nanosecond ticks: 0 maps to the
                // file-time epoch and 864000000000 to one day after it. A negative or too-large
                // value throws ArgumentOutOfRangeException, which the catch reports as a fault.
                cDevice.m_dLoginTime = DateTime.FromFileTimeUtc(loginTime);
                cDevice.m_iDeviceType = (int)DeviceType.MobileApplication;
                cDevice.m_iUserID = userID;
                cDevice.m_sIPAddress = ipAddress;
                cDevice.m_sMacAddress = String.Empty; // not used in CTI
                cDevice.m_sVersion = version;
                cDevice.m_sOS = os;
                cDevice.m_sOSVersion = osVersion;
                cDevice.m_sDeviceName = deviceName; //mobile
                cDevice.m_sLanguage = language;
                cDevice.m_sPrivateIPAddress = privateIPAddress;

                // The device dump is only built when verbose tracing is on, so the block text is
                // not formatted otherwise.
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Info, cDevice.Verbose("Mobile Device"));
                }

                {
                    prCtx.PresentitiySiteManager.AddActionWithDelay(new RegisterUserDeviceAction(prCtx,
                                                                                                  deviceSessionID,
                                                                                                  cDevice));
                }
                cDevice = null;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RegisterMobileDevice", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }
        
        /// <summary>
        /// Queues removal of the single device session named by deviceSessionId on the user's
        /// context.
        /// </summary>
        public void UnregisterMobileDevice(int userId, string deviceSessionId)
        {
            ClassTrace.TraceInfo("UnregisterMobileDevice", "UserID: {0} / SessionID: {1}", userId, deviceSessionId);

            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, userId);
                prCtx.PresentitiySiteManager.AddActionWithDelay(new UnregisterUserDeviceAction(prCtx, deviceSessionId));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UnregisterMobileDevice", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Queues removal of all the user's mobile devices as one action.
        /// </summary>
        public void UnregisterAllMobileDevices(int userId)
        {
            ClassTrace.TraceInfo("UnregisterAllMobileDevices", "userID: {0} ", userId);

            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, userId);
                prCtx.PresentitiySiteManager.AddActionWithDelay(new UnregisterAllMobileDevicesAction(prCtx));
                // Written as soon as AddActionWithDelay returns; nothing here checks the outcome
                // of the queued action.
                ClassTrace.TraceInfo("UnregisterAllMobileDevices", "(All of the Mobile Devices of the User {0} are unregistered.)", userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UnregisterAllMobileDevices", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Re-publishes local state in three steps. First it queues one AddUserDeviceToCDSAction
        /// per device of the local site, then it has the presence manager resend user status, then
        /// TrunkDeviceManager resends trunk states. If any step throws, the later steps are
        /// skipped.
        /// </summary>
        public void ReloadUserAndTrunks()
        {
            ClassTrace.TraceInfo("ReloadUserAndTrunks", "()");
            try
            {
                var localSite = PresentitiySiteManager.LocalPresentitySiteManager;
                foreach (KeyValuePair<string, TUserDevice> kvp in localSite.GetAllUserDevices())
                {
                    // Each device is sent with the key under which GetAllUserDevices returns it.
                    SyncManagement.SyncMessageManager.AddAction(new SyncManagement.AddUserDeviceToCDSAction(kvp.Key, kvp.Value));
                }

                PresenceManager.GetPresentitiyManager().ResendUserStatus();
                TrunkDeviceManager.ResendTrunkStates();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("ReloadUserAndTrunks", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Hands the whole presence configuration to the presence manager to update user-group
        /// signalling relations, inline rather than queued.
        /// </summary>
        public void UpdateUserGroupSignallingConfig(IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration cConfig)
        {
            ClassTrace.TraceInfo("UpdateUserGroupSignallingConfig", "()");
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                pMgr.UpdateUserGroupSignalRelationConfig(cConfig);

            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("UpdateUserGroupSignallingConfig", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UpdateUserGroupSignallingConfig", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }

        }

        /// <summary>
        /// Looks the user up by qualified entity ID rather than by plain user ID, and queues an
        /// UpdateUserConfigAction using the context's own name.
        /// </summary>
        public void UpdateSingleUserConfig(QualilifiedEntityID cEntityID,
                                            int eLoginDeviceType,
                                            bool bFwdToVoiceMail,
                                            bool  bFwdToNum,
                                            string sFwdNum)
        {
            ClassTrace.TraceInfo("UpdateSingleUserConfig", "({0})", cEntityID.ToString());
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(cEntityID);
                // An unknown entity is skipped silently: the call returns normally and no fault is
                // sent.
                if (prCtx != null)
                {
                    // eLoginDeviceType is cast to LoginDeviceType without validation, so any int,
                    // even one with no named member, is passed on.
                    prCtx.PresentitiySiteManager.AddActionWithDelay(new UpdateUserConfigAction(prCtx,
                                                                                                prCtx.Name,
                                                                                                (LoginDeviceType)eLoginDeviceType,
                                                                                                bFwdToVoiceMail,
                                                                                                bFwdToNum,
                                                                                                sFwdNum));
                }
            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("UpdateSingleUserConfig", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UpdateSingleUserConfig", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Queues a SetNumberStatusAction for the device session, with the number list and the
        /// reset flag as received.
        /// </summary>
        public void SetNumberAvailableStatus(int iUserID, string sDeviceSessionID, TNumberStatus[] acNumbers, bool bResetAllOldStatusInformation, int iSecondsToLife)
        {
            ClassTrace.TraceInfo("SetNumberAvailableStatus", "({0},{1})", iUserID, sDeviceSessionID);
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, iUserID);
                prCtx.PresentitiySiteManager.AddActionWithDelay(new SetNumberStatusAction(prCtx, 
                                                                                            sDeviceSessionID,
                                                                                            acNumbers,
                                                                                            bResetAllOldStatusInformation));

            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("SetNumberAvailableStatus", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetNumberAvailableStatus", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Queues a SetBusyLineInfoAction for one device session with the given flag.
        /// </summary>
        public void SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool value)
        {
            ClassTrace.TraceInfo("SetBusyLineInfo", "({0},{1},{2})", iUserID, sDeviceSessionID, value);
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, iUserID);
                prCtx.PresentitiySiteManager.AddActionWithDelay(new SetBusyLineInfoAction(prCtx, sDeviceSessionID, value));
            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("SetBusyLineInfo", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetBusyLineInfo", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Queues a SetDeviceStateAvailableAction for the session, using the same lookup path as
        /// the other per-user setters.
        /// </summary>
        public void SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable)
        {
            ClassTrace.TraceInfo("SetDeviceStateAvailable", "(UserId:{0} SessionId:{1} Available:{2})", iUserID, sSessionID, bAvailable);

            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, iUserID);

                prCtx.PresentitiySiteManager.AddActionWithDelay(new SetDeviceStateAvailableAction(prCtx, sSessionID, bAvailable));
            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("SetDeviceStateAvailable", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetDeviceStateAvailable", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Replaces the trunk configuration inline by handing a list copy of aTrunks to
        /// TrunkDeviceManager.InitFromCDS. A null array makes the List constructor throw
        /// ArgumentNullException, which the SystemException branch catches.
        /// </summary>
        public void UpdateTrunkConfig(TPresenceConfiguration.TTrunk[] aTrunks)
        {
            ClassTrace.TraceInfo("UpdateTrunkConfig", "()");
            try
            {
                TrunkDeviceManager.InitFromCDS(new List<TPresenceConfiguration.TTrunk>(aTrunks));
            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("UpdateTrunkConfig", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UpdateRoutingConfig", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }

        /// <summary>
        /// Queues a RegLessPublicateAction for publication.UserId with an absolute expiry time.
        /// </summary>
        public void AddRegLessPublication(TRegLessPublication publication)
        {
            // publication must be non-null, since it is dereferenced for the trace before the try.
            ClassTrace.TraceInfo("AddPublication", "({0},{1},{2})", publication.UserId, publication.PublicationType, publication.PeriodOfValidity);
            try
            {
                var pMgr = PresenceManager.GetPresentitiyManager();
                PresentitiyContext prCtx = pMgr.GetPresentityContext(Guid.Empty, publication.UserId);

                // The expiry is fixed when the call arrives, not when the queued action runs: a
                // PeriodOfValidity of 90 seconds received at 10:00:00 UTC gives 10:01:30 UTC. A
                // negative period yields a time already past, and a sum beyond DateTime.MaxValue
                // throws ArgumentOutOfRangeException, which is reported as a fault.
                DateTime expirationTime = DateTime.UtcNow.Add(publication.PeriodOfValidity);
                
                prCtx.PresentitiySiteManager.AddActionWithDelay(new RegLessPublicateAction(prCtx, expirationTime, publication));
            }
            catch (SystemException e)
            {
                ClassTrace.TraceError("AddPublication", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new System.ServiceModel.FaultException(e.Message);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddPublication", "Failed with {0}", e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
                throw new System.ServiceModel.FaultException(e.Message);
            }
        }
        #endregion public functions
        #region private content
        /// <summary>
        /// Trace source shared by every method here for info, error and exception output; its
        /// TraceSwitch decides whether full exception details are written.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CTI_1, typeof(WCFCDSFacadeImpl));
        private static STraceInfo DeviceTrace = new STraceInfo(TraceModules.CTI_0, typeof(WCFCDSFacadeImpl));
        #endregion private content
    }
}

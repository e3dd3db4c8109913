using System;
using System.Net;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxSrvRCW;
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Async;
using RenviLix.ChangeManagement;
using RenviLix.PresMgr.Transport;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Devices;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.PresMgrManager;
using RenviLix.Server.SyncManager;

namespace RenviLix.PresMgr
{
    /// <summary>
    /// Presence Manager Communications API
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple,
        MaxItemsInObjectGraph = Int32.MaxValue)]
    public class WCFPresenceManagerFacadeImpl : IWCFPresenceManagerFacade
    {
        /// <summary>
        /// Returns ClassTrace Object for tracing
        /// </summary>
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.CDSCfgFacadeService, typeof(WCFPresenceManagerFacadeImpl));

        /// <summary>
        /// Returns the version of this service API
        /// </summary>
        public Version GetVersion()
        {
            // Reports the version of this assembly, not of the calling client.
            return typeof(WCFPresenceManagerFacadeImpl).Assembly.GetName().Version;
        }

        /// <summary>
        /// Read complete configuration data
        /// </summary>
        public TPresenceConfiguration ReadConfiguration()
        {
            ClassTrace.TraceInfo("ReadConfiguration", "()");


            try
            {
                // Clone the configuration object so that it can be sent to the IPPBXGATE service
                TPresenceConfiguration lPresenceConfiguration = new TPresenceConfigurationServerImpl().Clone();
                NumberList.SetNumberList(lPresenceConfiguration.colUserList);
                ClassTrace.TraceVerbose("ReadConfiguration", "{0} routings", lPresenceConfiguration.lcRoutings.Count);
                return lPresenceConfiguration;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("ReadConfiguration", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }

        }

        /// <summary>
        /// Notify Presence Status streams to be forwarded
        /// </summary>
        /// <param name="aUserStatusList">All changed aggregated statuses of users</param>
        /// <param name="aRichUserStatusList">All changed aggregated statuses with additional information for the rich phonebook</param>
        public void SetMultiplePhonebookStatus(UserPhonebookStatus[] aUserStatusList, UserPhonebookRichStatus[] aRichUserStatusList)
        {
            // Either array being null throws before the try block, so the error reaches the caller
            // as a plain exception, not a FaultException.
            ClassTrace.TraceInfo("SetMultiplePhonebookStatus", "{0} entries", aUserStatusList.Length);

            try
            {
                // Rich statuses are applied before the plain ones, so for the same user the plain
                // status is written last.
                foreach (UserPhonebookRichStatus lStatusStream in aRichUserStatusList)
                {
                    PhonebookManager.SetPhonebookStatus(lStatusStream.iSiteID, lStatusStream.iUserID, lStatusStream);
                }
                foreach (UserPhonebookStatus lStatusStream in aUserStatusList)
                {
                    PhonebookManager.SetPhonebookStatus(lStatusStream.iSiteID, lStatusStream.iUserID, lStatusStream.eStatus);
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("SetMultiplePhonebookStatus", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// This function is called by the IPPBX Server to send synchronization messages between PresenceManager
        /// and IPPBX Server
        /// </summary>
        public void ReceiveSyncMessage(int iPortID, string SyncMessage, string CallbackAddress)
        {
            // A null SyncMessage throws here, before the try block.
            ClassTrace.TraceInfo("ReceiveSyncMessage", "(Port: {0}, msg length: {1})", iPortID, SyncMessage.Length);

            try
            {
                IPAddress callbackAddress;
                // An address that cannot be parsed becomes null and does not reject the message.
                if (!IPAddress.TryParse(CallbackAddress, out callbackAddress))
                    callbackAddress = null;

                // Messages shorter than 100 characters are treated as connection tests: they are
                // only traced and never queued.
                if (SyncMessage.Length < 100)
                {
                    ClassTrace.Trace("ReceiveSyncMessage", "Receiving test message");
                    STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Info, SyncMessage);
                }
                else
                {
                    // Queued for SyncManager, so this call returns before the message is
                    // processed.
                    SyncManager.AddAction(new SyncManager.ReceiveSyncMessageAction(
                        iPortID, SyncMessage, callbackAddress));
                }
            }

            catch (Exception exc)
            {
                ClassTrace.TraceError("ReceiveSyncMessage", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }

                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// Unlike the other operations, there is no try block here, so exceptions are neither
        /// traced nor converted to a FaultException. An invalid address is passed on as null.
        /// </summary>
        public void UpdateCallbackAddress(int portId, string callbackAddress)
        {
            IPAddress ipCallbackAddress;
            if (!IPAddress.TryParse(callbackAddress, out ipCallbackAddress))
                ipCallbackAddress = null;

            SyncManager.AddAction(new SyncManager.ReceivePortCallbackUpdateAction(portId, ipCallbackAddress));
        }

        /// <summary>
        /// This function is called by the IPPBX Server to send bitmap updates between PresenceManager
        /// and IPPBX Server
        /// </summary>
        public void ReceiveAvatarBitmapsMessage(int iPortID, TAvatarBitmap[] bitmaps)
        {
            // A null bitmaps array throws before the try block.
            ClassTrace.TraceInfo("ReceiveAvatarBitmapsMessage", "(Port: {0}, bitmaps: {1})", iPortID, bitmaps.Length);
            try
            {
                SyncManager.AddAction(new SyncManager.ReceiveBitmapMessageAction(
                       iPortID, bitmaps));
            }

            catch (Exception exc)
            {
                ClassTrace.TraceError("ReceiveAvatarBitmapsMessage", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }

                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// set the state of the ippbx server - running or not
        /// </summary>
        public void SetIpPbxSrvRunningState(bool bIsRunning)
        {
            ClassTrace.Trace("SetIpPbxSrvRunningState", "({0})", bIsRunning);

            try
            {
                if (bIsRunning)
                {
                    // let the ippbxgateserver know that presmgr is still running
                    // No aggregated status is required  
                    SyncManager.AddAction(new SyncManager.BroadcastSyncMessageAction(true));
                    // Presence manager is marked up only after the broadcast is queued. When the
                    // server is not running, it is only marked down and nothing is broadcast.
                    PresMgrAPIManager.SetPresMgrDown(false);
                }
                else
                {
                    PresMgrAPIManager.SetPresMgrDown(true);
                }
                ClassTrace.TraceInfo("SetIpPbxSrvRunningState", "() done");
            }

            catch (Exception exc)
            {
                ClassTrace.TraceError("SetIpPbxSrvRunningState", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// Callback that tells this instance CDS Presence Manager that this instance is the Master Instance in 
        /// this IPBXPro International System
        /// </summary>
        public void OnActivate(bool bIsMaster)
        {
            ClassTrace.TraceInfo("OnActivate", "(bIsMaster: {0})", bIsMaster);

            try
            {
                // Reset the view of the IPPBX Server. As we do not store the received data onto the disk
                // in case of a shutdown, then we need to get any and all data again after a restart
                PresMgrAPIManager.SetPresMgrDown(false);

                // Thus, reset the copy of our phonebook in PhonebookManager so that it gets updated again
                // from PhonebookManager
                PhonebookManager.SetDirty();

                // Init the SyncManager to take the new configuration
                SyncManager.ReInit();

                // Notify our Sync Manager that this site is the master or a slave in the system
                SyncManager.CheckLocalSite(bIsMaster);

                // check for new set and set presence state to active
                IFBManager.SetActiveState(true);
                
                // Blob data is active only while this instance is activated. OnDeactivate clears
                // it.
                BlobManager.SetActiveState(true);


                // read the latest change number for phone calls aggregations
                CallEntryManager.CheckLastPhoneCallId();

                //reset timer for failed login counts
                SLoginManager.ResetFailedLoginAttempts();

            }

            catch (Exception exc)
            {
                ClassTrace.TraceError("OnActivate", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }

                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// callback that tells this CDS presence manager instance that it is in standby mode now
        /// </summary>
        public void OnDeactivate()
        {
            ClassTrace.TraceInfo("OnDeactivate", "()");

            try
            {
                // Deactivation also clears the down flag. Standby is not reported as down.
                PresMgrAPIManager.SetPresMgrDown(false);

                IFBManager.SetActiveState(false);
                
                // Cached blob data is dropped in standby. OnActivate makes BlobManager active
                // again when this instance becomes active.
                BlobManager.Clear();
            }

            catch (Exception exc)
            {
                ClassTrace.TraceError("OnDeactivate", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }

                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// Update the list of call entries in PresenceManager
        /// Call information list is send after each update but PresenceManager does not consider this information anymore
        /// </summary>
        /// <param name="aNewActiveCalls">All current current calls</param>
        /// <param name="aRemovedActiveCalls">All removed current calls</param>
        public void UpdateActiveCallList(TActiveCall[] aNewActiveCalls, int[] aRemovedActiveCalls)
        {
            // The arguments are ignored; the call is only traced.
            ClassTrace.TraceInfo("UpdateActiveCallList", "()");
        }

        /// <summary>
        /// Notify presence manager about new or changed IFB configuration values. Presence manager will decide 
        /// whether to connect/disconnect from the IFB's set with the current credentials etc
        /// </summary>
        public void SetIFBConfig(int IfbType, string sMasterHost, string sStandbyHost)
        {
            try
            {
                // The cast to StandbyServerType is only used for readable trace output. The raw
                // int is what gets passed on.
                ClassTrace.TraceInfo("SetIFBConfig", "({0},{1},{2})", (StandbyServerType)IfbType, sMasterHost, sStandbyHost);

                IFBManager.SetIFBConfig(IfbType, sMasterHost, sStandbyHost);
            }

            catch (Exception exc)
            {
                ClassTrace.TraceError("SetIFBConfig", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// Reset the device management lists in case P3 was restarted
        /// </summary>
        public void ResetDeviceLists()
        {
            try
            {
                ClassTrace.TraceInfo("ResetDeviceLists", "()");
                DeviceListManager.ResetDeviceLists();
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("ResetDeviceLists", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }

                throw new FaultException(exc.Message);
            }
        }


        /// <summary>
        /// add a user device - for portal login
        /// </summary>
        public void AddUserDevice(string sSessionID, TUserDevice tUserDevice)
        {
            try
            {

                ClassTrace.TraceInfo("AddUserDevice", "({0},{1},{2})", sSessionID, tUserDevice.m_iUserID,
                    tUserDevice.m_sIPAddress);
               
                // save the corresponding ip address ( each port gets one )

                DeviceListManager.AddUserDevice(sSessionID, tUserDevice);

            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("AddUserDevice", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// remove a user device - for portal login
        /// </summary>
        public void RemoveUserDevice(int iUserID, string sIpAddress, string sSessionID)
        {
            try
            {
                ClassTrace.TraceInfo("RemoveUserDevice", "({0},{1},{2})", iUserID, sIpAddress, sSessionID);

                // The IP address is only traced. Removal is keyed by user id and session.
                DeviceListManager.RemoveUserDevice(iUserID, sSessionID);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("RemoveUserDevice", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }


        /// <summary>
        /// add a trunk device - for portal login
        /// </summary>
        public void AddTrunkDevice(string sSessionID, TTrunkDevice tTrunkDevice)
        {
            try
            {
                ClassTrace.TraceInfo("AddTrunkDevice", "({0},{1},{2})", sSessionID, tTrunkDevice.m_iTrunkID,
                    tTrunkDevice.m_sIPAddress);

                // save the corresponding ip address ( each port gets one )

                DeviceListManager.AddTrunkDevice(sSessionID, tTrunkDevice);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("AddTrunkDevice", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// remove a trunk device - for portal login
        /// </summary>
        public void RemoveTrunkDevice(int iTrunkID, string sIpAddress, string sSessionID)
        {
            try
            {
                ClassTrace.TraceInfo("RemoveTrunkDevice", "({0},{1},{2})", iTrunkID, sIpAddress, sSessionID);

                // The IP address is only traced. Removal is keyed by trunk id and session.
                DeviceListManager.RemoveTrunkDevice(iTrunkID, sSessionID);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("RemoveTrunkDevice", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException(exc.Message);
            }
        }

        /// <summary>
        /// Notifies Client about potential user presence data changes, Client has to refresh when affected
        /// </summary>
        /// <param name="iUserId">User of whom presence data changed</param>
        public void AnnounceUserPresenceDataChange(int iUserId)
        {
            try
            {
                ClassTrace.TraceInfo("AnnounceUserPresenceDataChange", "()");
                // The notification is raised for this one user only.
                ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, iUserId, false, false);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("AnnounceUserPresenceDataChange", "Failed with {0}", exc.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }

                throw new FaultException(exc.Message);
            }
        }


        /// <summary>
        /// Simple operation for testing the the connection to the service host
        /// </summary>
        public void Ping()
        {
        }


    }
}

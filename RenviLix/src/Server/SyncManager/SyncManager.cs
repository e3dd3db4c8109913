/*
 * Keeps the sites of a distributed PBX in step by running queued SyncAction objects one at a time
 * on a single worker thread, while static helpers give other code site identities, message
 * timestamps and receiver lists. Callers on any thread hand work to the lazily created singleton
 * through AddAction. The worker dequeues each action and runs ProcessAction, which reads or writes
 * site and sync-port tables through the data managers, or pushes configuration and sync messages
 * to the presence manager over a WCF facade client. Site dictionaries and the timestamp counter
 * live in the singleton, guarded by ms_oSyncMutex and m_sTimeStampMutex. Nothing queued runs until
 * Start has created the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;

using IpPbx.Configuration.Controller.Adapter;

using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using static IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration;

using LanvaNex.Datamanager;
using LanvaNex.Datamanager.Sync;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;

using RenviLix.PresMgr.Transport;
using RenviLix.WCFPresMgrCDSFacade;

using LoginDeviceType = LanvaNex.Datamanager.LoginDeviceType;
using CdsLoginDeviceType = IpPbxCDSSharedServiceLib.CDS.DataContracts.LoginDeviceType;

namespace RenviLix.Server.SyncManager
{
    /// <summary>
    /// The SyncManager is a singleton that is responsible to share data with other PBXes withing the distributed system.
    /// The data is send to the master and backup server of a site via a Web Service API.
    /// </summary>
    public class SyncManager
    {
        /// <summary>
        /// Base of every queued unit of work. The worker thread keeps these in its queue and calls
        /// ProcessAction on each in FIFO order.
        /// </summary>
        internal abstract class SyncAction
        {
            #region Public Methods

            /// <summary>
            /// Runs on the worker thread, one action at a time. The implementations here catch and
            /// trace their own exceptions, and the worker also catches any Exception that escapes,
            /// so one failing action does not stop the queue.
            /// </summary>
            public abstract void ProcessAction();
            #endregion

        }

        /// <summary>
        /// This Action persists the timestamp in the global configuration
        /// </summary>
        internal class PersistMetaDataAction : SyncAction
        {
            #region Public Methods

            public PersistMetaDataAction()
            {
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("PersistMetaDataAction", "()");

                    // Writes the current timestamp counter through the singleton. The counter is
                    // read when this action runs, not when it was queued, so a later action stores
                    // the latest value even if several were queued.
                    m_sSingleton.PersistMetaData();
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("PersistMetaDataAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
            #endregion

            #endregion
        };

        /// <summary>
        /// Inform the presence manager that routings have changed and might need an recompilation
        /// </summary>
        internal class UpdateRoutingDataAction : SyncAction
        {
            #region Public Methods

            /// <summary>
            /// Keeps a reference to the routing array as given; no copy is made here, so the caller
            /// should not change the array after queueing.
            /// </summary>
            public UpdateRoutingDataAction(TRouting[] aRoutings)
            {
                m_aRoutings = aRoutings;
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("UpdateRoutingDataAction", "()");

                    // Each run gets its own facade client from ConnectionFactory and sends
                    // whatever routing array the constructor received, in one call.
                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    oWCFCDSFacadeIFClient.UpdateRoutingConfig(m_aRoutings);
                    oWCFCDSFacadeIFClient.Close();
                }
                catch (EndpointNotFoundException e)
                {
                    // An unreachable endpoint is traced only as a warning, and this routing update
                    // is dropped without a retry.
                    ClassTrace.TraceWarning("UpdateRoutingDataAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("UpdateRoutingDataAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);

                    // swallow the exception to avoid shutdown of IpPbx
                }
            }
            #endregion

            #endregion

            #region Private Declarations

            private TRouting[] m_aRoutings;
            #endregion

        }

        /// <summary>
        /// Check if all synchronized sites are still connected
        /// </summary>
        internal class RemoveDisconnectedSitesAction : SyncAction
        {
            #region Public Methods

            public RemoveDisconnectedSitesAction()
            {
            }
             #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("RemoveDisconnectedSitesAction", "()");

                    //get sync ports
                    DataSetPortManager dsData = new DataSetPortManager();
                    DMPortManager dmData = new DMPortManager();
                    // Reads the sync ports registered for this machine's name, then adds those for
                    // the localhost name into the same dataset. The boolean argument differs
                    // between the two calls; its effect is decided by DMPortManager.
                    dmData.fillDataSetWithPorts(ref dsData, PortBundleType.SYNC, System.Environment.MachineName, true);
                    // on standby server we wont have the local site info
                    dmData.fillDataSetWithPorts(ref dsData, PortBundleType.SYNC, "localhost", false);


                    // get ids of disabled and non GUI ports
                    List<int> lsDisabledSyncPorts = new List<int>();
                    // Collects the IDs of ports whose connection type is NoGUIPort; below, these
                    // count as disabled for sync. The Contains check keeps the list free of
                    // duplicates when both reads return the same port.
                    foreach (DataSetPortManager.PortRow prPort in dsData.Port)
                    {
                        if (prPort.SiteConnectionType == (int)SiteConnectionType.NoGUIPort &&
                            !lsDisabledSyncPorts.Contains(prPort.PortID))
                            lsDisabledSyncPorts.Add(prPort.PortID);
                    }

                    // get connected sites (excluding local site)
                    DataSetSyncManager dsSoftSwitching = new DataSetSyncManager();
                    DMSyncManager dmSoftSwitching = new DMSyncManager();
                    dmSoftSwitching.fillDataSetWithConnectedSitesAndSyncPorts(dsSoftSwitching, true);
                    // Set only when a sync-port row is deleted, so the dataset is written back
                    // only when it actually changed.
                    bool bChangesMade = false;
                    // Removal actions are gathered first and queued only after the port deletions
                    // are saved, so each RemoveSiteAction reads tables that no longer hold those
                    // ports.
                    List<SyncAction> laRemoveSiteActions = new List<SyncAction>();
                    // For each connected site, deletes its sync-port rows that point to one of the
                    // disabled ports, then checks whether the site still has any sync ports.
                    foreach (DataSetSyncManager.ConnectedSitesRow crSite in dsSoftSwitching.ConnectedSites)
                    {
                        // remove disable port entries for this site
                        foreach (DataSetSyncManager.SyncPortsRow srConnectedPorts in crSite.GetSyncPortsRows())
                        {
                            if (lsDisabledSyncPorts.Contains(srConnectedPorts.PortID))
                            {
                                srConnectedPorts.Delete();
                                bChangesMade = true;
                            }
                        }

                        // is site still connected
                        if (crSite.GetSyncPortsRows().Length == 0)
                        {
                            // A site left without sync ports is not removed here. It is queued for
                            // full removal, so its RemoveSiteAction runs later on this same
                            // worker, after this action returns.
                            ClassTrace.TraceInfo("RemoveDisconnectedSitesAction",
                                "Site {0} is disconnected all site data will be removed", crSite.MasterServer);
                            laRemoveSiteActions.Add(
                                new RemoveSiteAction(crSite.ConnectedIpPbxID));
                        }

                    }

                    // write changes (if changes where made)
                    if (bChangesMade) dmSoftSwitching.UpdateDataSet(dsSoftSwitching);

                    // remove sites (if any)
                    foreach (SyncAction sa in laRemoveSiteActions) AddAction(sa);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("RemoveDisconnectedSitesAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Deletes one connected site and all data that depends on it, and refuses to delete the
        /// local site.
        /// </summary>
        internal class RemoveSiteAction : SyncAction
        {
            #region Public Methods

            public RemoveSiteAction(int iSiteID)
            {
                m_iSiteID = iSiteID;
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("RemoveSiteAction", "({0})", m_iSiteID);

                    // Retrive Site
                    DataSetSyncManager dsSoftSwitching = new DataSetSyncManager();
                    DMSyncManager dmSoftSwitching = new DMSyncManager();
                    // Fills the dataset for this site ID with the flags shown. Any result other
                    // than exactly one site row, including none, ends in the warning below with no
                    // changes made.
                    dmSoftSwitching.fillDataSetWithConnectedSites(dsSoftSwitching, m_iSiteID, true, true, false);
                    if (dsSoftSwitching.ConnectedSites.Count == 1)
                    {
                        // Deleting the local row would leave Init with no local site, and Init
                        // would then create a new one with a fresh GUID, changing this PBX's
                        // identity.
                        if (dsSoftSwitching.ConnectedSites[0].IsLocalSite)
                        {
                            ClassTrace.TraceWarning("RemoveSiteAction", "Cannot delete local site");
                            return;
                        }

                        // remove connections
                        foreach (DataSetSyncManager.SyncPortsRow sspr in dsSoftSwitching.SyncPorts)
                        {
                            // Child rows are deleted before the site row itself, in this order:
                            // sync ports, signal relations, external numbers, memberships, groups
                            // and users, then the site. All deletions go to the database in the
                            // single UpdateDataSet below.
                            sspr.Delete();
                        }

                        // remove all signal relations 
                        foreach (DataSetSyncManager.SignalRelationsRow r in dsSoftSwitching.SignalRelations)
                            r.Delete();

                        // remove external numbers
                        foreach (DataSetSyncManager.ExternalNumbersRow ext in dsSoftSwitching.ExternalNumbers)
                            ext.Delete();

                        // remove all external memebers
                        foreach (DataSetSyncManager.ExternalMembershipRow exmr in dsSoftSwitching.Membership.Rows)
                            exmr.Delete();

                        // remove external groups
                        foreach (DataSetSyncManager.ExternalGroupRow exg in dsSoftSwitching.ExternalGroup)
                            exg.Delete();

                        // remove external users
                        foreach (DataSetSyncManager.ExternalUsersRow exu in dsSoftSwitching.ExternalUsers)
                            exu.Delete();

                        // remove managed site
                        dsSoftSwitching.ConnectedSites[0].Delete();

                        // write all changes
                        dmSoftSwitching.UpdateDataSet(dsSoftSwitching);

                        // Avatar bitmaps for the site are removed only after the database write
                        // succeeded. If UpdateDataSet throws, the catch below leaves them in
                        // place.
                        AvatarBitmapManager.DeleteAvatarBitmaps(m_iSiteID);

                        // ReInit runs next on this worker thread. It rebuilds the site GUID and ID
                        // dictionaries so the removed site is no longer known, and it also clears
                        // every site's message timestamp mark.
                        ClassTrace.TraceInfo("RemoveSiteAction", "Succeeded");

                        // some changes like sync port don't trigger reinit of manager, so we will reinit manualy
                        ReInit();

                        // send updated phonebook if neccewary
                        PhonebookManager.PhonebookManager.SetDirty();
                    }
                    else
                    {
                        ClassTrace.TraceWarning("RemoveSiteAction", "Failed Site not found");
                    }
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("RemoveSiteAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }

            #endregion

            #endregion

            #region Private Declarations

            private int m_iSiteID;
            #endregion

        }

        /// <summary>
        /// Inform presence manager that users and/or groups have changed.
        /// </summary>
        internal class UpdateUserGroupSignallingDataAction: SyncAction
        {
            /// <summary>
            /// Private, so instances come only from this class's timer callback; other code
            /// schedules this work through Enqueue.
            /// </summary>
            private UpdateUserGroupSignallingDataAction()
            {
            }


            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "()");

                    // Recorded at the start of the run, so Enqueue measures the ten-second spacing
                    // from the moment the last run began.
                    ms_LastUpdateTime = DateTime.Now;
                    // Clearing the flag here lets a change that arrives while this run builds and
                    // sends the configuration schedule another run, so that change is not lost.
                    UpdateUserGroupSignallingDataAction.Reset();

                    // Builds the whole presence configuration and works on a clone. The shared
                    // number list is refreshed from the clone's user list before the configuration
                    // is sent.
                    TPresenceConfiguration pic = new TPresenceConfigurationServerImpl().Clone();
                    NumberList.SetNumberList(pic.colUserList);

                    ClassTrace.TraceVerbose("UpdateUserGroupSignallingDataAction", "{0} routings", pic.lcRoutings.Count);
                    ClassTrace.TraceVerbose("UpdateUserGroupSignallingDataAction", "{0} relations", pic.colSignalRelationList.Count);

                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    // The full configuration goes to the presence manager in one call; there is no
                    // partial or incremental update here.
                    oWCFCDSFacadeIFClient.UpdateUserGroupSignallingConfig(pic);
                    oWCFCDSFacadeIFClient.Close();

                    ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "() done");

                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("UpdateUserGroupSignallingDataAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("UpdateUserGroupSignallingDataAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }

            #endregion

            #region Public Methods
            /// <summary>
            /// Clears the scheduled flag. It is called at the start of each run, and by the worker
            /// whenever its queue is empty, so a flag left set by a dropped run does not block
            /// scheduling for good.
            /// </summary>
            static internal void Reset()
            {
                ms_Enqueued = false;
            }

            /// <summary>
            /// Fires once per scheduled delay because AutoReset is false. It queues a new run and
            /// stops the timer. ms_Enqueued stays true until that run, or an idle worker, calls
            /// Reset.
            /// </summary>
            private static void ms_EnqueueTimer_Elapsed(object sender, ElapsedEventArgs e)
            {
                SyncManager.AddAction(new RenviLix.Server.SyncManager.SyncManager.UpdateUserGroupSignallingDataAction());
                SyncManager.ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "Delayed enqueue done");
                ms_EnqueueTimer.Stop();
            }

            /// <summary>
            /// Enqueues a task to re create and distribute the collection that 
            /// enables a presence manager to process signalling messages
            /// </summary>
            /// <remarks>
            /// This method is internally called by synchronization actions 
            /// to update signaling configuration in to the PresMgr
            /// If the amount of changes per minute would otherwise generate 
            /// frequently necessary configuration updates, the synchronization 
            /// of this configuration is done delayed no matter how many updates 
            /// are enqueued in between.
            /// The status of the ms_Enqueued static filed indicates wether 
            /// a configuration synchronization action is currently scheduled.
            /// </remarks>
            /// <returns>True if a notification action has been scheduled 
            /// successfully, false if a notification is already scheduled.</returns>
            static public bool Enqueue()
            {
                SyncManager.ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "Enqueue()");
                lock (ms_lock)
                {
                    // The timer is created once, on first use, under the lock. It is one-shot and
                    // reused for every later schedule.
                    if (ms_EnqueueTimer == null)
                    {
                        ms_EnqueueTimer = new System.Timers.Timer();
                        ms_EnqueueTimer.AutoReset = false;
                        ms_EnqueueTimer.Enabled = true;
                        ms_EnqueueTimer.Elapsed += new ElapsedEventHandler(ms_EnqueueTimer_Elapsed);
                    }

                    // Skip enqueuing if a notify timer is already scheduled.
                    if (ms_Enqueued)
                    {
                        SyncManager.ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "Enqueue skipped");
                        return false;
                    }

                    // From here until Reset, every further Enqueue call returns false without
                    // touching the timer.
                    ms_Enqueued = true;

                    // The delay is what remains of the ten-second window since the last run.
                    // Example: a run 4 s ago gives 10 - 4 = 6 s, so 6000 ms. A run 15 s ago is
                    // capped to 10 s, which gives 0 and the 1500 ms fallback. With
                    // ms_LastUpdateTime still at DateTime.MinValue, the first call also takes the
                    // fallback.
                    TimeSpan tsSinceLastUpdate = DateTime.Now - ms_LastUpdateTime;
                    if (tsSinceLastUpdate > ms_MaxUpdateInterval)
                        tsSinceLastUpdate = ms_MaxUpdateInterval;

                    TimeSpan tsDelay = ms_MaxUpdateInterval - tsSinceLastUpdate;

                    // Delay according to the calculated value if it is not yet 0
                    if (tsDelay.TotalMilliseconds > 0)
                    {
                        ms_EnqueueTimer.Interval = tsDelay.TotalMilliseconds;
                        ms_EnqueueTimer.Start();
                        SyncManager.ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "Enqueue delayed for {0} ms", tsDelay.TotalMilliseconds);
                        return true;
                    }
                    else
                    {
                        // Even when no wait is owed, a short fixed delay of 1500 ms is used, so
                        // several changes arriving together still lead to a single run.
                        ms_EnqueueTimer.Interval = 1500;
                        ms_EnqueueTimer.Start();
                        SyncManager.ClassTrace.TraceInfo("UpdateUserGroupSignallingDataAction", "Enqueue with default delay");
                        return true;
                    }
                }
            }

            #endregion

            #region Private Declarations
            /// <summary>
            /// True from a successful Enqueue until Reset; while it is set, Enqueue schedules
            /// nothing.
            /// </summary>
            static private bool ms_Enqueued = false;
            /// <summary>
            /// Start time of the last run; MinValue means there has been no run yet.
            /// </summary>
            static private DateTime ms_LastUpdateTime = DateTime.MinValue;
            /// <summary>
            /// Created lazily inside Enqueue under ms_lock and shared by all calls.
            /// </summary>
            static private System.Timers.Timer ms_EnqueueTimer = null;
            static private object ms_lock = new object();
            /// <summary>
            /// Minimum spacing between runs, ten seconds, used by Enqueue to size its delay.
            /// </summary>
            static private TimeSpan ms_MaxUpdateInterval = new TimeSpan(0, 0, 0, 10);
            #endregion

        }

        /// <summary>
        /// Pushes the current trunk and routing lists to the presence manager, and skips itself
        /// when an action created later has already run.
        /// </summary>
        internal class UpdateTrunkDataAction : SyncAction
        {
            public UpdateTrunkDataAction()
            {
                // Creation time of this action. When the action runs, it is compared with the
                // newest creation time already processed.
                m_dInDate = DateTime.Now;
            }

            #region Public Methods


            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("UpdateTrunkDataAction", "()");

                    lock (ms_cSync)
                    {
                        // An action is skipped only when an action created strictly later has
                        // already run; equal times still run. The check and the update of
                        // ms_dLastUpdateDate happen under one lock, so together they act as one
                        // step.
                        if (ms_dLastUpdateDate > m_dInDate)
                        {
                            ClassTrace.TraceInfo("UpdateTrunkDataAction", "Action skipped because update action was already performed.");
                            return;
                        }
                        else
                            ms_dLastUpdateDate = m_dInDate;
                    }

                    // Get new trunk and routing information
                    List<TTrunk> lTrunks = TPresenceConfigurationServerImpl.CreateTrunkList();
                    // Both lists are rebuilt from the database when the action runs, so the data
                    // sent reflects the state at run time, not at queue time.
                    List<TRouting> lRoutings = TPresenceConfigurationServerImpl.CreateRoutingList();

                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    // Trunks are sent first, then routings, both on the same client.
                    oWCFCDSFacadeIFClient.UpdateTrunkConfig(lTrunks.ToArray());
                    oWCFCDSFacadeIFClient.UpdateRoutingConfig(lRoutings.ToArray());
                    oWCFCDSFacadeIFClient.Close();
                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("UpdateTrunkDataAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("UpdateTrunkDataAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);

                    // swallow the exception to avoid shutdown of IpPbx
                }
            }

            #endregion

            #endregion

            #region Private Declarations

            /// <summary>
            /// Newest creation time of any action that has passed the check, shared by all
            /// instances.
            /// </summary>
            static private DateTime ms_dLastUpdateDate = DateTime.MinValue;
            static private object ms_cSync = new object();
            private DateTime m_dInDate;

            #endregion

        }

        internal class UpdateUserDataAction : SyncAction
        {
            /// <summary>
            /// Turns the forwarding arguments into two flags. Forwarding applies only when bFwd is
            /// true and sFwdNum is non-empty. The exact, case-sensitive string "voicemail" sets the
            /// voicemail flag and leaves the number empty; any other string sets the number flag
            /// and keeps the number. Example: (true, "voicemail") gives voicemail true, number
            /// false and ""; (false, "123") gives both false and "".
            /// </summary>
            public UpdateUserDataAction(
                int iUserID,
                LoginDeviceType eLoginDeviceType,
                bool bFwd,
                string sFwdNum)
            {
                m_iUserID = iUserID;
                m_eDeviceType = eLoginDeviceType;

                this.m_bFwdToNum = false;
                this.m_bFowToVoiceMail = false;
                this.m_sFwdNum = string.Empty;

                if (bFwd && !String.IsNullOrEmpty(sFwdNum))
                {
                    if (sFwdNum.Equals("voicemail"))
                    {
                        m_bFowToVoiceMail = true;
                    }
                    else
                    {
                        m_bFwdToNum = true;
                        m_sFwdNum = sFwdNum;
                    }
                }
            }

            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("UpdateUserDataAction", "({0})", m_iUserID);

                    // The cast carries the numeric value from one enumeration to the other, so the
                    // two must keep matching values for each device type.
                    CdsLoginDeviceType eDeviceType = (CdsLoginDeviceType)m_eDeviceType;
                    // LoginDeviceTypeDefault is replaced by the server default, so the presence service
                    // always receives a concrete device type.
                    if (eDeviceType == CdsLoginDeviceType.LoginDeviceTypeDefault)
                    {
                        // Get default LoginDeviceType
                        eDeviceType = TPresenceConfigurationServerImpl.GetServerDefaultLoginDeviceType();
                    }

                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    // The user is addressed by the local site ID and the user ID together; reading
                    // iSideID creates the singleton first if needed.
                    oWCFCDSFacadeIFClient.UpdateSingleUserConfig(
                        new QualilifiedEntityID(SyncManager.iSideID, m_iUserID),
                        (int)eDeviceType,
                        m_bFowToVoiceMail,
                        m_bFwdToNum,
                        m_sFwdNum);
                    oWCFCDSFacadeIFClient.Close();
                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("UpdateUserDataAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("UpdateUserDataAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
            #endregion

            #region Private Declarations

            private int m_iUserID;
            private LoginDeviceType m_eDeviceType;
            private bool m_bFwdToNum;
            private bool m_bFowToVoiceMail;
            private string m_sFwdNum;
            #endregion

        }

        internal class AddRegLessPresencePublicationAction : SyncAction
        {
            private readonly TRegLessPublication _regLessPublication;

            /// <summary>
            /// Forwards one registration-less presence publication to the presence manager
            /// unchanged.
            /// </summary>
            public AddRegLessPresencePublicationAction(TRegLessPublication regLessPublication)
            {
                _regLessPublication = regLessPublication;
            }

            #region Public Methods




            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("AddRegLessPresencePublicationAction", "(UserId: {0}, Type: {1})", _regLessPublication.UserId, _regLessPublication.PublicationType);

                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    oWCFCDSFacadeIFClient.AddRegLessPublication(_regLessPublication);
                    oWCFCDSFacadeIFClient.Close();
                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("AddRegLessPresencePublicationAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("AddRegLessPresencePublicationAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Processes a sync message that arrived on a sync port, on the worker thread instead of
        /// the receiving thread.
        /// </summary>
        internal class ReceiveSyncMessageAction : SyncAction
        {
            #region Public Methods

            public ReceiveSyncMessageAction(int iPortID, string strMessage, IPAddress callbackAddress)
            {
                m_sMessage = strMessage;
                m_iPortID = iPortID;
                _callbackAddress = callbackAddress;
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("ReceiveSyncMessageAction", "()");

                    // Deserialize and Process do all the work. If either throws, the catch below
                    // skips the event-log entry, so only messages that were processed are logged.
                    SyncMessage cMessage = SyncMessage.Deserialize(m_sMessage);
                    cMessage.Process(m_iPortID, _callbackAddress);

                    // Log sync port activity (potential overload)
                    SEventLog.Log(SEventLog.IpPbxService.Service, EventLogEntryType.Information,
                        SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs.EVENT_RECEIVED_FROM_DE, cMessage.SenderSide.MasterServer);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("ReceiveSyncMessageAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }

            #endregion

            #endregion

            #region Private Declarations

            private string m_sMessage;
            private int m_iPortID;
            private readonly IPAddress _callbackAddress;
            #endregion

        }

        /// <summary>
        /// Stores a new callback address for a sync port and, if the stored address changed,
        /// republishes routing.
        /// </summary>
        internal class ReceivePortCallbackUpdateAction : SyncAction
        {
            private readonly int _portId;
            private readonly IPAddress _callbackAddress;

            public ReceivePortCallbackUpdateAction(int portId, IPAddress callbackAddress)
            {
                _portId = portId;
                _callbackAddress = callbackAddress;
            }

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("ReceivePortCallbackUpdateAction", "()");
                    // write changes
                    PortDataAdapter portDataAdapter = new IpPbx.Configuration.Controller.Adapter.PortDataAdapter();
                    // Only a reported change leads to a routing push; an unchanged address ends
                    // the action with no further work.
                    if (portDataAdapter.UpdateSyncPortCallbackAddress(_portId, _callbackAddress))
                    {
                        ClassTrace.Trace("ReceivePortCallbackUpdateAction", string.Format("callback address chnaged port: {0} callbackAddress: {1}", _portId, _callbackAddress));

                        // get data to sync
                        DataSetSyncManager dsSoftSwitching = new DataSetSyncManager();
                        DMSyncManager dmSoftSwitching = new DMSyncManager();
                        dmSoftSwitching.fillDataSetWithConnectedSitesAndSyncPorts(dsSoftSwitching, false);

                        // update callback addresses
                        List<TRouting> lRouteEntries = new List<TRouting>(dsSoftSwitching.SyncPorts.Count);
                        // The routing list is built from every sync-port row, not just the changed
                        // port, and then queued for the presence manager; a null callback address
                        // becomes an empty string.
                        foreach (DataSetSyncManager.SyncPortsRow spPort in dsSoftSwitching.SyncPorts)
                        {
                            lRouteEntries.Add(new TRoutingServerImpl(
                                (int)spPort.ConnectedIpPbxID, (int)spPort.RoutingIpPbxID, (int)spPort.PortID, (int)spPort.Hops,
                                spPort.IsCallbackIpAddressNull() ? "" : spPort.CallbackIpAddress).Clone());
                        }

                        // update in presence manager
                        AddAction(new UpdateRoutingDataAction(lRouteEntries.ToArray()));
                    }
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("ReceivePortCallbackUpdateAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }




        }

        /// <summary>
        /// Stores avatar bitmaps received from another site through AvatarBitmapManager.
        /// </summary>
        internal class ReceiveBitmapMessageAction : SyncAction
        {
            private TAvatarBitmap[] bitmaps;
            private int m_iPortID;

            public ReceiveBitmapMessageAction(int iPortID, TAvatarBitmap[] bitmaps)
            {
                this.bitmaps = bitmaps;
                m_iPortID = iPortID;
            }

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("ReceiveBitmapMessageAction", "()");
                    AvatarBitmapManager.UpdateAvatarBitmaps(bitmaps);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("ReceiveBitmapMessageAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
        }

        /// <summary>
        /// This class represents the Message that will be send to the master and back up server at the other site.
        /// To improve network utilization we compress the data then convert it to base64 as an UTF-8 message.
        /// </summary>
        internal class BroadcastSyncMessageAction : SyncAction
        {
            #region Public Methods

            /// <summary>
            /// The flag is passed to CreateFullSyncMessage for every receiver this action sends to.
            /// </summary>
            public BroadcastSyncMessageAction(bool bRequestFullSyncFromReceiver)
            {
                m_bRequestFullSyncFromReceiver = bRequestFullSyncFromReceiver;
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("CreateAndSendFullSyncMessage", "()");

                    // Receivers are computed from the current port and site tables when the action
                    // runs, with the local site as the source.
                    List<TSyncMessageReceiver> laReceivers = GetBroadcastReceiverList(SyncManager.iSideID);
                    if (laReceivers.Count == 0)
                    {
                        ClassTrace.TraceVerbose("CreateAndSendFullSyncMessage", "Skip sending SyncMessage because no receivers exist.");
                        return;
                    }

                    // A separate message is built for each receiver because its content depends on
                    // that receiver's include flags and port. Any exception leaves this loop
                    // through the outer catch, so later receivers get nothing in this run.
                    foreach (TSyncMessageReceiver srReceiver in laReceivers)
                    {
                        // create message for receiver 
                        // (data connection depends on network address of receiver) can change in between two iterations

                        SyncMessage sm;
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceVerbose("CreateAndSendFullSyncMessage", "Create Message for Receiver: {0}", srReceiver.sRemoteServer);

                            StringBuilder sb = new StringBuilder("");
                            sb.AppendFormat("\tbSyncAllUsersAndGroups: {0}\n", srReceiver.bSyncAllUsersAndGroups);
                            sb.AppendFormat("\tbIncludeInternalNumbers: {0}\n", srReceiver.bIncludeInternalNumbers);
                            sb.AppendFormat("\tbIncludePublicNumbers: {0}\n", srReceiver.bIncludePublicNumbers);
                            sb.AppendFormat("\tsRemoteStandbyServer: {0}\n", srReceiver.sRemoteStandbyServer);
                            STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sb.ToString());
                        }

                        // Receivers with full sync get port ID 0 in the message; the others get
                        // their own port ID.
                        if (srReceiver.bSyncAllUsersAndGroups)
                        {
                            sm = SyncMessage.CreateFullSyncMessage(m_bRequestFullSyncFromReceiver, srReceiver.bIncludeInternalNumbers,
                                srReceiver.bIncludePublicNumbers, 0, srReceiver.bIncludeAvatars);
                        }
                        else
                        {
                            sm = SyncMessage.CreateFullSyncMessage(m_bRequestFullSyncFromReceiver, srReceiver.bIncludeInternalNumbers,
                                srReceiver.bIncludePublicNumbers, srReceiver.iPortID, srReceiver.bIncludeAvatars);
                        }

                        // A new facade client is opened for each receiver and closed at the end of
                        // the iteration.
                        WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();


                        string sMessage = sm.Serialize();
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceVerbose("CreateAndSendFullSyncMessage", "Sending SyncMessage to PresMgr for Transport. Message length is: {0} chars.", sMessage.Length);
                            STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sm.Verbose());
                        }

                        // Call webservice of PresMgr to do the sending job
                        ClassTrace.TraceVerbose("CreateAndSendFullSyncMessage", "Init BroadcastSyncMessage for Receiver " + srReceiver.sRemoteServer);
                        // The receiver array holds just this receiver, so each send carries its
                        // own tailored message.
                        oWCFCDSFacadeIFClient.BroadcastSyncMessage(new TSyncMessageReceiver[] { srReceiver }, sMessage);

                        // Log sync port activity (potential overload)
                        SEventLog.Log(SEventLog.IpPbxService.Service, EventLogEntryType.Information,
                            SWConfigDataSharedLib.Globalization.EventCategoryConfigDataStore.MessageIDs.EVENT_SEND_TO_DE, srReceiver.sRemoteServer);

                       oWCFCDSFacadeIFClient.Close();
                    }

                    ClassTrace.TraceInfo("CreateAndSendFullSyncMessage", "() done");
                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("CreateAndSendFullSyncMessage", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("CreateAndSendFullSyncMessage", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
            #endregion

            #endregion

            #region Private Declarations

            private bool m_bRequestFullSyncFromReceiver;
            #endregion

        }

        /// <summary>
        /// Forwards a sync message received from another site to the other directly connected
        /// sites.
        /// </summary>
        internal class RouteBroadcastSyncMessageAction : SyncAction
        {
            #region Public Methods

            public RouteBroadcastSyncMessageAction(SyncMessage cMessage, int iIncommingPortID, int iSourceSiteID)
            {
                m_cMessage = cMessage;
                m_iIncommingPortID = iIncommingPortID;
                m_iSourceSiteID = iSourceSiteID;
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("RouteBroadcastSyncMessageAction", "()");

                    // get receivers
                    List<TSyncMessageReceiver> laReceivers = GetBroadcastReceiverList(m_iSourceSiteID);

                    // Skipped receivers are collected first and removed after the loop, because
                    // removing from a List while it is being enumerated throws.
                    List<TSyncMessageReceiver> laSkipReceivers = new List<TSyncMessageReceiver>(1);
                    foreach (TSyncMessageReceiver srReceiver in laReceivers)
                    {
                        // The port the message came in on is excluded, so the message does not go
                        // back to its sender; receivers without full sync are excluded too.
                        // Example: receivers on ports 3, 5, 7 and 9, with the message in on port 3
                        // and port 9 not fully synced, leave 5 and 7.
                        if (srReceiver.iPortID == m_iIncommingPortID)
                        {
                            ClassTrace.TraceInfo("RouteBroadcastSyncMessageAction", "Skip reveiver {0} because is latest sender", srReceiver.sRemoteServer);
                            laSkipReceivers.Add(srReceiver);
                        }
                        else if (!srReceiver.bSyncAllUsersAndGroups)
                        {
                            ClassTrace.TraceInfo("RouteBroadcastSyncMessageAction", "Skip reveiver {0} because of no tight connection", srReceiver.sRemoteServer);
                            laSkipReceivers.Add(srReceiver);
                        }
                    }
                    // remove skip list for receivers
                    foreach (TSyncMessageReceiver skipReceiver in laSkipReceivers)
                    {
                        laReceivers.Remove(skipReceiver);
                    }

                    if (laReceivers.Count == 0)
                    {
                        ClassTrace.TraceVerbose("RouteBroadcastSyncMessageAction", "Skip sending SyncMessage because no receivers exist.");
                        return;
                    }

                    // split the list into the two cases of needing to copy the avatars
                    // with all other included properties, and those that don't
                    // because of those other included properties and/or
                    // because the receiver doesn't include avatars
                    List<TSyncMessageReceiver> bitmapReceivers = new List<TSyncMessageReceiver>(laReceivers.Count);
                    List<TSyncMessageReceiver> noBitmapReceivers = new List<TSyncMessageReceiver>(laReceivers.Count);
                    // A receiver gets avatars only when it wants them and the message carries
                    // them. When m_bIncludeBitmaps is false in the message, every receiver goes to
                    // the second list.
                    foreach (TSyncMessageReceiver receiver in laReceivers)
                    {
                        if (receiver.bIncludeAvatars && this.m_cMessage.m_FullPayLoad.m_bIncludeBitmaps)
                        {
                            bitmapReceivers.Add(receiver);
                        }
                        else
                        {
                            noBitmapReceivers.Add(receiver);
                        }
                    }

                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();

                    // send with avatars to those who can and want them
                    if (bitmapReceivers.Count > 0)
                    {
                        // The message is serialized as received, bitmaps included, and sent once
                        // to all avatar receivers together.
                        string sMessage = m_cMessage.Serialize();
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceVerbose("RouteBroadcastSyncMessageAction", "Sending SyncMessage with Avatars to PresMgr for Transport. Message length is: {0} chars.", sMessage.Length);
                            STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sMessage);
                        }

                        oWCFCDSFacadeIFClient.BroadcastSyncMessage(bitmapReceivers.ToArray(), sMessage);
                    }

                    // send without avatars to those who don't want them
                    if (noBitmapReceivers.Count > 0)
                    {
                        // keep backups for restore after the transmission
                        bool backupBitmapFlag = this.m_cMessage.m_FullPayLoad.m_bIncludeBitmaps;
                        // The payload is also used by the first send, so it is stripped only for
                        // this serialization. The finally block restores it even if serialization
                        // or the send throws, leaving m_cMessage as it arrived.
                        SyncAvatarBitmap[] backupAvatarBitmaps = this.m_cMessage.m_FullPayLoad.AvatarBitmaps;

                        // set sending values to not include/be empty
                        this.m_cMessage.m_FullPayLoad.m_bIncludeBitmaps = false;
                        this.m_cMessage.m_FullPayLoad.AvatarBitmaps = null;
                        
                        try
                        {
                            string sMessage = this.m_cMessage.Serialize();
                            if (ClassTrace.TraceSwitch.TraceVerbose)
                            {
                                ClassTrace.TraceVerbose("RouteBroadcastSyncMessageAction", "Sending SyncMessage without Avatars to PresMgr for Transport. Message length is: {0} chars.", sMessage.Length);
                                STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sMessage);
                            }

                            oWCFCDSFacadeIFClient.BroadcastSyncMessage(noBitmapReceivers.ToArray(), sMessage);
                        }
                        finally
                        {
                            this.m_cMessage.m_FullPayLoad.m_bIncludeBitmaps = backupBitmapFlag;
                            this.m_cMessage.m_FullPayLoad.AvatarBitmaps = backupAvatarBitmaps;
                        }
                    }

                    ClassTrace.TraceInfo("RouteBroadcastSyncMessageAction", "() done");

                    oWCFCDSFacadeIFClient.Close();
                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("RouteBroadcastSyncMessageAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("RouteBroadcastSyncMessageAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
            #endregion

            #endregion

            #region Private Declarations

            private SyncMessage m_cMessage;
            private int m_iIncommingPortID;
            private int m_iSourceSiteID;
            #endregion

        }

        /// <summary>
        /// Sends avatar bitmaps to the presence manager for distribution on the trunks.
        /// </summary>
        internal class SendAvatarUpdateMessageAction : SyncAction
        {
            private TAvatarBitmap[] bitmaps;

            /// <summary>
            /// The parameterless form sends an empty array; the other form sends a one-element
            /// array.
            /// </summary>
            public SendAvatarUpdateMessageAction()
            {
                this.bitmaps = new TAvatarBitmap[0];
            }

            public SendAvatarUpdateMessageAction(TAvatarBitmap bitmap)
            {
                this.bitmaps = new TAvatarBitmap[] { bitmap };
            }
            #region SyncAction Overrides

            public override void ProcessAction()
            {
                try
                {
                    ClassTrace.TraceInfo("SendAvatarUpdateMessageAction", "()");

                    WCFCDSFacadeClient oWCFCDSFacadeIFClient = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                    oWCFCDSFacadeIFClient.SendUserBitmapsOnTrunks(bitmaps);
                    oWCFCDSFacadeIFClient.Close();
                }
                catch (EndpointNotFoundException e)
                {
                    ClassTrace.TraceWarning("SendAvatarUpdateMessageAction", "Failed with: {0}", e.Message);
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("SendAvatarUpdateMessageAction", "Failed with: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                }
            }
            #endregion
        }

        #region Private Methods

        /// <summary>
        /// Runs once, from InitStatic, while ms_oSyncMutex is held. It prepares the queue, wait
        /// event and update timer and looks up this machine's host name. It ends with Init, so
        /// creating the singleton already reads the site tables from the database.
        /// </summary>
        private SyncManager()
        {
            ClassTrace.Trace("SyncManager", "()");

            // The synchronized wrapper lets any thread enqueue while the worker dequeues; 100 is
            // only the initial capacity.
            m_Queue = System.Collections.Queue.Synchronized(new System.Collections.Queue(100));
            m_Stop = false;
            m_Pause = false;
            // Starts unsignalled, so the worker waits until AddAction, Stop or ReInit sets it. An
            // AutoResetEvent releases one waiter and then resets itself.
            m_WaitEvent = new System.Threading.AutoResetEvent(false);
            m_WorkerThread = null;

            Xceed.Compression.Licenser.LicenseKey = "XCEED-LICENSE-KEY-PLACEHOLDER";

            try
            {
                // The resolved host name becomes the local site's master or standby server name.
                // If the lookup fails, the name stays empty, and CheckLocalSite then leaves the
                // stored names unchanged.
                IPHostEntry oHostEntry = Dns.GetHostEntry(System.Environment.MachineName);
                m_FQDN = oHostEntry.HostName;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SyncManager.ctor", "Cannot get FQDN of this machine: {0}", e.Message);
                m_FQDN = string.Empty;
            }

            m_bUpdateMessageEnqueued = false;
            // One-shot timer: each _EnqueueSendUpdateMessage that opens a window starts it once,
            // and it fires 30 seconds later.
            m_cUpdateMessageTimer = new System.Timers.Timer();
            m_cUpdateMessageTimer.AutoReset = false;
            m_cUpdateMessageTimer.Elapsed += new ElapsedEventHandler(m_cUpdateMessageTimer_Elapsed);
            m_tsUpdateDelay = new TimeSpan(0, 0, 30);

            m_RemovedRelations = new Dictionary<Guid, DateTime>(100);

            ClassTrace.Trace("SyncManager", "() Init ...");
            Init();
        }

        /// <summary>
        /// Clears both flags, so a manager that was stopped earlier runs again, then creates and
        /// starts a new worker thread on every call.
        /// </summary>
        private void _Start()
        {
            ClassTrace.Trace("_Start", "()");

            m_Stop = false;
            m_Pause = false;
            m_WorkerThread = new Thread(new ThreadStart(worker));
            m_WorkerThread.Name = "SyncManager.Worker";
            m_WorkerThread.Start();
        }

        /// <summary>
        /// Processes the queued actions one after the other until the manager is stopped
        /// </summary>
        private void worker()
        {
            ClassTrace.TraceInfo("worker", "starting");

            do
            {
                try
                {
                    ClassTrace.TraceVerbose("worker", "outer loop");

                    // Waits only when idle. Before sleeping, it clears the signalling-update flag
                    // so the next Enqueue schedules a fresh run, then resets the event and waits
                    // up to 100000 ms (100 seconds) for AddAction, Stop or ReInit to set it.
                    if (m_Queue.Count == 0 && !m_Stop)
                    {
                        ClassTrace.TraceVerbose("worker", "Start Waiting");
                        UpdateUserGroupSignallingDataAction.Reset();
                        m_WaitEvent.Reset();
                        m_WaitEvent.WaitOne(100000, false);
                        ClassTrace.TraceVerbose("worker", "Stop Waiting");
                    }

                    // A paused worker does not drain the queue; the outer loop repeats until
                    // ReInit clears the pause.
                    if (m_Pause)
                        ClassTrace.Trace("worker", "paused");

                    // Drains the queue until it is empty, or until m_Stop or m_Pause is set. Both
                    // are checked only between actions, so a running action always finishes.
                    // Actions still queued at Stop are not run.
                    while (m_Queue.Count > 0 && !m_Stop && !m_Pause)
                    {
                        ClassTrace.TraceVerbose("worker", "innerloop: Queue size {0}", m_Queue.Count);
                        SyncAction oAction = (SyncAction)m_Queue.Dequeue();
                        try
                        {
                            // A throwing action is traced and dropped, and the loop goes on with
                            // the next one.
                            oAction.ProcessAction();
                        }
                        catch (Exception e)
                        {
                            ClassTrace.TraceError("worker", "action failed: {0}, {1}", oAction.ToString(), e.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("worker", "Error in Queue management: {0}", ex.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(ex);
                }
            } while (!m_Stop);

            ClassTrace.TraceInfo("worker", "stopped");
        }

        /// <summary>
        /// Clears the flag before queueing, so a request arriving from now on opens a new 30-second
        /// window. The broadcast is created without asking receivers for a full sync.
        /// </summary>
        private void m_cUpdateMessageTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ClassTrace.TraceInfo("EnqueueSendUpdateMessage", "BroadcastSyncMessageAction enqueued for update reason.");
            m_bUpdateMessageEnqueued = false;
            AddAction(new BroadcastSyncMessageAction(false));
        }

        /// <summary>
        /// Coalesces update broadcasts. The first request starts the 30-second timer, and later
        /// ones return at once until it fires. Example: requests at 0 s, 5 s and 20 s produce one
        /// BroadcastSyncMessageAction, queued at 30 s.
        /// </summary>
        private void _EnqueueSendUpdateMessage()
        {
            lock (m_cUpdateMessageSync)
            {
                if (m_bUpdateMessageEnqueued)
                    return;

                m_bUpdateMessageEnqueued = true;
                m_cUpdateMessageTimer.Interval = m_tsUpdateDelay.TotalMilliseconds;
                m_cUpdateMessageTimer.Start();
            }
        }

        #endregion

        #region Public Methods

        static public void EnqueueSendUpdateMessage()
        {
            // Does nothing until the singleton exists, because it does not call InitStatic.
            if (m_sSingleton != null) m_sSingleton._EnqueueSendUpdateMessage();
        }

        /// <summary>
        /// Builds the set of sites a sync message should go to, keyed by port ID so each port
        /// yields at most one receiver. Entries come first from the sync-port rows of direct links.
        /// Port configuration rows then remove, adjust or add entries. Every receiver carries
        /// iSourceSiteID.
        /// </summary>
        static public List<TSyncMessageReceiver> GetBroadcastReceiverList(int iSourceSiteID)
        {
            ClassTrace.TraceInfo("GetBroadcastReceiverList", "()");

            // Create a list of all receivers that are directly connected to us
            DataSetPortManager dsData = new DataSetPortManager();
            (new DMPortManager()).fillDataSetWithPorts(ref dsData, PortBundleType.SYNC, "%", false);
            ClassTrace.TraceInfo("GetBroadcastReceiverList", "Loading {0} SWLinks", dsData.Port.Count);

            DMSyncManager dmSoftSwitching = new DMSyncManager();
            DataSetSyncManager dsSoftSwitching = new DataSetSyncManager();
            dmSoftSwitching.fillDataSetWithConnectedSitesAndSyncPorts(dsSoftSwitching, true);

            // key is iPortID for faster access without iterations
            Dictionary<int, TSyncMessageReceiver> laReceivers = new Dictionary<int, TSyncMessageReceiver>(dsData.Port.Count);
            foreach (DataSetSyncManager.SyncPortsRow srSoftSwitchPort in dsSoftSwitching.SyncPorts)
            {
                // Only direct links count here: one hop, routed through the connected site itself.
                // These receivers are built with every boolean argument true and carry the stored
                // callback address.
                if (srSoftSwitchPort.Hops == 1 && srSoftSwitchPort.ConnectedIpPbxID == srSoftSwitchPort.RoutingIpPbxID)
                {
                    ClassTrace.TraceInfo("GetBroadcastReceiverList", "Adding Receiver from sync ports: {0}, PortID: {1}, Hops: {2}, connected SiteID: {3}, routed SiteID: {4}",
                        srSoftSwitchPort.ConnectedSitesRow.MasterServer, srSoftSwitchPort.PortID, srSoftSwitchPort.Hops, srSoftSwitchPort.ConnectedIpPbxID, srSoftSwitchPort.RoutingIpPbxID);
                    TSyncMessageReceiver srReceiver = new TSyncMessageReceiver(
                        srSoftSwitchPort.ConnectedSitesRow.MasterServer,
                        srSoftSwitchPort.PortID,
                        true,
                        true,
                        iSourceSiteID,
                        true,
                        srSoftSwitchPort.IsCallbackIpAddressNull() ? "" : srSoftSwitchPort.CallbackIpAddress);
                    srReceiver.sRemoteStandbyServer = srSoftSwitchPort.ConnectedSitesRow.StandbyServer;
                    srReceiver.CallbackIpAddress = srSoftSwitchPort.IsCallbackIpAddressNull() ? "" : srSoftSwitchPort.CallbackIpAddress;
                    // The first row for a port wins; later rows with the same port ID are ignored.
                    if (!laReceivers.ContainsKey(srSoftSwitchPort.PortID))
                    {
                        ClassTrace.TraceVerbose("GetBroadcastReceiverList", "Added Receiver from sync ports: {0}, PortID: {1}, Hops: {2}",
                            srReceiver.sRemoteServer, srReceiver.iPortID, srSoftSwitchPort.Hops);
                        laReceivers.Add(srSoftSwitchPort.PortID, srReceiver);
                    }
                }
            }

            // Add, change or remove receivers from/in the list above
            foreach (DataSetPortManager.PortRow oPort in dsData.Port)
            {
                ClassTrace.TraceVerbose("GetBroadcastReceiverList", "Check Port {0} ,{1}, {2}",
                    oPort.PortID, (PortBundleType)oPort.PortBundleType, (SiteConnectionType)oPort.SiteConnectionType);

                // If port is disabled remove the current reveiver entry (findout if port is already there)
                if (!oPort.Enabled)
                {
                    // Remove from list if it is already there
                    if (laReceivers.ContainsKey(oPort.PortID))
                        laReceivers.Remove(oPort.PortID);
                }
                // Only direct connected sites
                else if (oPort.SiteConnectionType == (int)SiteConnectionType.FullPresenceSyncedPort ||
                    oPort.SiteConnectionType == (int)SiteConnectionType.PresenceSyncedPortWithoutGUI)
                {
                    // Only ports of the two presence-synced types reach this branch; enabled ports
                    // of any other type leave existing entries unchanged.
                    string sPartnerStandByServer = string.Empty;
                    TSyncMessageReceiver srReceiver = null;
                    // Scan Port Parameters
                    foreach (DataSetPortManager.PortParametersRow srPortParam in oPort.GetPortParametersRows())
                    {
                        // A receiver is built only when a RemoteServer parameter exists, and if
                        // there are several, the last one wins. Its include flags come from the
                        // SyncDataType bits. Example: Internal and Avatars bits set with Public
                        // clear gives internal true, public false and avatars true.
                        if (srPortParam.Name.Equals("RemoteServer"))
                            srReceiver = new TSyncMessageReceiver(
                                srPortParam.ValueString,
                                oPort.PortID,
                                (oPort.SyncDataType & (int)SyncDataType.Internal) > 0,
                                (oPort.SyncDataType & (int)SyncDataType.Public) > 0,
                                iSourceSiteID,
                                (oPort.SyncDataType & (int)SyncDataType.Avatars) > 0,
                                "");
                        if (srPortParam.Name.Equals("RemoteVelvodexStandByServer"))
                            sPartnerStandByServer = srPortParam.ValueString;
                    }
                    // For an entry already in the map, the flags are overwritten from this port's
                    // configuration. bSyncAllUsersAndGroups becomes true only for
                    // FullPresenceSyncedPort.
                    if (laReceivers.ContainsKey(oPort.PortID))
                    {
                        laReceivers[oPort.PortID].bIncludeInternalNumbers = (oPort.SyncDataType & (int)SyncDataType.Internal) > 0;
                        laReceivers[oPort.PortID].bIncludePublicNumbers = (oPort.SyncDataType & (int)SyncDataType.Public) > 0;
                        laReceivers[oPort.PortID].bSyncAllUsersAndGroups = oPort.SiteConnectionType == (int)SiteConnectionType.FullPresenceSyncedPort;
                        laReceivers[oPort.PortID].bIncludeAvatars = (oPort.SyncDataType & (int)SyncDataType.Avatars) > 0;
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceInfo("GetBroadcastReceiverList", "Adding Port Attributes to Receiver:");
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("\t Port SyncDataType {0}, Reveiver bIncludeInternalNumbers {1}, bIncludePublicNumbers {2}, bIncludeAvatars {3}\n",
                                oPort.SyncDataType, laReceivers[oPort.PortID].bIncludeInternalNumbers, laReceivers[oPort.PortID].bIncludePublicNumbers,
                                laReceivers[oPort.PortID].bIncludeAvatars);
                            sb.AppendFormat("\t Port SiteConnectionType {0}, Reveiver bSyncAllUsersAndGroups {1}\n", oPort.SiteConnectionType,
                                laReceivers[oPort.PortID].bSyncAllUsersAndGroups);
                            STrace.WriteBlock(ClassTrace, TraceLevel.Verbose, sb.ToString());
                        }
                    }
                    // A receiver built from port parameters is added only for a port not yet in
                    // the map. An entry from the sync-port rows therefore keeps its callback
                    // address and only has its flags updated above.
                    if (srReceiver != null)
                    {
                        srReceiver.sRemoteStandbyServer = sPartnerStandByServer;
                        if (!laReceivers.ContainsKey(srReceiver.iPortID))
                        {
                            laReceivers.Add(srReceiver.iPortID, srReceiver);
                            ClassTrace.TraceInfo("GetBroadcastReceiverList", "Adding Receiver from Ports: {0}", srReceiver.sRemoteServer);
                        }
                    }
                }
            }

            ClassTrace.TraceInfo("GetBroadcastReceiverList", "() returning {0} receivers", laReceivers.Values.Count);

            if (ClassTrace.TraceSwitch.TraceVerbose)
            {
                int i = 1;
                foreach (TSyncMessageReceiver srReceiver in laReceivers.Values)
                {
                    ClassTrace.TraceInfo("GetBroadcastReceiverList", "{0}: PortID: {1}, Remote Master: {2}, CallbackIpAddress: {3} ", i++, srReceiver.iPortID,
                        srReceiver.sRemoteServer, srReceiver.CallbackIpAddress);
                }
            }

            // Returns a new list of the values. The order follows Dictionary enumeration and
            // should not be relied on.
            return new List<TSyncMessageReceiver>(laReceivers.Values);
        }

        /// <summary>
        /// Finds a direct, one-hop link to iDestinationSiteID. Unlike GetBroadcastReceiverList, it
        /// ignores RoutingIpPbxID and port configuration. With several matching rows the last one
        /// enumerated is returned; with none, the result is null.
        /// </summary>
        static public TSyncMessageReceiver GetReceiver(int iSourceSiteID, int iDestinationSiteID)
        {
            ClassTrace.TraceInfo("GetReceiver", "()");

            // Create a list of all receivers that are directly connected to us
            DMSyncManager dmSoftSwitching = new DMSyncManager();
            DataSetSyncManager dsSoftSwitching = new DataSetSyncManager();
            dmSoftSwitching.fillDataSetWithConnectedSitesAndSyncPorts(dsSoftSwitching, true);

            TSyncMessageReceiver srReceiver = null;
            foreach (DataSetSyncManager.SyncPortsRow srSoftSwitchPort in dsSoftSwitching.SyncPorts)
            {
                if (srSoftSwitchPort.Hops == 1 && srSoftSwitchPort.ConnectedIpPbxID == iDestinationSiteID)
                {
                    srReceiver = new TSyncMessageReceiver(
                        srSoftSwitchPort.ConnectedSitesRow.MasterServer,
                        srSoftSwitchPort.PortID,
                        true,
                        true,
                        iSourceSiteID,
                        true,
                        srSoftSwitchPort.IsCallbackIpAddressNull() ? "" : srSoftSwitchPort.CallbackIpAddress);
                    srReceiver.sRemoteStandbyServer = srSoftSwitchPort.ConnectedSitesRow.StandbyServer;
                    ClassTrace.TraceInfo("GetReceiver", "Found Receiver from sync ports: {0}", srReceiver.sRemoteServer);
                }
            }

            return srReceiver;
        }

        /// <summary>
        /// Creates the singleton if needed and starts a worker thread; until this is called, queued
        /// actions are not run.
        /// </summary>
        static public void Start()
        {
            InitStatic();
            m_sSingleton._Start();
        }

        /// <summary>
        /// Sets the stop flag and wakes the worker. It does not wait for the thread to end; the
        /// worker exits after finishing its current action.
        /// </summary>
        static public void Stop()
        {
            ClassTrace.TraceInfo("Stop", "()");

            if (m_sSingleton != null)
            {
                m_sSingleton.m_Stop = true;
                m_sSingleton.m_WaitEvent.Set();
            }
        }

        /// <summary>
        /// Adds an activity to the serializer FIFO and signals to start working on it
        /// </summary>
        /// <param name="action"></param>
        static internal void AddAction(SyncAction action)
        {
            // Null actions are ignored. Setting the event wakes an idle worker; if the worker is
            // busy, the action waits its turn in FIFO order.
            if (action != null)
            {
                // we initialize here for immediate use, e.g. EnqueueSendUpdateMessage()
                InitStatic();

                m_sSingleton.m_Queue.Enqueue(action);
                m_sSingleton.m_WaitEvent.Set();
            }
        }

        static internal void AddRemovedSignalRelationEntry(Guid gID)
        {
            InitStatic();

            ClassTrace.TraceVerbose("AddRemovedSignalRelationEntry", "Adding relation {0} to removed list", gID);
            lock (SyncManager.m_sSingleton.m_RemovedRelationsLock)
            {
                // Each GUID is stored with its removal time. Dictionary.Add throws
                // ArgumentException if the same GUID is added twice.
                SyncManager.m_sSingleton.m_RemovedRelations.Add(gID, DateTime.Now);
            }
        }

        static internal Guid[] GetRemovedSignalRelationEntries()
        {
            InitStatic();

            Guid[] ids = null;
            lock (SyncManager.m_sSingleton.m_RemovedRelationsLock)
            {
                // The keys are copied under the lock, so the returned array is a snapshot. It is
                // empty, not null, when there are no entries.
                ids = new Guid[SyncManager.m_sSingleton.m_RemovedRelations.Count];
                SyncManager.m_sSingleton.m_RemovedRelations.Keys.CopyTo(ids, 0);
            }
            return ids;
        }

        /// <summary>
        /// Static properties are thread safe initialized on the first call dependent of synchronization 
        /// we should avoid locking in the ctor.
        /// </summary>
        static public void InitStatic()
        {
            // ms_oSyncMutex is also taken by Init and the site lookups. Monitor locks are
            // reentrant, so the constructor calling Init on the same thread does not deadlock.
            lock (ms_oSyncMutex)
            {
                if (m_sSingleton == null)
                    m_sSingleton = new SyncManager();
            }
        }

        /// <summary>
        /// Pauses the worker, reloads site data with Init, then lets the worker continue. The pause
        /// takes effect only between actions. Without a singleton it does nothing.
        /// </summary>
        static public void ReInit()
        {
            // This reinitialization will block/interrupt all Init calls from external
            lock (ms_oSyncMutex)
            {
                ClassTrace.Trace("ReInit", "()");

                if (m_sSingleton != null)
                {
                    m_sSingleton.m_Pause = true;
                    m_sSingleton.m_WaitEvent.Set();

                    // The finally block clears the pause and wakes the worker even if Init throws,
                    // so the worker cannot stay paused.
                    try
                    {
                        m_sSingleton.Init();
                    }
                    finally
                    {
                        m_sSingleton.m_Pause = false;
                        m_sSingleton.m_WaitEvent.Set();
                    }
                    ClassTrace.TraceVerbose("ReInit", "() done");
                }
            }
        }

        /// <summary>
        /// Loads all sites, rebuilds the GUID, ID and timestamp dictionaries as new objects, picks
        /// the local site or creates one if none exists, and restores the timestamp counter. Any
        /// failure is caught and sets m_bValid to false; _Timestamp and _GetTimestamp check that
        /// flag and call Init again.
        /// </summary>
        private void Init()
        {
            try
            {
                ClassTrace.Trace("Init", "Init started");

                // Get site data from DB and update all static values
                DMSyncManager dmSyncManager = new DMSyncManager();
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                DataSetSyncManager dsSyncManager = new DataSetSyncManager();
                lock (ms_oSyncMutex)
                {
                    // get all sites without internal routing
                    dmSyncManager.fillDataSetWithConnectedSites(dsSyncManager, 0, false, true, true);

                    // init dictionaries
                    m_dSiteGuidList = new Dictionary<int, Guid>(dsSyncManager.ConnectedSites.Count);
                    // New dictionaries replace the old ones. m_dSiteTimeStampList starts empty, so
                    // IsNewMessage accepts the next message from each site again.
                    m_dSiteIntList = new Dictionary<Guid, int>(dsSyncManager.ConnectedSites.Count);
                    m_dSiteTimeStampList = new Dictionary<Guid, long>(dsSyncManager.ConnectedSites.Count);

                    // init values
                    m_gThisIpPbxSiteID = Guid.Empty;
                    m_iThisIpPbxSiteID = 0;

                    // iterate over rows in sites and add to dictionaries and init values
                    ClassTrace.TraceVerbose("Init", "Loading Sites...");
                    foreach (DataSetSyncManager.ConnectedSitesRow sRow in dsSyncManager.ConnectedSites)
                    {
                        ClassTrace.Trace("Init", "Site ConnectedIpPbxID: {0}, SiteGUID: {1}, SIPRealm: {2}, LastConfirmation: {3}, IsLocalSite: {4}, Master/Standby Server: {5}/{6}",
                            sRow.ConnectedIpPbxID, sRow.SiteGUID, sRow.SIPRealm, sRow.LastConfirmation, sRow.IsLocalSite, sRow.MasterServer, sRow.StandbyServer);

                        // With several local site rows, the lowest ConnectedIpPbxID wins and the
                        // others are traced as obsolete. Example: local rows 7 then 3 give 3; rows
                        // 3 then 7 keep 3.
                        if (sRow.IsLocalSite)
                        {
                            if (m_gThisIpPbxSiteID == Guid.Empty)
                            {
                                // Take Guid and internal ID for local site
                                m_gThisIpPbxSiteID = sRow.SiteGUID;
                                m_iThisIpPbxSiteID = sRow.ConnectedIpPbxID;
                            }
                            else
                            {
                                // we found more than one local site entry, and will use the one with the lower id.
                                if (m_iThisIpPbxSiteID > sRow.ConnectedIpPbxID)
                                {
                                    ClassTrace.TraceError("Init", "Found obsolete local site with id: {0}", m_iThisIpPbxSiteID);
                                    m_gThisIpPbxSiteID = sRow.SiteGUID;
                                    m_iThisIpPbxSiteID = sRow.ConnectedIpPbxID;

                                }
                                else 
                                {
                                    ClassTrace.TraceError("Init", "Found obsolete local site with id: {0}", sRow.ConnectedIpPbxID);
                                }
                            }
                        }

                        // Dictionary.Add throws on a repeated ID or GUID; the outer catch then
                        // leaves m_bValid false.
                        m_dSiteGuidList.Add(sRow.ConnectedIpPbxID, sRow.SiteGUID);
                        m_dSiteIntList.Add(sRow.SiteGUID, sRow.ConnectedIpPbxID);
                    }
                    ClassTrace.TraceVerbose("Init", "Sites added to GuidList and IntList");

                    // Generate a site ID if not already exists
                    if (m_gThisIpPbxSiteID == Guid.Empty)
                    {
                        // No local row was found, so a new one is written with a fresh GUID, this
                        // machine's host name as master, an empty standby and the current UTC
                        // time. ConnectedIpPbxID is read only after UpdateDataSet. A failure here
                        // is traced, and Init goes on with an empty GUID and ID 0.
                        ClassTrace.TraceWarning("Init", "IpPbxSiteID is empty. Create a new local Site ID.");
                        try
                        {
                            dsSyncManager = new DataSetSyncManager();
                            DataSetSyncManager.ConnectedSitesRow site = dsSyncManager.ConnectedSites.NewConnectedSitesRow();
                            site.SiteGUID = System.Guid.NewGuid();
                            site.SIPRealm = string.Empty;
                            site.MasterServer = m_FQDN;
                            site.StandbyServer = string.Empty;
                            site.LastConfirmation = DateTime.UtcNow; // we are using UTC now
                            site.IsLocalSite = true;
                            dsSyncManager.ConnectedSites.AddConnectedSitesRow(site);
                            dmSyncManager.UpdateDataSet(dsSyncManager);
                            m_gThisIpPbxSiteID = site.SiteGUID;
                            m_iThisIpPbxSiteID = site.ConnectedIpPbxID;
                            m_dSiteGuidList.Add(site.ConnectedIpPbxID, site.SiteGUID);
                            m_dSiteIntList.Add(site.SiteGUID, site.ConnectedIpPbxID);
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceError("Init", "Creating local site entry failed with {0}", ex.Message);
                            ClassTrace.TraceException(ex);
                        }
                    }

                    ClassTrace.Trace("Init", "LocalSiteID : {0}, LocalSiteGUID: {1} ", m_iThisIpPbxSiteID, m_gThisIpPbxSiteID);

                    // Get time stamps
                    ClassTrace.TraceVerbose("Init", "Reading last Timestamp...");
                    // Takes the larger of the in-memory counter and the stored one, with 1 as the
                    // default, so a reload never moves the counter back. Example: 120 in memory
                    // and 100 stored keeps 120.
                    m_VTimestamp = Math.Max(m_VTimestamp, (long)dmGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "Timestamp", (long)(int)1, false));


                    // Marks the data as loaded; the timestamp getters use this to decide whether
                    // to call Init again.
                    m_bValid = true;

                    ClassTrace.TraceVerbose("Init", "Last Timestamp: {0}", m_VTimestamp.ToString());
                }
            }
            catch (Exception ex)
            {
                m_bValid = false;
                ClassTrace.TraceWarning("Init", "Init Failed with {0}", ex.Message);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown GUID; IsKnownSiteID can check first.
        /// </summary>
        static public int GetLocalSiteID(Guid gGlobalSiteID)
        {
            lock (ms_oSyncMutex)
            {
                InitStatic();
                return m_sSingleton.m_dSiteIntList[gGlobalSiteID];
            }
        }

        static public bool IsKnownSiteID(Guid gGlobalSiteID)
        {
            lock (ms_oSyncMutex)
            {
                InitStatic();
                return m_sSingleton.m_dSiteIntList.ContainsKey(gGlobalSiteID);
            }
        }

        /// <summary>
        /// Keeps a high-water mark for each site. A message is new only if its timestamp is
        /// strictly greater than the last accepted one from that site, and it then becomes the new
        /// mark. Example: with a mark of 50, message 51 returns true and stores 51; 51 again, or
        /// 49, returns false. A site not seen before starts at Int64.MinValue.
        /// </summary>
        static public bool IsNewMessage(Guid gMessageSiteID, long lMessageTimeStamp)
        {
            lock (ms_oSyncMutex)
            {
                InitStatic();

                // Create new entry if site is unknown
                if (!m_sSingleton.m_dSiteTimeStampList.ContainsKey(gMessageSiteID))
                {
                    m_sSingleton.m_dSiteTimeStampList.Add(gMessageSiteID, Int64.MinValue);
                }

                if (m_sSingleton.m_dSiteTimeStampList[gMessageSiteID] < lMessageTimeStamp)
                {
                    m_sSingleton.m_dSiteTimeStampList[gMessageSiteID] = lMessageTimeStamp;
                    return true;
                }
                else
                {
                    ClassTrace.TraceInfo("IsNewMessage", "returning false, Message TimeStamp: {0}, Last TimeStamp {1}, SiteID: {2}", lMessageTimeStamp, m_sSingleton.m_dSiteTimeStampList[gMessageSiteID], gMessageSiteID);
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks if the existing locale site has valid master and standby properties and updates it otherwise
        /// </summary>
        /// <param name="bIsMaster">information of master or standby property should be validated</param>
        static public void CheckLocalSite(bool bIsMaster)
        {
            // Compares the local site's master or standby name with this machine's host name and
            // writes the host name when they differ. Nothing changes if no local row is found or
            // the host name lookup failed.
            lock (ms_oSyncMutex)
            {
                ClassTrace.TraceInfo("CheckLocalSite", "()");

                InitStatic();

                DMSyncManager dmSyncManager = new DMSyncManager();
                DataSetSyncManager dsSyncManager = new DataSetSyncManager();
                // get all sites without internal routing
                dmSyncManager.fillDataSetWithConnectedSites(dsSyncManager, m_sSingleton.m_iThisIpPbxSiteID, false, true, false);

                if (dsSyncManager.ConnectedSites.Count > 0)
                {
                    string currentServerName;
                    if (bIsMaster)
                    {
                        currentServerName = dsSyncManager.ConnectedSites[0].MasterServer;
                    }
                    else
                    {
                        currentServerName = dsSyncManager.ConnectedSites[0].StandbyServer;
                    }
                    if (!currentServerName.Equals(m_sSingleton.m_FQDN) && m_sSingleton.m_FQDN != string.Empty)
                    {
                        if (bIsMaster)
                        {
                            dsSyncManager.ConnectedSites[0].MasterServer = m_sSingleton.m_FQDN;
                            ClassTrace.TraceInfo("CheckLocalSite", "Set MasterServer of local site to {0}", m_sSingleton.m_FQDN);
                        }
                        else
                        {
                            ClassTrace.TraceInfo("CheckLocalSite", "Set StandbyServer of local site to {0}", m_sSingleton.m_FQDN);
                            dsSyncManager.ConnectedSites[0].StandbyServer = m_sSingleton.m_FQDN;
                        }
                        dmSyncManager.UpdateDataSet(dsSyncManager);
                    }
                }

                ClassTrace.TraceInfo("CheckLocalSite", "() done");
            }
        }

        /// <summary>
        /// Reads the local site row from the database on every call; the row indexer throws if
        /// there is no such row.
        /// </summary>
        static public SyncServerItem GetThisSite()
        {
            lock (ms_oSyncMutex)
            {
                InitStatic();
                DMSyncManager dmSyncManager = new DMSyncManager();
                DataSetSyncManager dsSyncManager = new DataSetSyncManager();
                dmSyncManager.fillDataSetWithConnectedSites(dsSyncManager, m_sSingleton.m_iThisIpPbxSiteID, false, false, false);
                return new SyncServerItem(dsSyncManager.ConnectedSites[0]);
            }
        }

        /// <summary>
        /// Makes sure a remote site is known, adding it as non-local with the current UTC
        /// confirmation time if it is not, and in every case checks its sync-port entry. Returns
        /// the site's local integer ID. Everything runs under ms_oSyncMutex, so the dictionaries
        /// and the database rows stay in step.
        /// </summary>
        static public int CheckOrAddSite(
            SyncServerItem site,
            long lTS,
            int iPortID,
            int iRoutingSiteID,
            int iHops,
            IPAddress callbackAddress)
        {
            ClassTrace.TraceInfo("CheckOrAddSite", "({0})", site.MasterServer);

            lock (ms_oSyncMutex)
            {
                InitStatic();

                if (m_sSingleton.m_dSiteIntList.ContainsKey(site.IpPbxSiteID))
                {
                    ClassTrace.TraceInfo("CheckOrAddSite", "Site is known");
                }
                else
                {
                    ClassTrace.TraceInfo("CheckOrAddSite", "Site is unknown and will be added");
                    DataSetSyncManager dsSoftSwitching = new DataSetSyncManager();
                    DMSyncManager dmSyncManager = new DMSyncManager();
                    DataSetSyncManager.ConnectedSitesRow newMasterServer = dsSoftSwitching.ConnectedSites.AddConnectedSitesRow(
                        site.SipRealm,
                        DateTime.UtcNow,
                        site.IpPbxSiteID,
                        false,
                        site.MasterServer,
                        site.StandbyServer);
                    // The new row's ConnectedIpPbxID and SiteGUID are read after UpdateDataSet and
                    // then added to both lookup dictionaries.
                    dmSyncManager.UpdateDataSet(dsSoftSwitching);
                    ClassTrace.TraceInfo("CheckOrAddSite", "Site added with local ID {0}", newMasterServer.ConnectedIpPbxID);
                    m_sSingleton.m_dSiteGuidList.Add(newMasterServer.ConnectedIpPbxID, newMasterServer.SiteGUID);
                    m_sSingleton.m_dSiteIntList.Add(newMasterServer.SiteGUID, newMasterServer.ConnectedIpPbxID);
                }

                // always check if port already is there OR NOT (required if ports are deleted and added again and names not changed)
                CheckSyncPortTable(site, lTS, iPortID, iRoutingSiteID, iHops, callbackAddress);

                return m_sSingleton.m_dSiteIntList[site.IpPbxSiteID];
            }
        }

        /// <summary>
        /// For a known site, sets LastConfirmation to UTC now and copies in its master and standby
        /// names where they differ. Unknown sites are ignored, and errors are only traced.
        /// </summary>
        static public void UpdateSyncDate(SyncServerItem site)
        {
            ClassTrace.TraceInfo("UpdateSyncDate", "({0})", site.MasterServer);

            lock (ms_oSyncMutex)
            {
                try
                {
                    InitStatic();

                    if (m_sSingleton.m_dSiteIntList.ContainsKey(site.IpPbxSiteID))
                    {
                        ClassTrace.TraceInfo("UpdateSyncDate", "Site is known");
                        DataSetSyncManager dsSyncManager = new DataSetSyncManager();
                        DMSyncManager dmSyncManager = new DMSyncManager();
                        dmSyncManager.fillDataSetWithConnectedSites(dsSyncManager, m_sSingleton.m_dSiteIntList[site.IpPbxSiteID], false, true, false);
                        foreach (DataSetSyncManager.ConnectedSitesRow crSite in dsSyncManager.ConnectedSites)
                        {
                            crSite.LastConfirmation = System.DateTime.UtcNow;
                            if (!site.MasterServer.Equals(crSite.MasterServer))
                                crSite.MasterServer = site.MasterServer;
                            if (!site.StandbyServer.Equals(crSite.StandbyServer))
                                crSite.StandbyServer = site.StandbyServer;
                        }
                        dmSyncManager.UpdateDataSet(dsSyncManager);
                    }
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("UpdateSyncDate", "Failed with {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Called from CheckOrAddSite while ms_oSyncMutex is held. Records or refreshes the
        /// sync-port row for a site reached through iPortID and, if anything changed, queues the
        /// complete routing table for the presence manager.
        /// </summary>
        static private void CheckSyncPortTable(SyncServerItem site, long lTS, int iPortID, int iRoutingSiteID, int iHops, IPAddress address)
        {
            ClassTrace.TraceInfo("CheckSyncPortTable", "({0} over {1} with {2} hops from {3})", site.MasterServer, iPortID, iHops, address);
            bool bChangesMade = false;
            int iConnectedSiteID = GetLocalSiteID(site.IpPbxSiteID);
            // A routing site of 0 means the site is reached directly, so it routes through itself.
            if (iRoutingSiteID == 0)
                iRoutingSiteID = iConnectedSiteID;
            // A null address is stored as an empty string.
            string addrStr = address != null ? address.ToString() : null;
            if (addrStr == null) addrStr = string.Empty;
            string callbackAddr = addrStr;

            if (iConnectedSiteID > 0)
            {
                DMSyncManager dmSyncManager = new DMSyncManager();
                DataSetSyncManager dsSyncManager = new DataSetSyncManager();
                dmSyncManager.fillDataSetWithConnectedSitesAndSyncPorts(dsSyncManager, false);

                bool bFound = false;
                // update existing Row
                foreach (DataSetSyncManager.SyncPortsRow sspRow in dsSyncManager.SyncPorts)
                {
                    if (sspRow.ConnectedIpPbxID == iConnectedSiteID &&
                        sspRow.PortID == iPortID)
                    {
                        bFound = true;
                        // An existing row changes only for a strictly newer timestamp together
                        // with a real difference in hops, routing site or callback address; a null
                        // stored address always counts as different. Example: stored hops 2 at
                        // timestamp 10 and incoming hops 1 at 12 updates the row to 1 and 12; an
                        // incoming timestamp of 9 is ignored.
                        if (lTS > sspRow.Timestamp)
                        {
                            if (sspRow.Hops != iHops
                                || sspRow.RoutingIpPbxID != iRoutingSiteID
                                || sspRow.IsCallbackIpAddressNull()
                                || !callbackAddr.Equals(sspRow.CallbackIpAddress))
                            {
                                sspRow.Hops = iHops;
                                sspRow.RoutingIpPbxID = iRoutingSiteID;
                                sspRow.CallbackIpAddress = callbackAddr;
                                sspRow.Timestamp = lTS;
                                bChangesMade = true;
                                ClassTrace.TraceInfo("CheckSyncPortTable", "Updating Entry");
                            }
                        }
                    }
                }

                // create non existing row
                if (!bFound)
                {
                    // The new row is attached to its parent site row, so it is added only if that
                    // site is in the loaded dataset.
                    foreach (DataSetSyncManager.ConnectedSitesRow csr in dsSyncManager.ConnectedSites)
                    {
                        if (csr.ConnectedIpPbxID == iConnectedSiteID)
                        {
                            ClassTrace.TraceInfo("CheckSyncPortTable", "Add New Entry");
                            dsSyncManager.SyncPorts.AddSyncPortsRow(iPortID, csr, iHops, lTS, iRoutingSiteID, callbackAddr);
                            bChangesMade = true;
                        }
                    }
                }

                if (bChangesMade)
                {
                    // After saving, routing entries are built from all sync-port rows and sent
                    // through a queued UpdateRoutingDataAction, so the presence manager call runs
                    // on the worker, not under this lock.
                    dmSyncManager.UpdateDataSet(dsSyncManager);

                    // Get data to send to PresMgr
                    List<TRouting> lRouteEntries = new List<TRouting>(dsSyncManager.SyncPorts.Count);
                    foreach (DataSetSyncManager.SyncPortsRow spPort in dsSyncManager.SyncPorts)
                    {
                        lRouteEntries.Add(new TRoutingServerImpl(
                            (int)spPort.ConnectedIpPbxID, (int)spPort.RoutingIpPbxID, (int)spPort.PortID, (int)spPort.Hops,
                            spPort.IsCallbackIpAddressNull() ? "" : spPort.CallbackIpAddress).Clone());
                    }

                    // send Result to Presence manager
                    SyncManager.AddAction(new SyncManager.UpdateRoutingDataAction(lRouteEntries.ToArray()));
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown local ID.
        /// </summary>
        static public Guid GetGlobalSiteID(int iLocalSiteID)
        {
            lock (ms_oSyncMutex)
            {
                InitStatic();
                return m_sSingleton.m_dSiteGuidList[iLocalSiteID];
            }
        }

        /// <summary>
        /// Called through PersistMetaDataAction on the worker thread. It writes the counter's value
        /// at the moment it runs.
        /// </summary>
        private void PersistMetaData()
        {
            try
            {
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                lock (ms_oSyncMutex)
                {
                    dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "Timestamp", m_VTimestamp);
                }
            }
            catch (Exception ex)
            {
                m_bValid = false;
                ClassTrace.TraceWarning("Init", "Init Failed with {0}", ex.Message);
            }
        }

        // must not be static
        private string _DefaultSIPRealm
        {
            // Reads the global configuration on every access. The first row must carry a
            // DefaultSIPRealm, or SArgumentException is thrown.
            get
            {
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                DataSetGlobalConfig dsGlobalConfig = new DataSetGlobalConfig();

                dmGlobalConfig.fillDataSet(ref dsGlobalConfig);

                if (!dsGlobalConfig.GlobalConfig[0].IsDefaultSIPRealmNull())
                    return dsGlobalConfig.GlobalConfig[0].DefaultSIPRealm;
                else
                    throw new SArgumentException("No valid Default SIPRealm");
            }
        }

        /// <summary>
        /// Hands out the next value of the local counter. If Init failed before, it is tried once
        /// more, and a second failure throws. Each call queues a PersistMetaDataAction and then
        /// increments the counter. Example: a counter at 41 returns 42.
        /// </summary>
        private long _Timestamp
        {
            get
            {
                if (!m_bValid)
                    Init();

                if (!m_bValid)
                    throw new SSystemException("SyncManager is not yet initialized");

                lock (m_sTimeStampMutex)
                {
                    AddAction(new PersistMetaDataAction());

                    long lResult = ++m_VTimestamp;

                    return lResult;
                }
            }
        }

        /// <summary>
        /// Works like _Timestamp but first raises the counter to externValue when that is larger,
        /// so the result is greater than both. Example: counter 10 and externValue 25 returns 26;
        /// externValue 5 returns 11.
        /// </summary>
        private long _GetTimestamp(long externValue)
        {
            if (!m_bValid)
                Init();

            if (!m_bValid)
                throw new SSystemException("SyncManager is not yet initialized");

            lock (m_sTimeStampMutex)
            {
                if ((externValue > m_VTimestamp))
                {
                    m_VTimestamp = externValue;
                }

                AddAction(new PersistMetaDataAction());

                long lResult = ++m_VTimestamp;

                return lResult;
            }
        }

        public static long GetTimestamp()
        {
            InitStatic();
            // Creates the singleton if needed, then takes the next counter value.
            return m_sSingleton._Timestamp;
        }

        public static long GetTimestamp(long externTimestamp)
        {
            InitStatic();
            // Creates the singleton if needed, then takes a counter value above both the local
            // counter and externTimestamp.
            return m_sSingleton._GetTimestamp(externTimestamp);
        }

        static public Guid gSideID
        {
            get
            {
                // GUID of the local site as chosen by the last Init; Guid.Empty if Init found or
                // created none.
                InitStatic(); return m_sSingleton.m_gThisIpPbxSiteID;
            }
        }

        /// <summary>
        /// Returns the current site ID
        /// </summary>
        static public int iSideID
        {
            get
            {
                // Local integer ID of this site as chosen by the last Init; 0 if Init found or
                // created none.
                InitStatic(); return m_sSingleton.m_iThisIpPbxSiteID;
            }
        }

        #endregion

        #region Private Declarations

        /// <summary>
        /// Created lazily by InitStatic and used by the static methods.
        /// </summary>
        private static SyncManager m_sSingleton;
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CdsWebMgrModule, typeof(SyncManager));
        /// <summary>
        /// Guards singleton creation, ReInit, Init and the site dictionaries.
        /// </summary>
        private static object ms_oSyncMutex = new object();
        /// <summary>
        /// Guards the read and increment of m_VTimestamp in the two timestamp getters.
        /// </summary>
        private static object m_sTimeStampMutex = new object();

        /// <summary>
        /// Static serializer instances created once with the type and shared by all users.
        /// </summary>
        internal static XmlSerializer ms_MessageUpdatePayLoadXmlSerializer = new XmlSerializer(typeof(UpdateSyncMessagePayLoad));
        internal static XmlSerializer ms_MessageFullPayLoadXmlSerializer = new XmlSerializer(typeof(FullSyncMessagePayLoad));
        internal static XmlSerializer ms_MessageXmlSerializer = new XmlSerializer(typeof(SyncMessage));

        private object m_cUpdateMessageSync = new object();
        /// <summary>
        /// True from the start of a 30-second window until its timer fires.
        /// </summary>
        private bool m_bUpdateMessageEnqueued;
        private System.Timers.Timer m_cUpdateMessageTimer;
        /// <summary>
        /// Set to 30 seconds by the constructor.
        /// </summary>
        private static TimeSpan m_tsUpdateDelay;

        // Current site properties
        private Guid m_gThisIpPbxSiteID;
        private int m_iThisIpPbxSiteID;

        // List of C/S site GUID by IpPbxSiteID.
        // This list is used to generate new unqualified user IDs
        private Dictionary<int, Guid> m_dSiteGuidList;
        // List of C/S site IpPbxSiteID by GUID.
        // This list is used to check for existance of C/S sites
        private Dictionary<Guid, int> m_dSiteIntList;

        // List of C/S last used timestamps by GUID.
        private Dictionary<Guid, long> m_dSiteTimeStampList;

        // Persistent V timestamp, read from the global configuration at startup
        private long m_VTimestamp;

        // True if m_sSingleton is initialized
        private bool m_bValid;

        /// <summary>
        /// Written by Stop from another thread and read by the worker between actions.
        /// </summary>
        private bool m_Stop;
        /// <summary>
        /// Written by ReInit from another thread; while it is set, the worker does not take actions
        /// from the queue.
        /// </summary>
        private bool m_Pause;
        private System.Collections.Queue m_Queue;
        // Needed for reliable coordination with waiting timeout, 
        // please do not use other means of intersection to avoid blocked worker threads
        protected System.Threading.AutoResetEvent m_WaitEvent;
        /// <summary>
        /// Last worker thread created by _Start.
        /// </summary>
        private Thread m_WorkerThread;

        private string m_FQDN;

        private object m_RemovedRelationsLock = new object();
        private Dictionary<Guid, DateTime> m_RemovedRelations;
        #endregion
    }
}

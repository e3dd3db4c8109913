/*
 * Holds the queued units of work that the sync manager runs to forward presence data to remote
 * servers or to the CDS facade. Each action subclasses SyncMessageAction and does its work in
 * ProcessAction. ProcessAction receives a RetryQueue, so a failing action can re-enqueue itself
 * wrapped in a RetryAction; some actions only trace failures and drop the work. Remote broadcasts
 * try each address of a receiver in turn through SendMessageToFirstPossibleReceiver. Phonebook
 * status changes are gathered in static concurrent dictionaries and sent in batches by
 * NotifyPhonebookStateToCDSAction.
 */
using IpPbxPresMgr.PresentityManagement;
using IpPbxPresMgr.WCFPresenceSyncFacade;
using IpPbxCDSSharedServiceLib.CDS;
using System;
using Version = System.Version;
using System.Timers;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxPresMgr.WCFPresMgrFacade;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using wcfClient = IpPbxPresMgr.WCFPresenceSyncFacade.WCFPresenceSyncFacadeClient;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System.Net;
using System.ServiceModel;
using System.Linq;
using System.Collections.Concurrent;

namespace IpPbxPresMgr.SyncManagement
{
    #region SyncMessageAction abstract base class

    /// <summary>
    /// Base for every queued sync action: carries the message text and a per-instance failure
    /// counter that subclasses read to choose between an immediate retry and a delayed one.
    /// </summary>
    abstract class SyncMessageAction
    {
        /// <summary>
        /// Message payload given to the constructor; actions that only call the CDS facade pass an
        /// empty string.
        /// </summary>
        protected string m_sMessage;
        /// <summary>
        /// Counts failed attempts of this instance; starts at 0, only grows through
        /// IncreaseRetryCount and is never reset, so a re-enqueued action keeps its count.
        /// </summary>
        int m_iRetryCount;

        public SyncMessageAction(string sMessage)
        {
            m_sMessage = sMessage;
            m_iRetryCount = 0;
        }

        /// <summary>
        /// Subclasses that do not override this are identified in traces by their runtime type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }

        public void IncreaseRetryCount()
        {
            m_iRetryCount++;
        }

        public int RetryCount {get { return m_iRetryCount; }}
        
        /// <summary>
        /// Runs the action once; the queue is passed so a failed attempt can schedule this same
        /// instance again.
        /// </summary>
        public abstract void ProcessAction(RetryQueue queue);

        /// <summary>
        /// Asks the remote sync facade for its version; a remote that does not know the operation
        /// throws ActionNotSupportedException and is treated as an older peer.
        /// </summary>
        internal Version ReceivePortVersion(wcfClient remote)
        {
            Version result;
            try
            {
                remote.GetPresMgrVersion(out result);
            }
            catch (ActionNotSupportedException)
            {
                // Fixed fallback version returned in place of a reported one, with a warning
                // trace.
                result = new Version("7.0.0.537");
                SyncMessageManager.ClassTrace.TraceWarning(
                    "ReceivePortVersion", "Old PresenceMgr detected (< v8.0)");
            }

            SyncMessageManager.ClassTrace.TraceVerbose(
                "ReceivePortVersion", "Result: {0}", result.ToString());
            remote = null;
            return result;
        }

        /// <summary>
        /// Tries the receivers in list order and stops at the first one whose connection and send
        /// both succeed, returning true. Each failure is traced and kept in lastException, so on
        /// false it holds the error of the last address tried; on an empty list it returns false
        /// with lastException still null.
        /// </summary>
        protected bool SendMessageToFirstPossibleReceiver(
            List<MessageReceiver> receivers, 
            Action<WCFPresenceSyncFacadeClient, MessageReceiver> SendMessageToReceiver,
            out Exception lastException)
        {
            lastException = null;
            foreach (var receiver in receivers)
            {
                try
                {
                    // The facade client is disposed on every path out of this block, including the
                    // early return after a successful send.
                    using (var remote = ConnectionFactory.GetRemoteSyncFacade(receiver.Address))
                    {
                        SendMessageToReceiver(remote, receiver);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    SyncMessageManager.ClassTrace.TraceWarning(
                        "SyncMessage", "Remote server " + receiver.Address + " not reachable on " +
                            receiver.Type + " address: " + ex.GetType().Name + " : " + ex.Message);
                    // Overwritten for each failed receiver, so only the most recent error survives
                    // the loop.
                    lastException = ex;
                }
            }

            return false;
        }
    }
    #endregion
    #region BroadcastSyncMessageAction classes

    /// <summary>
    /// Sends one sync message to a remote server over the trunk named by the receiver's port ID,
    /// trying each of the receiver's addresses until one accepts it.
    /// </summary>
    class BroadcastSyncMessageActionWCF : SyncMessageAction
    {
        /// <summary>
        /// When set, ProcessAction drops the message without sending and only traces a warning.
        /// </summary>
        bool m_bCancelled;
        /// <summary>
        /// Target description; its port ID selects the trunk and its remote server name appears in
        /// the event log on failure.
        /// </summary>
        TSyncMessageReceiver m_cReceiver;
        
        public BroadcastSyncMessageActionWCF(TSyncMessageReceiver cReceiver, string sMessage)
            : base(sMessage)
        {
            m_cReceiver = cReceiver;
            m_bCancelled = false;
        }

        public override void ProcessAction(RetryQueue queue)
        {
            SyncMessageManager.ClassTrace.TraceVerbose("BroadcastSyncMessage", "ProcessAction");

            // A cancelled action ends here, before the trunk is looked up and before any
            // connection is opened.
            if (m_bCancelled)
            {
                SyncMessageManager.ClassTrace.TraceWarning("BroadcastSyncMessage", 
                    "Not delivered message has been replaced by new message with same peers.");
                return;
            }

            // The trunk name is sent with the message, so a port ID with no known trunk makes the
            // message undeliverable and it is skipped without retry.
            TPresenceConfiguration.TTrunk cItem = TrunkDeviceManager.GetTrunkByID(m_cReceiver.iPortID);
            if (cItem == null)
            {
                SyncMessageManager.ClassTrace.TraceWarning("BroadcastSyncMessage", 
                    "Unknown PortID message will be skipped!");
                return;
            }

            Exception lastException;
            // MessageReceiver.FromTReceiver expands the receiver into the list of addresses to
            // try; the lambda runs once per attempt with the open client.
            bool bSuccess = SendMessageToFirstPossibleReceiver(
                MessageReceiver.FromTReceiver(m_cReceiver),
                (remote, messageReceiver) =>
                {
                    remote.IntersiteSyncMessage(cItem.sName, m_sMessage);
                    SyncMessageManager.ClassTrace.Trace("BroadcastSyncMessage",
                        "SyncMessage has been sent to {0} 'using' trunk {1}", messageReceiver, cItem.sName);
                },
                out lastException);

            // Failure is reported to the event log only; this action is not put back on the retry
            // queue.
            if (!bSuccess)
                SEventLog.Log(SEventLog.IpPbxService.PresenceManager, EventLogEntryType.Warning,
                    EventCategoryConfigDataStore.MessageIDs.Presence_RemoteServerNotReachable,
                    m_cReceiver.sRemoteServer, lastException.Message);
        }

        public override string ToString()
        {
            return string.Format("BroadcastSyncMessageActionWCF to: {0}", m_cReceiver.sRemoteServer);
        }
    }
    #endregion
    #region ReceiveSyncMessageAction class

    /// <summary>
    /// Forwards a sync message received from a remote peer to the local CDS facade, together with
    /// the port it arrived on and the caller's callback address.
    /// </summary>
    class ReceiveSyncMessageAction : SyncMessageAction
    {
        readonly int m_iPortID;
        /// <summary>
        /// May be null; then null is passed on instead of an address string.
        /// </summary>
        private readonly IPAddress _callbackAddress;

        public ReceiveSyncMessageAction(int iPortID, string sMessage, IPAddress callbackAddress)
            : base(sMessage)
        {
            m_iPortID = iPortID;
            _callbackAddress = callbackAddress;
        }

        /// <summary>
        /// First failure retries at once by calling itself; from the second failure onward the
        /// action goes to the retry queue with a delay of 60. Example: connect fails, RetryCount
        /// becomes 1, immediate retry; it fails again, RetryCount becomes 2 and a RetryAction(this,
        /// 60) is enqueued; every later failure also takes the 60 path because the count stays
        /// above 1.
        /// </summary>
        public override void ProcessAction(RetryQueue retryQueue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("ReceiveSyncMessageAction", 
                    "(msglen={0})", m_sMessage.Length);
                // The using block disposes the facade client even when ReceiveSyncMessage throws.
                using (WCFPresenceManagerFacadeClient cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS())
                    cWCF.ReceiveSyncMessage(m_iPortID, m_sMessage, _callbackAddress?.ToString());
                SyncMessageManager.ClassTrace.TraceInfo("ReceiveSyncMessageAction", "() done");
            }
            catch (Exception ex)
            {
                IncreaseRetryCount();
                if (RetryCount > 1)
                {
                    SyncMessageManager.ClassTrace.TraceWarning("ReceiveSyncMessage",
                        "Cannot send message to CDS: {0} retry after 60 seconds", ex.Message);
                    if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                        SyncMessageManager.ClassTrace.TraceException(ex, true);

                    retryQueue.Enqueue(new RetryAction(this, 60));
                }
                else
                {
                    SyncMessageManager.ClassTrace.TraceInfo("ReceiveSyncMessage",
                        "Cannot send message to CDS: {0} imidiately retry.", ex.Message);
                    // Recursion depth is bounded to one level, because the nested call sees
                    // RetryCount 2 on its own failure and enqueues instead of recursing.
                    ProcessAction(retryQueue);
                }
            }
        }

        public override string ToString()
        {
            return string.Format("ReceiveSyncMessageAction: mesglen ={0}", m_sMessage.Length);
        }
    }
    #endregion
    #region NotifyPhonebookStateToCDSAction class

    /// <summary>
    /// Batches phonebook status changes for the CDS. Callers write the newest status per site and
    /// user into static dictionaries and schedule an action; whichever action runs first sends
    /// everything collected so far, and later ones find the lists empty.
    /// </summary>
    class NotifyPhonebookStateToCDSAction : SyncMessageAction
    {
        /// <summary>
        /// Pending plain statuses keyed by site and user; shared by all instances and written from
        /// any thread, hence the concurrent dictionary.
        /// </summary>
        static readonly ConcurrentDictionary<EntityID, PhonebookStatus> NewStatusList =
            new ConcurrentDictionary<EntityID, PhonebookStatus>();
        /// <summary>
        /// Pending rich statuses (away text and forwarding settings) under the same keys, filled
        /// only by the extended EnqueueUserStatus overload.
        /// </summary>
        static readonly ConcurrentDictionary<EntityID, UserPhonebookRichStatus> NewRichStatusList =
            new ConcurrentDictionary<EntityID, UserPhonebookRichStatus>();

        /// <summary>
        /// Writing by key means a second change for the same user before the next send replaces the
        /// first, so only the latest status is sent.
        /// </summary>
        public static void EnqueueUserStatus(
            int iSiteID, int iUserID,
            PhonebookStatus eOldPhonebookStatus, PhonebookStatus eNewPhonebookStatus)
        {
            EntityID key = new EntityID(iSiteID, iUserID);
            NewStatusList[key] = eNewPhonebookStatus;

            // Every call schedules a new action, even when the user was already pending; the
            // surplus actions return early on empty lists.
            SyncMessageManager.AddActionWithDelay(new NotifyPhonebookStateToCDSAction());
        }

        /// <summary>
        /// Stores both the plain and the rich status for the user under the same key, then
        /// schedules a send.
        /// </summary>
        public static void EnqueueUserStatus(
            int iSiteID, int iUserID,
            PhonebookStatus eOldPhonebookStatus, PhonebookStatus eNewPhonebookStatus,
            string sAwayText, bool bFwdToVoiceMail, bool bFwdToNumber, string sFwdNumber)
        {
            EntityID key = new EntityID(iSiteID, iUserID);
            NewStatusList[key] = eNewPhonebookStatus;
            NewRichStatusList[key] = new UserPhonebookRichStatus
            {
                iSiteID = iSiteID, iUserID = iUserID, sFwdNumber = sFwdNumber,
                bFwdToNumber = bFwdToNumber, bFwdToVoiceMail = bFwdToVoiceMail,
                sAwayText = sAwayText
            };

            SyncMessageManager.AddActionWithDelay(new NotifyPhonebookStateToCDSAction());
        }

        /// <summary>
        /// Puts a batch that failed to send back into the pending lists and schedules another send.
        /// </summary>
        static void EnqueueFailedList(
            IDictionary<EntityID,PhonebookStatus> dStatusList,
            IDictionary<EntityID,UserPhonebookRichStatus> dRichStatusList)
        {
            foreach (var keyValuePair in dStatusList)
            {
                // TryAdd leaves an entry alone if a newer status arrived during the failed send.
                // Example: user (1, 5) is taken out with status A, the send fails, meanwhile
                // status B is stored for (1, 5); TryAdd of A fails, so B is kept and A is
                // discarded.
                NewStatusList.TryAdd(keyValuePair.Key, keyValuePair.Value);
            }

            foreach (var keyValuePair in dRichStatusList)
            {
                NewRichStatusList.TryAdd(keyValuePair.Key, keyValuePair.Value);
            }

            SyncMessageManager.AddActionWithDelay(new NotifyPhonebookStateToCDSAction());
        }

        /// <summary>
        /// Private, so instances come only from the static enqueue methods; the payload is unused
        /// and set to empty.
        /// </summary>
        NotifyPhonebookStateToCDSAction() 
                : base(string.Empty)
        {}

        /// <summary>
        /// Moves all pending entries into local work lists, sends them in one
        /// SetMultiplePhonebookStatus call, and on any error hands the work lists to
        /// EnqueueFailedList so nothing taken out is lost.
        /// </summary>
        public override void ProcessAction(RetryQueue retryQueue)
        {
            Dictionary<EntityID, PhonebookStatus> statusWorkList =
                    new Dictionary<EntityID, PhonebookStatus>();

            Dictionary<EntityID, UserPhonebookRichStatus> richStatusWorkList =
                new Dictionary<EntityID, UserPhonebookRichStatus>();

            try
            {
                // Copy & remove the new States (note new entries may be added while sending this)

                NewStatusList.Keys.ToList().ForEach(x =>
                    {
                        PhonebookStatus value;
                        // TryRemove removes and returns in one step; an entry written for the same
                        // key after this point stays pending for the next action instead of being
                        // lost.
                        if (NewStatusList.TryRemove(x, out value))
                        {
                            statusWorkList[x] = value;
                        }
                    });

                // Rich statuses are drained separately, so the two work lists can hold different
                // keys.
                NewRichStatusList.Keys.ToList().ForEach(x =>
                {
                    UserPhonebookRichStatus value;
                    if (NewRichStatusList.TryRemove(x, out value))
                    {
                        richStatusWorkList[x] = value;
                    }
                });

                SyncMessageManager.ClassTrace.TraceInfo("NotifyPhonebookStateToCDSAction",
                    $"(Status Count: {statusWorkList.Count} Rich Status Count: {richStatusWorkList.Count})");

                // Reached when an earlier action already drained the lists; no connection is
                // opened.
                if (statusWorkList.Count == 0 && richStatusWorkList.Count == 0)
                    return; // nothing todo
                
                // Send the list to the CDS
                int iSendNowCount = statusWorkList.Count;
                using (WCFPresenceManagerFacadeClient cWCF = 
                       ConnectionFactory.GetPresencePresMgrFacadeFromCDS(true))
                {
                    List<UserPhonebookStatus> cPhonebookStatus = 
                        new List<UserPhonebookStatus>(iSendNowCount);

                    // Rebuilds each plain status as a UserPhonebookStatus, taking site and user
                    // IDs from the key.
                    foreach (var sKeyItem in statusWorkList.Keys)
                    {
                        UserPhonebookStatus cEntry = new UserPhonebookStatus();
                        cEntry.iSiteID = sKeyItem.iSiteID;
                        cEntry.iUserID = sKeyItem.iEntityID;
                        cEntry.eStatus = statusWorkList[sKeyItem];
                        cPhonebookStatus.Add(cEntry);
                    }

                    // Both lists go to the CDS in one call; rich statuses are sent as stored, with
                    // their IDs already inside.
                    cWCF.SetMultiplePhonebookStatus(
                        cPhonebookStatus.ToArray(), 
                        richStatusWorkList.Values.ToArray());

                    // The performance counter counts only plain status entries, not rich ones, and
                    // is skipped if it was not created.
                    if (PresenceManager.ms_NotifyPhonebookStatePerSecond != null)
                    {
                        PresenceManager.ms_NotifyPhonebookStatePerSecond.IncrementBy(iSendNowCount);
                    }
                }

                SyncMessageManager.ClassTrace.TraceInfo(
                    "NotifyPhonebookStateToCDSAction",
                    "() done {0} status entries sent",
                    iSendNowCount);
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("NotifyPhonebookStateToCDSAction",
                    "() failed with " + ex.GetType().Namespace + ": " + ex.Message +
                        ". State(s) will be queued again");
                // Any exception, whether from connecting or from the call, requeues the whole
                // batch; there is no retry limit, so entries stay pending until a send succeeds.
                EnqueueFailedList(statusWorkList, richStatusWorkList);
            }
        }
        
        public override string ToString()
        {
            return string.Format("NotifyPhonebookStateToCDSAction");
        }
    }
    #endregion
    #region SetIFBStateAction classes

    /// <summary>
    /// Tells the CDS facade to activate, with the master flag, or to deactivate, and retries on
    /// failure.
    /// </summary>
    class SetIFBStateAction : SyncMessageAction
    {
        bool m_bHasActiveState;
        bool m_bIsMaster;

        public SetIFBStateAction(bool bIsMaster, bool bHasActiveState)
            : base("")
        {
            m_bHasActiveState = bHasActiveState;
            m_bIsMaster = bIsMaster;
        }

        /// <summary>
        /// The first failure re-enqueues with a delay argument of 1; from the second failure on the
        /// delay argument is 60, with a warning and, at verbose level, the exception trace.
        /// </summary>
        public override void ProcessAction(RetryQueue retryQueue)
        {
            WCFPresenceManagerFacadeClient cWCF = null;
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("SetIFBStateAction",
                    "(m_bHasActiveState: {0}, m_bIsMaster: {1} )", m_bHasActiveState, m_bIsMaster);

                cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                
                // The master flag is passed only on activation; OnDeactivate takes no arguments.
                if (m_bHasActiveState)
                    cWCF.OnActivate(m_bIsMaster);
                else
                    cWCF.OnDeactivate();

                cWCF.Close();
                SyncMessageManager.ClassTrace.TraceInfo("SetIFBStateAction", "() done");
            }
            catch (Exception ex)
            {
                IncreaseRetryCount();
                // RetryCount is 1 after the first failure, so only the second and later failures
                // reach this branch.
                if (RetryCount > 1)
                {
                    SyncMessageManager.ClassTrace.TraceWarning("SetIFBStateAction",
                        "Cannot send message to CDS: {0}", ex.Message);
                    if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                        SyncMessageManager.ClassTrace.TraceException(ex, true);

                    retryQueue.Enqueue(new RetryAction(this, 60));
                }
                else
                    retryQueue.Enqueue(new RetryAction(this, 1));
            }
        }
    }
    #endregion
    #region AddUserDeviceToCDSAction class

    /// <summary>
    /// Registers a user device with the CDS facade once; a failure is traced and the action is not
    /// retried.
    /// </summary>
    class AddUserDeviceToCDSAction : SyncMessageAction
    {
        protected TUserDevice m_tUserDevice;
        protected string m_strDeviceString;

        public AddUserDeviceToCDSAction(string strDeviceString, TUserDevice tUserDevice)
            : base("")
        {
            m_tUserDevice = tUserDevice;
            m_strDeviceString = strDeviceString;
        }

        /// <summary>
        /// Close is called only after AddUserDevice returns.
        /// </summary>
        public override void ProcessAction(RetryQueue retryQueue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("AddUserDeviceToCDSAction", "()");
                WCFPresenceManagerFacadeClient cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                cWCF.AddUserDevice(m_strDeviceString, m_tUserDevice);
                SyncMessageManager.ClassTrace.TraceInfo("AddUserDevice", "() done");
                cWCF.Close();
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("AddUserDevice", "Cannot add UserDevice to CDS");
                if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                    SyncMessageManager.ClassTrace.TraceException(ex, true);
            }
        }
    }

    #endregion
    #region RemoveUserDeviceToFromCDSActions

    /// <summary>
    /// Removes a user device from the CDS facade by user ID, IP address and device string; a
    /// failure is traced and not retried.
    /// </summary>
    class RemoveUserDeviceToFromCDSAction : SyncMessageAction
    {
        protected string m_strDeviceString;
        protected int m_iUserID;
        protected string m_strIPAddress;

        /// <summary>
        /// The device session string is stored in m_strDeviceString and sent as the device
        /// argument.
        /// </summary>
        public RemoveUserDeviceToFromCDSAction(int iUserID, string strDeviceSession, string strIPAddress)
            : base("")
        {
            m_strDeviceString = strDeviceSession;
            m_iUserID = iUserID;
            m_strIPAddress = strIPAddress;
        }

        public override void ProcessAction(RetryQueue retryQueue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("RemoveUserDeviceToFromCDSAction", "()");
                WCFPresenceManagerFacadeClient cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                cWCF.RemoveUserDevice(m_iUserID, m_strIPAddress, m_strDeviceString);
                SyncMessageManager.ClassTrace.TraceInfo("RemoveUserDevice", "() done");
                cWCF.Close();
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("RemoveUserDevice", "Cannot remove UserDevice to CDS");
                if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                    SyncMessageManager.ClassTrace.TraceException(ex, true);
            }
        }
    }
    #endregion
    #region ResetDeviceListsInCDSAction class

    /// <summary>
    /// Asks the CDS facade to reset its device lists once; failures are only traced.
    /// </summary>
    class ResetDeviceListsInCDSAction : SyncMessageAction
    {
        public ResetDeviceListsInCDSAction()
            : base("")
        {
        }

        public override void ProcessAction(RetryQueue retryQueue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("ResetDeviceListsInCDSAction", "()");
                WCFPresenceManagerFacadeClient cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                cWCF.ResetDeviceLists();
                SyncMessageManager.ClassTrace.TraceInfo("ResetDeviceListsInCDSAction", "() done");
                cWCF.Close();
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("ResetDeviceListsInCDSAction", "Cannot add TrunkDevice to CDS");
                if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                    SyncMessageManager.ClassTrace.TraceException(ex, true);
            }
        }
    }
    #endregion
    #region UpdateCallbackAddressInCDSAction class
    /// <summary>
    /// Sends a port's callback address to the CDS facade once, without retry on failure.
    /// </summary>
    class UpdateCallbackAddressInInCDSAction : SyncMessageAction
    {
        private readonly int _portId;
        private readonly IPAddress _callbackAddress;

        public UpdateCallbackAddressInInCDSAction(int portId, IPAddress callbackAddress)
            : base("")
        {
            _portId = portId;
            _callbackAddress = callbackAddress;
        }

        public override void ProcessAction(RetryQueue queue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("UpdateCallbackAddressInInCDSAction", "()");
                var cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();

                // A null callback address is passed on as a null string.
                cWCF.UpdateCallbackAddress(_portId, _callbackAddress?.ToString());

                SyncMessageManager.ClassTrace.TraceInfo("UpdateCallbackAddressInInCDSAction", "() done");
                cWCF.Close();
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("UpdateCallbackAddressInInCDSAction",
                    "Cannot add TrunkDevice to CDS");
                if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                    SyncMessageManager.ClassTrace.TraceException(ex, true);
            }
        }
    }
    #endregion
    #region TrunkDeviceToCDSAction

    /// <summary>
    /// Registers a trunk device with the CDS facade once; a failure is traced and not retried.
    /// </summary>
    class AddTrunkDeviceToCDSAction : SyncMessageAction
    {
        protected TTrunkDevice m_tTrunkDevice;
        protected string m_strDeviceString;

        public AddTrunkDeviceToCDSAction(string strDeviceString, TTrunkDevice tTrunkDevice)
            : base("")
        {
            m_tTrunkDevice = tTrunkDevice;
            m_strDeviceString = strDeviceString;
        }

        public override void ProcessAction(RetryQueue retryQueue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("AddTrunkDeviceToCDSAction", "()");
                WCFPresenceManagerFacadeClient cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                cWCF.AddTrunkDevice(m_strDeviceString, m_tTrunkDevice);
                SyncMessageManager.ClassTrace.TraceInfo("AddUTrunkDevice", "() done");
                cWCF.Close();
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("AddUTrunkDevice", "Cannot add TrunkDevice to CDS");
                if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                    SyncMessageManager.ClassTrace.TraceException(ex, true);
            }
        }
    }

    #endregion
    #region RemoveTrunkDeviceToFromCDSActions

    /// <summary>
    /// Removes a trunk device from the CDS facade by trunk ID and device string; a failure is
    /// traced and not retried.
    /// </summary>
    class RemoveTrunkDeviceToFromCDSAction : SyncMessageAction
    {
        protected string m_strDeviceString;
        protected int m_iTrunkID;

        public RemoveTrunkDeviceToFromCDSAction(int iTrunkID, string strDeviceSession)
            : base("")
        {
            m_strDeviceString = strDeviceSession;
            m_iTrunkID = iTrunkID;
        }

        public override void ProcessAction(RetryQueue retryQueue)
        {
            try
            {
                SyncMessageManager.ClassTrace.TraceInfo("RemoveTrunkDeviceToFromCDSAction", "()");
                WCFPresenceManagerFacadeClient cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                // The middle argument is an empty string here, where the user-device removal
                // passes an IP address.
                cWCF.RemoveTrunkDevice(m_iTrunkID, string.Empty, m_strDeviceString);
                SyncMessageManager.ClassTrace.TraceInfo("RemoveTrunkDevice", "() done");
                cWCF.Close();
            }
            catch (Exception ex)
            {
                SyncMessageManager.ClassTrace.TraceWarning("RemoveTrunkDevice", "Cannot remove TrunkDevice to CDS");
                if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
                    SyncMessageManager.ClassTrace.TraceException(ex, true);
            }
        }
    }
    #endregion
}

/*
 * Sends configuration changes to subscribed callback clients through one background worker thread.
 * Subscriptions live in two static maps that hold the same Subscription objects, one indexed by
 * subscription type and one by subscriber ID; the add and remove methods change both under
 * ms_Lock. Each public Notify method builds an action object for the change and puts it on a
 * synchronized FIFO queue, then returns at once. The worker wakes on an event, takes actions off
 * the queue one at a time, and each action copies the subscriptions of its type, usually filters
 * them by entity ID, and calls the matching callback method, dropping any subscription whose
 * callback throws. Start must run before any subscription or Notify call, because it creates the
 * singleton and both maps, and Stop ends the worker once the queue is empty.
 */
using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.ChangeManagement.Detection.Partials;
using RenviLix.RestServices;
using RenviLix.Server;
using RenviLix.Server.LdapPhonebookSync;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Entities;
using ProvisioningEventType = IpPbx.DCF.Provisioning.Model.ProvisioningEventType;
using TPhoneUser = RenviLix.Transport.Users.TPhoneUser;
using TPhoneUserClient = RenviLix.Transport.PhoneClient.TPhoneUserClient;
using TGlobalFirmware = RenviLix.Transport.Firmware.TGlobalFirmware;
using TRecordingConfig = RenviLix.Transport.GlobalConfig.TRecordingConfig;
using TRemoteConnectorConfig = RenviLix.Transport.SystemSettings.RemoteConnectorConfig.TRemoteConnectorConfig;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// Static facade over a private singleton. Callers use only static members. The single instance
    /// owns the action queue, the worker thread, its wake-up event and the performance counters,
    /// and the subscription maps stay static beside it.
    /// </summary>
    public class ChangeManager
    {
        /// <summary>
        /// Subscriptions grouped by SubscriptionType, each inner map keyed by subscription ID.
        /// Actions never read it directly; they get a copy of one inner map from
        /// GetSubscriptionList. An inner map is created on the first subscription of its type and
        /// is afterwards only emptied, never removed, so a type once seen stays as a key.
        /// </summary>
        static Dictionary<SubscriptionType, Dictionary<Guid, Subscription>> ms_cSubscriptionMap;
        /// <summary>
        /// The same Subscription objects indexed by subscriber ID and then by subscription ID, so
        /// RemoveSubscription(Guid) can drop all of one client's subscriptions without scanning
        /// every type. Removing a single subscription by type and ID leaves the subscriber's entry
        /// in place, possibly empty; only RemoveSubscription(Guid) deletes the entry itself.
        /// </summary>
        static Dictionary<Guid, Dictionary<Guid, Subscription>> ms_cSubscriberMap;
        /// <summary>
        /// Two trace sources. ClassTrace writes under the Subscription module and is used for
        /// start, stop, subscription management and worker errors; ClassTraceNotify writes under
        /// the Notify module and is used for queued and delivered notifications. A few actions log
        /// exception detail through ClassTrace, so turning on only one module can hide some
        /// failures.
        /// </summary>
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.Subscription, typeof(ChangeManager));
        static STraceInfo ClassTraceNotify = new STraceInfo(TraceModules.Notify, typeof(ChangeManager));

        #region Private Singleton
        /// <summary>
        /// Guards both subscription maps. It is held only while a map is read or changed, never
        /// while a callback runs, because GetSubscriptionList hands out a copy taken under this
        /// lock.
        /// </summary>
        static object ms_Lock = new object();
        /// <summary>
        /// Stays null until Start runs. Every Notify method dereferences it without a check, so
        /// calling one before Start throws NullReferenceException on the caller's thread.
        /// </summary>
        static ChangeManager ms_Singleton = null;

        /// <summary>
        /// Metrics kept by the instance: subscriptionCount counts subscriptions of every type
        /// except PhoneBook, userSubscriptionCount counts PhoneBook ones, pendingNotifiesCount
        /// rises when an action is queued and falls when it is processed, and
        /// notifiesPerSecondCount is bumped once per processed action. Every use checks the counter
        /// for null, so a null counter only turns that metric off.
        /// </summary>
        PerformanceCounter subscriptionCount;
        PerformanceCounter userSubscriptionCount;
        PerformanceCounter pendingNotifiesCount;
        PerformanceCounter notifiesPerSecondCount;

        /// <summary>
        /// Wake-up signal for the worker. AddAction sets it after each enqueue and _Stop sets it so
        /// a sleeping worker notices the stop flag without waiting for the timeout.
        /// </summary>
        protected AutoResetEvent m_WaitEvent;
        Thread m_WorkerThread;
        /// <summary>
        /// Written by _Start and _Stop, read by the worker's loop condition. The worker only tests
        /// it after draining the queue, so setting it never abandons an action already queued at
        /// that moment.
        /// </summary>
        bool m_Stop;
        /// <summary>
        /// Holds SubsAction objects as plain objects. The synchronized wrapper lets AddAction run
        /// from any thread while the worker dequeues, without taking ms_Lock. Only the worker
        /// dequeues, so an item counted by Count is still there when Dequeue runs.
        /// </summary>
        Queue m_Queue;
        /// <summary>
        /// Private constructor; only Start creates the instance. It builds the queue, the event and
        /// the four counters but does not start a thread.
        /// </summary>
        ChangeManager()
        {
            // 500 is only the starting capacity; the queue grows beyond it, so enqueueing never
            // blocks or fails for lack of room.
            m_Queue = Queue.Synchronized(new Queue(500));
            m_Stop = false;
            // Created unsignalled so the worker sleeps until the first action arrives or the wait
            // times out.
            m_WaitEvent = new AutoResetEvent(false);
            m_WorkerThread = null;
            subscriptionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SubCount);
            pendingNotifiesCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SubPendingNotifies);
            notifiesPerSecondCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SubNotifiesPerSec);
            userSubscriptionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.UserSubCount);
        }

        /// <summary>
        /// Creates and starts the worker thread. m_Stop is cleared first so the loop does not exit
        /// at once; the thread runs worker until a stop is requested and the queue is empty.
        /// </summary>
        void _Start()
        {
            m_Stop = false;
            m_WorkerThread = new Thread(new ThreadStart(this.worker));
            m_WorkerThread.Name = "WCFSubsManager.Worker";
            m_WorkerThread.Start();
        }
        /// <summary>
        /// Brings the whole mechanism up. The order matters: the singleton must exist before the
        /// maps are used by actions, both maps must exist before the worker can run an action that
        /// reads them, and the profile-change handler is attached last so any notification it
        /// raises finds a running queue. Each call replaces the singleton and both maps with fresh
        /// empty ones.
        /// </summary>
        public static void Start()
        {
            ClassTrace.Trace("Start", "Starting...");
            ms_Singleton = new ChangeManager();
            // Maps are created here, after the singleton and before the worker thread starts,
            // because GetSubscriptionList and AddSubscription dereference them without a null
            // check.
            ms_cSubscriptionMap = new Dictionary<SubscriptionType, Dictionary<Guid, Subscription>>();
            ms_cSubscriberMap = new Dictionary<Guid, Dictionary<Guid, Subscription>>();
            ms_Singleton._Start();
            // Profile edits made elsewhere reach subscribers through this handler, which only
            // queues ChangedNotifyActions. The handler is added on each Start call.
            LanvaNex.Config.DBConfig.ProviderProfileManager.OnProfileChanged += new LanvaNex.File.OnProfileChanged(ProviderProfileManager_OnProfileChanged);

            // The separate user notification queue is started alongside this one and stopped again
            // in Stop.
            UserNotifyQueue.Start();
            ClassTrace.Trace("Start", "Started");
        }

        /// <summary>
        /// Turns profile change events into generic change notifications. A Provider profile change
        /// goes to ProviderProfiles subscribers and a Number profile change to NumberProfiles
        /// subscribers, both with entity -1. Because ChangedNotifyAction only calls subscriptions
        /// whose EntityID is 0 or equal to the event's entity, only subscriptions registered with
        /// entity 0 (or -1) receive these. Null args and any other profile type are ignored.
        /// </summary>
        private static void ProviderProfileManager_OnProfileChanged(LanvaNex.File.ProviderProfileManager sender, LanvaNex.File.ProfileChangedEventArgs args)
        {
            if (args != null)
            {
                switch (args.ChangedProfileType)
                {
                    case LanvaNex.File.ProfileChangedEventArgs.ProfileType.Provider:
                        ChangeManager.NotifyChanged(SubscriptionType.ProviderProfiles, -1, false, false);
                        break;
                    case LanvaNex.File.ProfileChangedEventArgs.ProfileType.Number:
                        ChangeManager.NotifyChanged(SubscriptionType.NumberProfiles, -1, false, false);
                        break;
                }
            }
        }
        /// <summary>
        /// Requests the worker to end. The flag is set before the event, so when the worker wakes
        /// it already sees the stop request; it still drains whatever is queued before leaving its
        /// loop.
        /// </summary>
        private void _Stop()
        {
            ChangeManager.ClassTrace.Trace("_Stop", "Stop");
            m_Stop = true;
            m_WaitEvent.Set();
        }
        /// <summary>
        /// Shuts the mechanism down. Every inner map of both dictionaries is emptied first, so
        /// actions still in the queue find no subscribers in GetSubscriptionList and finish without
        /// client callbacks, though LDAP and device steps in some actions still run. The outer maps
        /// keep their keys. UserNotifyQueue is stopped even when Start never ran.
        /// </summary>
        public static void Stop()
        {
            ClassTrace.Trace("Stop", "Stopping");
            if (ms_Singleton != null)
            {
                // Only inner dictionaries are cleared while the outer Keys are enumerated, so the
                // outer dictionary is not modified during the foreach and the enumeration stays
                // valid.
                foreach (SubscriptionType type in ms_cSubscriptionMap.Keys)
                {
                    ms_cSubscriptionMap[type].Clear();
                }
                foreach (Guid key in ms_cSubscriberMap.Keys)
                {
                    ms_cSubscriberMap[key].Clear();
                }
                // Signals the worker last, after the maps are empty, so the remaining drain does
                // no client delivery.
                ms_Singleton._Stop();
            }
            UserNotifyQueue.Stop();
            ClassTrace.Trace("Stop", "Stop");
        }
        #endregion

        /// <summary>
        /// Convenience overload for subscriptions not tied to a user; it passes user ID 0 through
        /// to the full overload.
        /// </summary>
        internal static Guid AddSubscription(Guid SubscriberID, SubscriptionType eType, ICDSFacadeCallback iCallback, int iEntityID)
        {
            return AddSubscription(0, SubscriberID, eType, iCallback, iEntityID);
        }

        /// <summary>
        /// Registers one callback for one subscription type and returns the new subscription's ID.
        /// Both map insertions happen inside ms_Lock, so other adds and removes never see the
        /// subscription in one map only. iEntityID narrows delivery: most actions call a
        /// subscription only when its EntityID is 0 or equals the changed entity, so 0 means every
        /// entity of that type. For example, subscriptions with entities 0, 5 and 7 on
        /// UserStaticConfig all exist; a change to user 5 reaches the first two only.
        /// </summary>
        internal static Guid AddSubscription(int userID, Guid SubscriberID, SubscriptionType eType, ICDSFacadeCallback iCallback, int iEntityID)
        {
            lock (ms_Lock)
            {
                // The Subscription holds the callback used later by every action, plus the type,
                // user, subscriber and entity values read during removal and filtering.
                Subscription s = new Subscription(eType, userID, SubscriberID, iCallback, iEntityID);
                if (!ms_cSubscriptionMap.ContainsKey(eType))
                {
                    // The size from GetInitialListSize is only the starting capacity; the inner
                    // map grows as needed.
                    ms_cSubscriptionMap[eType] = new Dictionary<Guid, Subscription>(GetInitialListSize(eType));
                }
                // Dictionary.Add throws ArgumentException on a duplicate key, so a repeated
                // subscription ID would fail here before touching the subscriber map.
                ms_cSubscriptionMap[eType].Add(s.ID, s);
                if (!ms_cSubscriberMap.ContainsKey(SubscriberID))
                {
                    ms_cSubscriberMap[SubscriberID] = new Dictionary<Guid, Subscription>();
                }
                // The same object goes into the subscriber index, so removal through either map
                // can find it and clean up the other.
                ms_cSubscriberMap[SubscriberID].Add(s.ID, s);
                ClassTrace.TraceVerbose("AddSubscription", "({0}, Subscriber: {2}, Subscription: {3}, Entity: {1})", eType.ToString(), iEntityID, SubscriberID, s.ID);
                // PhoneBook subscriptions are counted on the user subscription counter and every
                // other type on the general one; both removal methods use the same split so the
                // counters balance.
                if (eType == SubscriptionType.PhoneBook)
                {
                    if (ms_Singleton.userSubscriptionCount != null)
                        ms_Singleton.userSubscriptionCount.Increment();
                }
                else if (ms_Singleton.subscriptionCount != null)
                    ms_Singleton.subscriptionCount.Increment();
                // The returned ID is the key in both maps, the first value every action puts into
                // TChangeInfo for this subscriber, and the key later passed to RemoveSubscription.
                return s.ID;
            }
        }

        /// <summary>
        /// Remove subscription with given GUID from Subscription.
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="gSubscriptionID"></param>
        /// <returns>
        /// true if the subscription was removed.
        /// </returns>
        public static bool RemoveSubscription(SubscriptionType eType, Guid gSubscriptionID)
        {
            // Looks the subscription up through its type map, the only index keyed by type, and
            // reaches the subscriber entry through the stored SubscriberID. Besides client calls,
            // every action's catch block calls this on the worker thread after a failed callback.
            // An unknown type or ID returns false and leaves the counters alone, so calling it
            // twice for the same ID returns true once and then false.
            lock (ms_Lock)
            {
                bool bReturn = false;
                if (ms_cSubscriptionMap.ContainsKey(eType))
                {
                    if (ms_cSubscriptionMap[eType].ContainsKey(gSubscriptionID))
                    {
                        Subscription s = ms_cSubscriptionMap[eType][gSubscriptionID];
                        // A missing subscriber entry is tolerated here instead of throwing, so the
                        // removal from the type map below still happens.
                        if (ms_cSubscriberMap.ContainsKey(s.SubscriberID))
                        {
                            ms_cSubscriberMap[s.SubscriberID].Remove(gSubscriptionID);
                        }
                        ClassTrace.TraceVerbose("RemoveSubscription", "({0}, Subscriber: {2}, Subscription: {3}, Entity: {1})", eType.ToString(), s.EntityID, s.SubscriberID, s.ID);
                    }
                    // The result of this Remove decides both the return value and whether a
                    // counter is decremented, so one subscription lowers a counter at most once
                    // through this method.
                    bReturn = ms_cSubscriptionMap[eType].Remove(gSubscriptionID);
                    if (bReturn)
                    {
                        if (eType == SubscriptionType.PhoneBook)
                        {
                            if (ms_Singleton.userSubscriptionCount != null)
                                ms_Singleton.userSubscriptionCount.Decrement();
                        }
                        else if (ms_Singleton.subscriptionCount != null)
                            ms_Singleton.subscriptionCount.Decrement();
                    }
                }
                return bReturn;
            }
        }

        /// <summary>
        /// Remove all subscription with given SubscriberID
        /// </summary>
        /// <param name="SubscriberID">
        /// ID of the associated subscriber
        /// </param>
        /// <returns></returns>
        public static bool RemoveSubscription(Guid SubscriberID)
        {
            // Removes each subscription of this subscriber from its type's map and decrements the
            // counters once for it, then drops the subscriber's whole entry. Returns true whenever
            // the subscriber was known, even if it held zero subscriptions. Returns false for an
            // unknown subscriber.
            lock (ms_Lock)
            {
                // iNum only feeds the trace message; the return value does not depend on it.
                bool bReturn = false;
                int iNum = 0;
                if (ms_cSubscriberMap.ContainsKey(SubscriberID))
                {
                    // The loop enumerates the subscriber's own map while removing from the type
                    // maps, so the collection being enumerated is not modified during the foreach.
                    foreach (Subscription s in ms_cSubscriberMap[SubscriberID].Values)
                    {
                        // A type map that is absent is skipped rather than looked up, which would
                        // throw KeyNotFoundException.
                        if (ms_cSubscriptionMap.ContainsKey(s.SubsType))
                            ms_cSubscriptionMap[s.SubsType].Remove(s.ID);
                        // The counter choice mirrors AddSubscription: PhoneBook on the user
                        // counter, every other type on the general one.
                        if (s.SubsType == SubscriptionType.PhoneBook)
                        {
                            if (ms_Singleton.userSubscriptionCount != null)
                                ms_Singleton.userSubscriptionCount.Decrement();
                        }
                        else if (ms_Singleton.subscriptionCount != null)
                            ms_Singleton.subscriptionCount.Decrement();
                    }
                    // The count is taken before Clear so the trace can report how many
                    // subscriptions this subscriber held.
                    iNum = ms_cSubscriberMap[SubscriberID].Count;
                    ms_cSubscriberMap[SubscriberID].Clear();
                    // Unlike removal by type and ID, the subscriber's whole entry is dropped here.
                    ms_cSubscriberMap.Remove(SubscriberID);
                    ClassTraceNotify.TraceInfo("RemoveSubscription", "(SubscriberID: {0}) {1} subscriptions removed", SubscriberID, iNum);
                    bReturn = true;
                }
                return bReturn;
            }
        }

        /// <summary>
        /// Queues a change that carries only IDs, no configuration data, and returns at once;
        /// subscribers receive it later on the worker thread. With the default EntityID 0, only
        /// subscriptions registered with entity 0 match, because a subscription must have EntityID
        /// 0 or the same ID as the change. Example: NotifyChanged(X, 42) reaches X subscriptions
        /// with entity 0 or 42, while NotifyChanged(X) reaches only those with entity 0.
        /// </summary>
        public static void NotifyChanged(SubscriptionType Type, int EntityID = 0, bool Deleted = false, bool Created = false)
        {
            ClassTraceNotify.TraceInfo("NotifyChanged", "({0},{1})", Type, EntityID);
            ms_Singleton.AddAction(new ChangedNotifyAction(Type, EntityID, Deleted, Created));
        }

        /// <summary>
        /// Queues a global configuration change carrying the whole config and the names of changed
        /// properties. The Count in the trace runs on the caller's thread, so a null list throws
        /// here and nothing is queued. The entity used for filtering is the config's EntryID, read
        /// in the action's constructor.
        /// </summary>
        public static void NotifyGlobalConfigChanged(TGlobalConfig config, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyGlobalConfigChanged", "({0} Properties changed)", modifiedProperties.Count);
            ms_Singleton.AddAction(new GlobalChangedNotifyAction(config, modifiedProperties));
        }

        /// <summary>
        /// Notification of new default location.
        /// </summary>
        /// <param name="locationID"></param>
        public static void NotifyNewDefaultLocation(int locationID)
        {
            // Reuses ChangedNotifyAction with DefaultLocation as the type and the location ID as
            // the entity, so subscribers get only the new ID, and only those registered with
            // entity 0 or that location ID.
            ClassTraceNotify.TraceInfo("NotifyNewDefaultLocation", "(locationID: {0} )", locationID);
            ms_Singleton.AddAction(new ChangedNotifyAction(SubscriptionType.DefaultLocation, locationID, false, false));

        }

        /// <summary>
        /// Same pattern as the global config notification, for media settings; the entity is the
        /// config's EntryID and a null property list throws before anything is queued.
        /// </summary>
        public static void NotifyGlobalMediaConfigChanged(TGlobalMediaConfig config, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyGlobalMediaConfigChanged", "({0} Properties changed)", modifiedProperties.Count);
            ms_Singleton.AddAction(new GlobalMediaChangedNotifyAction(config, modifiedProperties));
        }

        /// <summary>
        /// Same pattern for recording settings; the entity is the config's EntryID.
        /// </summary>
        public static void NotifyGlobalRecordingConfigChanged(TRecordingConfig config, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyGlobalRecordingConfigChanged", "({0} Properties changed)", modifiedProperties.Count);
            ms_Singleton.AddAction(new GlobalRecordingChangedNotifyAction(config, modifiedProperties));
        }

        /// <summary>
        /// Same pattern for global user settings; the entity is the config's EntryID.
        /// </summary>
        public static void NotifyGlobalUserConfigChanged(TGlobalUserConfig config, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyGlobalUserConfigChanged", "({0} Properties changed)", modifiedProperties.Count);
            ms_Singleton.AddAction(new GlobalUserConfigChangedNotifyAction(config, modifiedProperties));
        }

        /// <summary>
        /// Same pattern for firmware server settings, delivered through
        /// GlobalFrimwareChangedNotifyAction to GlobalFirmwareFTP subscribers.
        /// </summary>
        public static void NotifyGlobalFirmwareFTPConfigChanged(TGlobalFirmware config, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyGlobalFirmwareFTPConfigChanged", "({0} Properties changed)", modifiedProperties.Count);
            ms_Singleton.AddAction(new GlobalFrimwareChangedNotifyAction(config, modifiedProperties));
        }

        /// <summary>
        /// Queues a forwarding change for one user. The user ID is the entity, so per-user
        /// subscriptions for other users are skipped. Created defaults to false, so callers
        /// reporting a new forwarding entry must pass it.
        /// </summary>
        public static void NotifyForwardingChanged(int iUserID, TForwardingConfig Config, bool Deleted, bool Created = false)
        {
            ClassTraceNotify.TraceInfo("NotifyForwardingChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new ForwardingNotifyAction(iUserID, Config, Deleted, Created));
        }

        /// <summary>
        /// Queues a user media configuration change; the user ID is both the filter entity and the
        /// ID in TChangeInfo.
        /// </summary>
        public static void NotifyUserMediaChanged(int iUserID, TUserMediaConfig Config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserMediaChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new UserMediaNotifyAction(iUserID, Config, Deleted, Created));
        }

        /// <summary>
        /// Generate and queue an action to notify CDS clients of a DCF provisioning change.
        /// </summary>
        /// <param name="userId">User for which the notification applies.</param>
        /// <param name="info">DCF provisioning info.</param>
        public static void NotifyUserSystemPhoneChanged(int userId, DcfProvisioningNotifyInfo info)
        {
            // A null info is logged as an error and the call returns without queuing anything.
            if (info == null)
            {
                ClassTrace.TraceError("NotifyUserSystemPhoneChanged", "DcfProvisioningNotifyInfo is null!");
                return;
            }
            // EventType.Value is read below, and reading Value on an empty nullable throws
            // InvalidOperationException, so a missing event type is replaced with None first.
            // These defaults are written into the caller's info object, not a copy.
            if (!info.EventType.HasValue)
                info.EventType = ProvisioningEventType.None;
            // A null call ID becomes an empty string so the SipSessionId sent to subscribers is
            // never null.
            if (info.SipRegisterCallId == null)
                info.SipRegisterCallId = string.Empty;
            ClassTraceNotify.TraceInfo("NotifyUserSystemPhoneNotifyAction", "(userId: {0}, SipRegisterCallId: {1}, sipUserId: {2})", userId, info.SipRegisterCallId, info.SipUserId);
            // Maps the provisioning info onto TUserSystemPhone: SipRegisterCallId becomes
            // SipSessionId and Uri becomes ProvUrl. The modification kind is always Modified,
            // whatever the event type.
            ms_Singleton.AddAction(new UserSystemPhoneNotifyAction(userId, new TUserSystemPhone() { SipSessionId = info.SipRegisterCallId, EventType = info.EventType.Value, ProvUrl = info.Uri, UserID = userId, SipUserId = info.SipUserId }, DataModification.Modified));
        }

        /// <summary>
        /// Queues a mobile identification number change to MIN subscribers; entryID is used as the
        /// filter entity even though the action stores it in a field named m_iUserID.
        /// </summary>
        public static void NotifyMobileIdentificationNumberChanged(int entryID, TMobileIdentificationNumber Config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyMobileIdentificationNumberChanged", "({0},{1},{2})", entryID, Deleted, Created);
            ms_Singleton.AddAction(new MobileIdentificationNumberNotifyAction(entryID, Config, Deleted, Created));
        }

        /// <summary>
        /// Queues a voicemail counter change; the user ID is the filter entity.
        /// </summary>
        public static void NotifyVoiceMailCounterChanged(int iUserID, TVoicemailCounter Config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyVoiceMailCounterChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new VoicemailCounterNotifyAction(iUserID, Config, Deleted, Created));
        }

        /// <summary>
        /// Overload for DCF firmware records. The action constructor maps the record onto the
        /// Firmware shape, and delivery goes to every DcfFirmware subscriber regardless of entity.
        /// The trace reads DeviceTypeId, so a null config throws here on the caller's thread.
        /// </summary>
        public static void NotifyDcfFirmwareChanged(IpPbx.Configuration.Controller.Model.FirmwareDcf config, bool deleted, bool created)
        {
            ClassTraceNotify.TraceInfo("NotifyDcfFirmwareChanged", "({0},{1},{2})", config.DeviceTypeId, deleted, created);
            ms_Singleton.AddAction(new DcfFirmwareNotifyAction(config, deleted, created));
        }
        /// <summary>
        /// Overload for an already-built Firmware record, passed to subscribers unchanged; it
        /// reaches the same subscribers as the FirmwareDcf overload.
        /// </summary>
        public static void NotifyDcfFirmwareChanged(IpPbx.Configuration.Controller.Model.Firmware config, bool deleted, bool created)
        {
            ClassTraceNotify.TraceInfo("NotifyDcfFirmwareChanged", "({0},{1},{2})", config.PhoneID, deleted, created);
            ms_Singleton.AddAction(new DcfFirmwareNotifyAction(config, deleted, created));
        }

        /// <summary>
        /// Queues a remote inquiry change for one user; Deleted and Created default to false.
        /// </summary>
        public static void NotifyUserRemoteInquiryChanged(int iUserID, TRemoteInquiry Config, bool Deleted = false, bool Created = false)
        {
            ClassTraceNotify.TraceInfo("NotifyUserRemoteInquiryChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new RemoteInquiryNotifyAction(iUserID, Config, Deleted, Created));
        }

        /// <summary>
        /// Queues a static user data change. With NotifyPhone true the action, after calling
        /// subscribers, also re-notifies each of the user's DCF devices and evicts their cached SIP
        /// configuration, all on the worker thread.
        /// </summary>
        public static void NotifyUserStaticChanged(int iUserID, TUserStatic config, bool Deleted, bool Created, bool NotifyPhone)
        {
            ClassTraceNotify.TraceInfo("NotifyUserStaticChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new UserStaticNotifyAction(iUserID, config, Deleted, Created, NotifyPhone));
        }

        /// <summary>
        /// Queues a user MEU configuration change filtered by user ID.
        /// </summary>
        public static void NotifyUserMeuChanged(int iUserID, TUserMeuConfig config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserMeuChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new UserMeuNotifyAction(iUserID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a user MEU client configuration change filtered by user ID.
        /// </summary>
        public static void NotifyUserMeuClientChanged(int iUserID, TUserMeuClientConfig config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserMeuClientChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new UserMeuClientNotifyAction(iUserID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a user phone change filtered by user ID.
        /// </summary>
        public static void NotifyUserPhoneChanged(int iUserID, TPhoneUser config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserPhoneChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new UserPhoneNotifyAction(iUserID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a user phone client change filtered by user ID.
        /// </summary>
        public static void NotifyUserPhoneClientChanged(int iUserID, TPhoneUserClient config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserPhoneClientChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new UserPhoneClientNotifyAction(iUserID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a certificate change carrying only the thumbprint string; the trace records only
        /// the user ID.
        /// </summary>
        public static void NotifyUserCertificateChanged(int iUserID, string Thumbprint, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserCertificateChanged", "(UserID:{0})", iUserID);
            ms_Singleton.AddAction(new UserCertificateNotifyAction(iUserID, Thumbprint, Deleted, Created));
        }

        /// <summary>
        /// Queues a group change. The ID passed here is stored as the group ID in GroupNotifyAction
        /// and matched against subscription entities as such; the action also updates the LDAP
        /// phonebook cache after delivery.
        /// </summary>
        public static void NotifyGroupChanged(int iUserID, TGroup config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyGroupChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new GroupNotifyAction(iUserID, config, Deleted, Created));
        }

        /// <summary>
        /// Overload that sends the port's host-enabled state to PortHostEnabled subscribers, which
        /// are a different subscription type from the property-list overloads below.
        /// </summary>
        public static void NotifyPortChanged(int iPortID, TPortHostEnabled Config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyPortChanged", "({0},{1},{2})", iPortID, Deleted, Created);
            ms_Singleton.AddAction(new PortHostEnabledNotifyAction(iPortID, Config, Deleted, Created));
        }

        /// <summary>
        /// Overload that sends only the names of changed port properties to Port subscribers,
        /// without Deleted or Created flags.
        /// </summary>
        public static void NotifyPortChanged(int iPortID, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyPortChanged", "({0}, ({1} properties changed)", iPortID, modifiedProperties.Count);
            ms_Singleton.AddAction(new PortNotifyAction(iPortID, modifiedProperties));
        }

        /// <summary>
        /// Queues the internal number change first, then, when the number belongs to a user (UserID
        /// above 0), a ForwardingFacade change for that user. Both go through the same FIFO queue,
        /// so subscribers get the number change before the forwarding one. config must not be null,
        /// since its UserID is read after the first action is queued.
        /// </summary>
        public static void NotifyInternalNumberChanged(int iNumberID, TInternalNumber config, bool Deleted = false, bool Created = false)
        {
            ClassTraceNotify.TraceInfo("NotifyInternalNumberChanged", "({0},{1},{2})", iNumberID, Deleted, Created);
            ms_Singleton.AddAction(new InternalNumberNotifyAction(iNumberID, config, Deleted, Created));
            if (config.UserID != null && config.UserID > 0)
                NotifyChanged(SubscriptionType.ForwardingFacade, (int)config.UserID, false, false);
        }

        /// <summary>
        /// Queues a public number change; the action also updates the LDAP phonebook cache when the
        /// number is linked to an internal number.
        /// </summary>
        public static void NotifyPublicNumberChanged(int iNumberID, TPublicNumber config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyPublicNumberChanged", "({0},{1},{2})", iNumberID, Deleted, Created);
            ms_Singleton.AddAction(new PublicNumberNotifyAction(iNumberID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a parallel call entry change filtered by entry ID.
        /// </summary>
        public static void NotifyParallelCallChanged(int iEntryID, TParallelCall config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyParallelCallChanged", "({0},{1},{2})", iEntryID, Deleted, Created);
            ms_Singleton.AddAction(new ParallelCallNotifyAction(iEntryID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a user NT account change filtered by entry ID.
        /// </summary>
        public static void NotifyUserNTAccountChanged(int iEntryID, TUserNTAccount config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyUserNTAccountChanged", "({0},{1},{2})", iEntryID, Deleted, Created);
            ms_Singleton.AddAction(new UserNTAccountNotifyAction(iEntryID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a substitute number change filtered by number ID.
        /// </summary>
        public static void NotifySubstituteNumberChanged(int iNumberID, TSubstitutedNumber config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifySubstituteNumberChanged", "({0},{1},{2})", iNumberID, Deleted, Created);
            ms_Singleton.AddAction(new SubstituteNumberNotifyAction(iNumberID, config, Deleted, Created));
        }

        /// <summary>
        /// Single-property overload of the Port notification. The property is wrapped in a
        /// one-element list, so subscribers see the same shape as the list overload; the trace
        /// prints the property name where the other overload prints a count.
        /// </summary>
        public static void NotifyPortChanged(int iPortID, string modifiedProperty)
        {
            ClassTraceNotify.TraceInfo("NotifyPortChanged", "({0}, ({1} properties changed)", iPortID, modifiedProperty);
            List<string> props = new List<string>(1) { modifiedProperty };
            ms_Singleton.AddAction(new PortNotifyAction(iPortID, props));
        }

        /// <summary>
        /// Queues a location change as property names plus Deleted and Created flags to Location
        /// subscribers. LocationEntry subscribers are a separate type and are reached only through
        /// NotifyLocationEntryChanged.
        /// </summary>
        public static void NotifyLocationChanged(int iLocationID, bool deleted, bool created, List<string> modifiedProperties)
        {
            ClassTraceNotify.TraceInfo("NotifyLocationChanged", "({0}, ({1} properties changed)", iLocationID, modifiedProperties.Count);
            ms_Singleton.AddAction(new LocationNotifyAction(iLocationID, deleted, created, modifiedProperties));
        }

        /// <summary>
        /// Queues the full location record to LocationEntry subscribers, filtered by location ID.
        /// </summary>
        public static void NotifyLocationEntryChanged(int iLocationID, TLocation config, bool deleted, bool created)
        {
            ClassTraceNotify.TraceInfo("NotifyLocationEntryChanged", "({0})", iLocationID);
            ms_Singleton.AddAction(new LocationEntryNotifyAction(iLocationID, config, deleted, created));
        }

        /// <summary>
        /// Queues a public access prefix change to subscribers of the PublicAcccessPrefix type,
        /// filtered by entry ID.
        /// </summary>
        public static void NotifyPublicAccessPrefixChanged(int iEntryID, TPublicAccessPrefix config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyPublicAccessPrefixChanged", "({0},{1},{2})", iEntryID, Deleted, Created);
            ms_Singleton.AddAction(new PublicAccessPrefixNotifyAction(iEntryID, config, Deleted, Created));
        }


        /// <summary>
        /// Membership change seen from the user side: the action gets groupOwner false and
        /// userOwner true, and UserDeleted is passed as ownerDeleted. The user ID is the filter
        /// entity.
        /// </summary>
        public static void NotifyUserMembershipChanged(int iUserID, TMembership config, bool Deleted, bool Created, bool UserDeleted = false)
        {
            ClassTraceNotify.TraceInfo("NotifyUserMembershipChanged", "({0},{1},{2})", iUserID, Deleted, Created);
            ms_Singleton.AddAction(new MembershipNotifyAction(iUserID, config, Deleted, Created, false, true, UserDeleted));
        }

        /// <summary>
        /// Membership change seen from the group side: groupOwner true and userOwner false, with
        /// GroupDeleted as ownerDeleted. The group ID is the filter entity, so user-side and
        /// group-side subscriptions with specific entities see different events.
        /// </summary>
        public static void NotifyGroupMembershipChanged(int iGroupID, TMembership config, bool Deleted, bool Created, bool GroupDeleted = false)
        {
            ClassTraceNotify.TraceInfo("NotifyGroupMembershipChanged", "({0},{1},{2})", iGroupID, Deleted, Created);
            ms_Singleton.AddAction(new MembershipNotifyAction(iGroupID, config, Deleted, Created, true, false, GroupDeleted));
        }

        /// <summary>
        /// Queues a signal relation change. The trace goes to the Subscription module here, and
        /// delivery reaches every SignalRelation subscriber regardless of entity.
        /// </summary>
        public static void NotifySignalRelationChanged(int SigRelID, TSignalRelation config, bool Deleted, bool Created)
        {
            ClassTrace.TraceInfo("NotifySignalRelationChanged", "({0},{1},{2})", SigRelID, Deleted, Created);
            ms_Singleton.AddAction(new SignalRelationNotifyAction(SigRelID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a user PSK change. Only the user ID is traced; the byte array reference is held
        /// by the action until delivery, so changes the caller makes to the array before then are
        /// what subscribers see.
        /// </summary>
        public static void NotifyUserStaticPSK(int iUserID, byte[] key)
        {
            ClassTraceNotify.TraceInfo("NotifyUserStaticPSK", "({0})", iUserID);
            ms_Singleton.AddAction(new UserStaticPSKNotifyAction(iUserID, key));
        }

        /// <summary>
        /// Queues a CTI setting change. With notifyPhone true the action afterwards re-notifies the
        /// DCF devices of config.UserID, without evicting cached SIP configuration.
        /// </summary>
        public static void NotifyCti(int userID, TCtiSetting config, bool deleted, bool created, bool notifyPhone)
        {
            ClassTraceNotify.TraceInfo("NotifyCti", "({0})", userID);
            ms_Singleton.AddAction(new CtiNotifyAction(userID, config, deleted, created, notifyPhone));
        }


        /// <summary>
        /// Queues an LED activation for one card port on a host. Nothing is traced here, and
        /// delivery reaches every LED subscriber, with no entity filter.
        /// </summary>
        public static void NotifyActivatePortLed(string strHostname, int iCardID, int iCardPortID)
        {
            ms_Singleton.AddAction(new ActivatePortLedNotifyAction(strHostname, iCardID, iCardPortID));
        }

        /// <summary>
        /// Queues a firmware entry change filtered by entry ID.
        /// </summary>
        public static void NotifyFirmwareChanged(int entryID, TFirmware config, bool Deleted, bool Created)
        {
            ClassTraceNotify.TraceInfo("NotifyFirmwareChanged", "({0},{1},{2})", entryID, Deleted, Created);
            ms_Singleton.AddAction(new FirmwareNotifyAction(entryID, config, Deleted, Created));
        }

        /// <summary>
        /// Queues a SIP credentials change described by a DataModification value instead of Deleted
        /// and Created flags; every UserSipCredentials subscriber receives it regardless of entity.
        /// </summary>
        public static void NotifyUserSipCredentialsChanged(int entryID, IpPbx.Configuration.Model.SipCredentials config, DataModification dataModification)
        {
            ClassTraceNotify.TraceInfo("NotifyUserCredentialsChanged", "({0})", entryID);
            ms_Singleton.AddAction(new UserSipCredentialsNotifyAction(entryID, config, dataModification));
        }


        /// <summary>
        /// Queues a DCF device configuration change for one user; every DcfDeviceConfiguration
        /// subscriber receives it, and a null config means nobody is called.
        /// </summary>
        public static void NotifyDcfDeviceConfigurationChanged(int userId, DcfDeviceInfo config, DataModification dataModification)
        {
            ClassTraceNotify.TraceInfo("NotifyDcfDeviceConfigurationChanged", "({0})", userId);
            ms_Singleton.AddAction(new DcfDeviceConfigurationNotifyAction(userId, config, dataModification));
        }


        /// <summary>
        /// Queues a provisioning settings change; subscribers get entity 0 in TChangeInfo, and a
        /// null settings object means nobody is called.
        /// </summary>
        public static void NotifyProvisioningSettingsChanged(ProvisioningSettings provisioningSettings, DataModification dataModification)
        {
            ClassTraceNotify.TraceInfo("NotifyProvisioningSettingsChanged", "()");
            ms_Singleton.AddAction(new ProvisioningSettingsNotifyAction(provisioningSettings, dataModification));
        }

        /// <summary>
        /// Queues an editable phonebook entry change. The action calls no client; it only forwards
        /// the change to the LDAP phonebook cache when the synchronizer is initialized.
        /// </summary>
        public static void NotifyEditablePhonebookEntryChanged(int entryId, DataModification dataModification)
        {
            ClassTraceNotify.TraceInfo("NotifyEditablePhonebookEntryChanged", "()", string.Empty);
            ms_Singleton.AddAction(new EditablePhonebookNotifyAction(entryId, dataModification));
        }


        /// <summary>
        /// Queues a remote connector change keyed by config.Id, so a null config throws here before
        /// anything is queued.
        /// </summary>
        public static void NotifyRemoteConnectorConfigChanged(int entryId, TRemoteConnectorConfig config)
        {
            ClassTraceNotify.TraceInfo("NotifyRemoteConnectorConfigChanged", "()", string.Empty);
            ms_Singleton.AddAction(new RemoteConnectorNotifyAction(config.Id, config));
        }


        /// <summary>
        /// Queues a message count change keyed by the user ID inside config.NumMessages, so a null
        /// config or NumMessages throws here on the caller's thread.
        /// </summary>
        public static void NotifyMessageCountChanged(int entryId, RenviLix.ChangeManagement.Detection.Partials.TMessageCount config)
        {
            ClassTraceNotify.TraceInfo("NotifyMessageCountChanged", "()", string.Empty);
            ms_Singleton.AddAction(new MessageCountNotifyAction(config.NumMessages.UserId, config));
        }
        /// <summary>
        /// Re-announces every DCF device of a user. The device lookup and provisioning info lookups
        /// run synchronously on the calling thread, then one UserSystemPhone action per device is
        /// queued. When called from an action on the worker thread, those new actions sit behind it
        /// in the queue and are processed in the same drain. A user without devices produces no
        /// notification.
        /// </summary>
        public static void NotifyUserDcfDevices(int userId, bool clearCache = false)
        {
            ClassTraceNotify.TraceInfo("NotifyUserDevices", "({0})", userId);

            var deviceAdapter = new DcfDataAdapter();
            // The first argument is passed as 0 and the user ID selects the devices; each device's
            // MAC address drives both lookups below.
            var devices = deviceAdapter.GetUserPhoneDevices(0, userId);
            foreach (var device in devices)
            {
                // The provisioning info can be null; NotifyUserSystemPhoneChanged then logs an
                // error and skips that device, while the cache eviction below still runs for it.
                var info = RenviLix.Server.SystemPhones.Provisioning.GetDcfProvisioningNotifyInfo(userId, device.MacAddress);
                NotifyUserSystemPhoneChanged(userId, info);

                if (clearCache)
                {
                    // With clearCache, the cached SIP configurations of each device are removed by
                    // MAC address, one device at a time inside the loop.
                    SipConfigurationCache.Instance.RemoveSipConfigurations(device.MacAddress);
                }
            }
        }


        /// <summary>
        /// Queues a feature profile change for many users at once. ToArray copies the collection at
        /// call time, so later changes to it are not seen, and a null collection throws
        /// ArgumentNullException here. Entity -1 means only subscriptions registered with entity 0
        /// or -1 receive it.
        /// </summary>
        public static void NotifyUserFeatureProfileIds(ICollection<Tuple<int, int>> userFeatureProfileIds, bool reloadProfiles)
        {
            var change = new FeatureChanges()
            {
                ReloadFeatureProfiles = reloadProfiles,
                UserFeatureProfileIds = userFeatureProfileIds.ToArray()
            };
            ClassTraceNotify.TraceInfo("NotifyUserFeatureProfileIds", "(...)");
            ms_Singleton.AddAction(new FeatureNotifyAction(-1, change, false, false));
        }


        /// <summary>
        /// Queues add-on feature assignments and removals as two arrays copied at call time.
        /// ReloadFeatureProfiles is sent as false on this path. Either collection being null throws
        /// ArgumentNullException before anything is queued.
        /// </summary>
        public static void NotifyUserAddOnFeatureIds(ICollection<Tuple<int, Guid>> userAddOnFeatureIdsAdded, ICollection<Tuple<int, Guid>> userAddOnFeatureIdsRemoved, bool reloadProfiles)
        {
            var change = new FeatureChanges()
            {
                ReloadFeatureProfiles = false,
                UserAddOnFeatureIdsAdded = userAddOnFeatureIdsAdded.ToArray(),
                UserAddOnFeatureIdsRemoved = userAddOnFeatureIdsRemoved.ToArray()
            };
            ClassTraceNotify.TraceInfo("NotifyUserAddOnFeatureIds", "(...)");
            ms_Singleton.AddAction(new FeatureNotifyAction(-1, change, false, false));
        }


        /// <summary>
        /// Single-pair form of the add-on notification: one (user, feature) tuple in the added
        /// array and nothing in the removed one, with entity -1 as in the bulk form.
        /// </summary>
        public static void NotifyUserNewAddOnFeatureId(int userId, Guid featureId)
        {
            var change = new FeatureChanges()
            {
                ReloadFeatureProfiles = false,
                UserAddOnFeatureIdsAdded = new Tuple<int, Guid>[] { new Tuple<int, Guid>(userId, featureId) }
            };
            ClassTraceNotify.TraceInfo("NotifyUserAddOnFeatureIds", "(...)");
            ms_Singleton.AddAction(new FeatureNotifyAction(-1, change, false, false));
        }


        /// <summary>
        /// Single-pair removal form: one (user, feature) tuple in the removed array only.
        /// </summary>
        public static void NotifyUserRemovedAddOnFeatureId(int userId, Guid featureId)
        {
            var change = new FeatureChanges()
            {
                ReloadFeatureProfiles = false,
                UserAddOnFeatureIdsRemoved = new Tuple<int, Guid>[] { new Tuple<int, Guid>(userId, featureId) }
            };
            ClassTraceNotify.TraceInfo("NotifyUserAddOnFeatureIds", "(...)");
            ms_Singleton.AddAction(new FeatureNotifyAction(-1, change, false, false));
        }


        /// <summary>
        /// Create an action to reload Ldap database and LdapPhonebookCache
        /// </summary>
        public static void NotifyLdapReloadCache()
        {
            // The action queued here uses the PhoneBook type only for its base class; it calls no
            // client and only reloads the LDAP phonebook cache entries on the worker thread.
            ClassTraceNotify.TraceInfo("NotifyLdapReloadCache", "()");
            ms_Singleton.AddAction(new LdapReloadCacheNotifyAction());
        }

        /// <summary>
        /// Sends a Reload notification with entity 0, so only subscriptions registered with entity
        /// 0 on the Reload type receive it.
        /// </summary>
        public static void NotifyServerCacheReload()
        {
            ClassTraceNotify.TraceInfo("NotifyServerCacheReload", "()");
            // dummy notification for reloading server caches
            ms_Singleton.AddAction(new ChangedNotifyAction(SubscriptionType.Reload, 0, false, false));
        }

        /// <summary>
        /// Returns only a starting capacity for a new inner subscription map; the map grows past it
        /// as subscriptions are added, so a wrong guess costs only reallocations.
        /// </summary>
        private static int GetInitialListSize(SubscriptionType eType)
        {
            switch (eType)
            {
                case SubscriptionType.LED:
                    return 4;  // one register, 4 ports
                case SubscriptionType.UserChanged:
                    return 100; // heuristic calculation, 100 users -> 2 subscribers each (cdsclient and webfacade = ~200)
                default:
                    return 16;  // heuristic calculation, 5 phones with cds and 10-15 cdsclients
            }
        }

        /// <summary>
        /// Returns a copy of one type's subscriptions taken under ms_Lock. Actions loop over this
        /// copy without the lock, so a slow or failing callback never blocks AddSubscription or
        /// RemoveSubscription, and RemoveSubscription calls made during the loop change the shared
        /// map, not the one being enumerated. The copy is shallow: the Subscription objects are
        /// shared. An unknown type yields an empty map, so the action simply calls nobody.
        /// </summary>
        internal static Dictionary<Guid, Subscription> GetSubscriptionList(SubscriptionType eType)
        {
            lock (ms_Lock)
            {
                if (ms_cSubscriptionMap.ContainsKey(eType))
                {
                    return new Dictionary<Guid, Subscription>(ms_cSubscriptionMap[eType]);
                }
                else
                {
                    return new Dictionary<Guid, Subscription>(0);
                }
            }
        }

        #region SubsessionImplementations
        /// <summary>
        /// Unit of work for the worker thread. ProcessAction is called once per queued action, on
        /// the worker thread, in queue order; an exception escaping it is caught and logged by the
        /// worker, which then moves on to the next action.
        /// </summary>
        internal abstract class SubsAction
        {
            public abstract void ProcessAction();
        }
        /// <summary>
        /// Carries an editable phonebook entry change to the LDAP phonebook cache. Despite its
        /// PhoneBook type it calls no subscriber callback.
        /// </summary>
        internal class EditablePhonebookNotifyAction : NotifyAction
        {
            private int entryId;
            private DataModification dataModification;

            public EditablePhonebookNotifyAction(int entryId, DataModification dataModification)
                : base(SubscriptionType.PhoneBook)
            {
                this.entryId = entryId;
                this.dataModification = dataModification;
            }

            /// <summary>
            /// When the LDAP synchronizer is not initialized the change is logged as a warning and
            /// dropped; nothing re-queues it, so the cache does not receive it later.
            /// </summary>
            public override void ProcessAction()
            {
                if (!LdapGlobalPhonebookCache.Instance.IsLdapSynchronizerInitialized())
                {
                    ClassTraceNotify.TraceWarning("LdapNotifyAction", "Ldap synchronizer is not initialized -> Skip notifying LdapGlobalPhonebookCache");
                    return;
                }
                LdapGlobalPhonebookCache.Instance.ChangeManagementEditablePhonebookEntryChanged(entryId, dataModification);
                ClassTraceNotify.TraceInfo("LdapNotifyAction", "ChangeManagementEditablePhonebookEntryChanged succeeded");
            }
        }


        /// <summary>
        /// Generic change notice that carries only an entity ID, a timestamp and the Deleted and
        /// Created flags, used by NotifyChanged, NotifyNewDefaultLocation and
        /// NotifyServerCacheReload for any subscription type.
        /// </summary>
        internal class ChangedNotifyAction : NotifyAction
        {
            private int m_iEntityID;
            /// <summary>
            /// Stamped in UTC when the action is built, that is when it is queued, so every
            /// subscriber sees the same time regardless of how long the queue took to reach it.
            /// </summary>
            DateTime Changed = DateTime.UtcNow;
            bool Deleted;
            bool Created;
            public ChangedNotifyAction(SubscriptionType Type, int EntityID, bool Deleted, bool Created)
                : base(Type)
            {
                m_iEntityID = EntityID;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            /// <summary>
            /// The delivery loop used, with small changes, by most actions below: copy the type's
            /// subscriptions, pick those whose entity matches, call the callback, and drop the
            /// subscription if the call throws. One subscriber's failure does not stop delivery to
            /// the rest.
            /// </summary>
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    // Entity 0 on a subscription is a wildcard. Example: with m_iEntityID 12,
                    // subscriptions with entity 0 and 12 are called and one with entity 9 is
                    // skipped; with m_iEntityID 0, only entity-0 subscriptions are called.
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iEntityID)
                    {
                        try
                        {
                            // gClientID is the subscription ID, not the subscriber ID, so a client
                            // with several subscriptions can tell which one fired. An empty
                            // property list is passed because this action carries no property
                            // names.
                            cLocalMap[gClientID].Callback.OnNotifyChanged(new TChangeInfo(gClientID, m_iEntityID, Changed, Deleted, Created), new List<string>());
                            ClassTraceNotify.TraceInfo("ChangedNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, m_iEntityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            // An aborted communication object means the client's channel is gone;
                            // the subscription is removed so later actions stop calling it, and
                            // the client must subscribe again to receive changes.
                            ClassTraceNotify.TraceInfo("ChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("ChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            // Any other failure also removes the subscription, logged as a
                            // warning; the full exception is traced only when the Notify module's
                            // info level is enabled.
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a global configuration change with the full config and the changed property
        /// names. The entity for filtering is the config's EntryID, read in the constructor, so a
        /// null config throws when the action is built, on the caller's thread.
        /// </summary>
        internal class GlobalChangedNotifyAction : NotifyAction
        {
            private int m_iEntityID;
            DateTime Changed = DateTime.UtcNow;
            private TGlobalConfig Config;
            private List<string> ModifiedProperties;

            public GlobalChangedNotifyAction(TGlobalConfig Config, List<string> ModifiedProperties)
                : base(SubscriptionType.GlobalConfig)
            {
                m_iEntityID = Config.EntryID;
                this.Config = Config;
                this.ModifiedProperties = ModifiedProperties;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iEntityID)
                    {
                        try
                        {
                            // TChangeInfo is built without Deleted or Created flags, because
                            // global configuration is only ever changed, not created or removed,
                            // on this path.
                            cLocalMap[gClientID].Callback.OnNotifyGlobalConfigChanged(new TChangeInfo(gClientID, m_iEntityID, Changed), Config, ModifiedProperties);
                            ClassTraceNotify.TraceInfo("GlobalChangedNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, m_iEntityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("GlobalChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("GlobalChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same delivery as the global config action, for media settings, through
        /// OnNotifyGlobalMediaConfigChanged to GlobalMediaConfig subscribers.
        /// </summary>
        internal class GlobalMediaChangedNotifyAction : NotifyAction
        {
            private int m_iEntityID;
            DateTime Changed = DateTime.UtcNow;
            private TGlobalMediaConfig Config;
            private List<string> ModifiedProperties;

            public GlobalMediaChangedNotifyAction(TGlobalMediaConfig Config, List<string> ModifiedProperties)
                : base(SubscriptionType.GlobalMediaConfig)
            {
                m_iEntityID = Config.EntryID;
                this.Config = Config;
                this.ModifiedProperties = ModifiedProperties;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iEntityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyGlobalMediaConfigChanged(new TChangeInfo(gClientID, m_iEntityID, Changed), Config, ModifiedProperties);
                            ClassTraceNotify.TraceInfo("GlobalMediaChangedNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, m_iEntityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("GlobalMediaChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("GlobalMediaChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers firmware server settings to GlobalFirmwareFTP subscribers through
        /// OnNotifyGlobalFirmwareConfigChanged, filtered by the config's EntryID.
        /// </summary>
        internal class GlobalFrimwareChangedNotifyAction : NotifyAction
        {
            private int m_iEntityID;
            DateTime Changed = DateTime.UtcNow;
            private TGlobalFirmware Config;
            private List<string> ModifiedProperties;

            public GlobalFrimwareChangedNotifyAction(TGlobalFirmware Config, List<string> ModifiedProperties)
                : base(SubscriptionType.GlobalFirmwareFTP)
            {
                m_iEntityID = Config.EntryID;
                this.Config = Config;
                this.ModifiedProperties = ModifiedProperties;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iEntityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyGlobalFirmwareConfigChanged(new TChangeInfo(gClientID, m_iEntityID, Changed), Config, ModifiedProperties);
                            ClassTraceNotify.TraceInfo("GlobalFrimwareChangedNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, m_iEntityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("GlobalFrimwareChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("GlobalFrimwareChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers recording settings to GlobalRecordingConfig subscribers, filtered by the
        /// config's EntryID.
        /// </summary>
        internal class GlobalRecordingChangedNotifyAction : NotifyAction
        {
            private int m_iEntityID;
            DateTime Changed = DateTime.UtcNow;
            private TRecordingConfig Config;
            private List<string> ModifiedProperties;

            public GlobalRecordingChangedNotifyAction(TRecordingConfig Config, List<string> ModifiedProperties)
                : base(SubscriptionType.GlobalRecordingConfig)
            {
                m_iEntityID = Config.EntryID;
                this.Config = Config;
                this.ModifiedProperties = ModifiedProperties;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iEntityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyGlobalRecordingConfigChanged(new TChangeInfo(gClientID, m_iEntityID, Changed), Config, ModifiedProperties);
                            ClassTraceNotify.TraceInfo("GlobalRecordingChangedNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, m_iEntityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("GlobalRecordingChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("GlobalRecordingChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            // In this action the exception detail is gated by and written to the
                            // Subscription module trace, not the Notify one, so it appears only
                            // when that module's info level is on.
                            if (ClassTrace.TraceSwitch.TraceInfo)
                                ClassTrace.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers global user settings to GlobalUserConfig subscribers, filtered by the config's
        /// EntryID.
        /// </summary>
        internal class GlobalUserConfigChangedNotifyAction : NotifyAction
        {
            private int m_iEntityID;
            DateTime Changed = DateTime.UtcNow;
            private TGlobalUserConfig Config;
            private List<string> ModifiedProperties;

            public GlobalUserConfigChangedNotifyAction(TGlobalUserConfig Config, List<string> ModifiedProperties)
                : base(SubscriptionType.GlobalUserConfig)
            {
                m_iEntityID = Config.EntryID;
                this.Config = Config;
                this.ModifiedProperties = ModifiedProperties;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iEntityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyGlobalUserConfigChanged(new TChangeInfo(gClientID, m_iEntityID, Changed), Config, ModifiedProperties);
                            ClassTraceNotify.TraceInfo("GlobalUserConfigChangedNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, m_iEntityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("GlobalUserConfigChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("GlobalUserConfigChangedNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            // Exception detail here also goes through the Subscription module
                            // trace and its switch.
                            if (ClassTrace.TraceSwitch.TraceInfo)
                                ClassTrace.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers one user's forwarding configuration to ForwardingConfig subscribers; the user
        /// ID is the filter entity and appears in TChangeInfo with the Deleted and Created flags.
        /// </summary>
        internal class ForwardingNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TForwardingConfig Config;
            public ForwardingNotifyAction(int UserID, TForwardingConfig Config, bool Deleted, bool Created)
                : base(SubscriptionType.ForwardingConfig)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserForwardingChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("ForwardingNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("ForwardingNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("ForwardingNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers one user's media configuration to UserMediaConfig subscribers, filtered by user
        /// ID.
        /// </summary>
        internal class UserMediaNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TUserMediaConfig Config;
            public UserMediaNotifyAction(int UserID, TUserMediaConfig Config, bool Deleted, bool Created)
                : base(SubscriptionType.UserMediaConfig)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserMediaChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("UserMediaNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserMediaNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserMediaNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Delivers the system phone provisioning data built in NotifyUserSystemPhoneChanged to
        /// UserSystemPhone subscribers, filtered by user ID. It uses the TChangeInfo form that
        /// takes a DataModification instead of two flags.
        /// </summary>
        internal class UserSystemPhoneNotifyAction : NotifyAction
        {
            private readonly int m_iUserID;
            private readonly DateTime Changed = DateTime.UtcNow;
            private DataModification dataModification;
            private readonly TUserSystemPhone Config;
            public UserSystemPhoneNotifyAction(int userId, TUserSystemPhone config, DataModification dataModification)
                : base(SubscriptionType.UserSystemPhone)
            {
                m_iUserID = userId;
                Config = config;
                this.dataModification = dataModification;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            // The same TUserSystemPhone object is passed to every matching
                            // subscriber.
                            cLocalMap[gClientID].Callback.OnNotifyUserSystemPhoneChanged(new TChangeInfo(gClientID, m_iUserID, Changed, dataModification), Config);
                            ClassTraceNotify.TraceInfo("OnNotifyUserSystemPhoneChanged", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("OnNotifyUserSystemPhoneChanged", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("OnNotifyUserSystemPhoneChanged", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a mobile identification number entry to MIN subscribers; the value filtered on
        /// is the entry ID from NotifyMobileIdentificationNumberChanged, stored in m_iUserID.
        /// </summary>
        internal class MobileIdentificationNumberNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TMobileIdentificationNumber Config;
            public MobileIdentificationNumberNotifyAction(int UserID, TMobileIdentificationNumber Config, bool Deleted, bool Created)
                : base(SubscriptionType.MIN)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyMobileIndentificationNumberChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("MobileIdentificationNumberNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("MobileIdentificationNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("MobileIdentificationNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a voicemail counter change to VoiceMailCounter subscribers, filtered by user
        /// ID.
        /// </summary>
        internal class VoicemailCounterNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TVoicemailCounter Config;
            public VoicemailCounterNotifyAction(int UserID, TVoicemailCounter Config, bool Deleted, bool Created)
                : base(SubscriptionType.VoiceMailCounter)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyVoiceMailCounterChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("VoicemailCounterNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("VoicemailCounterNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("VoicemailCounterNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a firmware record to DcfFirmware subscribers. Either constructor leaves a
        /// Firmware object in _config, so the delivery loop does not depend on which overload built
        /// the action.
        /// </summary>
        internal class DcfFirmwareNotifyAction : NotifyAction
        {
            private readonly bool _deleted;
            private readonly bool _created;
            private readonly IpPbx.Configuration.Controller.Model.Firmware _config;
            private readonly DateTime _changed = DateTime.UtcNow;
            public DcfFirmwareNotifyAction(IpPbx.Configuration.Controller.Model.FirmwareDcf config, bool deleted, bool created)
                : base(SubscriptionType.DcfFirmware)
            {
                // A FirmwareDcf is mapped onto the Firmware shape subscribers expect. Logo support
                // is always false and the file type always Dcf_Firmware for firmware coming this way.
                _config = new IpPbx.Configuration.Controller.Model.Firmware
                {
                    Enabled = config.UpdateEnabled,
                    PhoneID = config.DeviceTypeId,
                    Version = config.FwVersion,
                    SupportsLogoOnDevice = false,
                    FileType = IpPbx.Configuration.Controller.Model.FirmwareFileType.Dcf_Firmware,
                    EntryID = config.Id
                };
                _deleted = deleted;
                _created = created;
            }
            public DcfFirmwareNotifyAction(IpPbx.Configuration.Controller.Model.Firmware config, bool deleted, bool created)
                : base(SubscriptionType.DcfFirmware)
            {
                _config = config;
                _deleted = deleted;
                _created = created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    // No entity check here: every DcfFirmware subscription is called, and
                    // TChangeInfo carries -1 as the entity.
                    try
                    {
                        cLocalMap[gClientID].Callback.OnDcfFirmwareChanged(new TChangeInfo(gClientID, -1, _changed, _deleted, _created), _config);
                        // The trace text is built by concatenation with PhoneID and Version, so it
                        // is formatted even when the Notify module's info level is off.
                        ClassTraceNotify.TraceInfo("DcfFirmwareNotifyAction", "OnDcfFirmwareChanged(" + _config.PhoneID + ", " + _config.Version + ") succeeded");
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTraceNotify.TraceInfo("DcfFirmwareNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                    }
                    catch (Exception e)
                    {
                        //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                        ClassTraceNotify.TraceWarning("DcfFirmwareNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        if (ClassTraceNotify.TraceSwitch.TraceInfo)
                            ClassTraceNotify.TraceException(e, true);
                    }
                }
            }
        }
        /// <summary>
        /// Delivers feature profile and add-on feature changes to FeatureChanged subscribers. The
        /// notify methods pass -1 as the user ID, so only subscriptions with entity 0 or -1 pass
        /// the filter; the affected users are listed inside the FeatureChanges object instead.
        /// </summary>
        internal class FeatureNotifyAction : NotifyAction
        {
            private readonly int _userId;
            private readonly bool _deleted;
            private readonly bool _created;
            private readonly FeatureChanges _config;
            private readonly DateTime _changed = DateTime.UtcNow;
            public FeatureNotifyAction(int userId, FeatureChanges config, bool deleted, bool created)
                : base(SubscriptionType.FeatureChanged)
            {
                _userId = userId;
                _config = config;
                _deleted = deleted;
                _created = created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == _userId)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyFeatureChange(new TChangeInfo(gClientID, _userId, _changed, _deleted, _created), _config);
                            ClassTraceNotify.TraceInfo("OnNotifyLicenseAndFeatureChange", "OnNotifyChanged({0}) succeeded", _userId);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("OnNotifyLicenseAndFeatureChange", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("OnNotifyLicenseAndFeatureChange", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a remote inquiry configuration to RemoteInquiry subscribers, filtered by user
        /// ID.
        /// </summary>
        internal class RemoteInquiryNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TRemoteInquiry Config;
            public RemoteInquiryNotifyAction(int UserID, TRemoteInquiry Config, bool Deleted, bool Created)
                : base(SubscriptionType.RemoteInquiry)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserRemoteInquiryChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            // The success trace records the subscription ID rather than the user
                            // ID.
                            ClassTraceNotify.TraceInfo("RemoteInquiryNotifyAction", "OnNotifyChanged({0}) succeeded", gClientID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("RemoteInquiryNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("RemoteInquiryNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            // Exception detail in this action goes through the Subscription module
                            // trace and its switch.
                            if (ClassTrace.TraceSwitch.TraceInfo)
                                ClassTrace.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles a static user data change in three steps in this order: deliver to
        /// UserStaticConfig subscribers filtered by user ID, optionally re-announce the user's
        /// devices, then update the LDAP phonebook cache.
        /// </summary>
        internal class UserStaticNotifyAction : NotifyAction
        {
            private readonly int m_iUserID;
            private readonly DateTime Changed = DateTime.UtcNow;
            private readonly bool Deleted;
            private readonly bool Created;
            private readonly bool NotifyPhone;
            private TUserStatic Config;
            public UserStaticNotifyAction(int UserID, TUserStatic Config, bool Deleted, bool Created, bool NotifyPhone)
                : base(SubscriptionType.UserStaticConfig)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
                this.NotifyPhone = NotifyPhone;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserStaticChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("UserStaticNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserStaticNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserStaticNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }

                // Runs after client delivery. It looks up the user's devices on this worker
                // thread, evicts their cached SIP configurations and queues one UserSystemPhone
                // action per device behind this one.
                if (NotifyPhone)
                {
                    ChangeManager.NotifyUserDcfDevices(m_iUserID, true);
                }

                // The early return skips only the LDAP cache step, because it comes last;
                // subscribers and devices have already been notified.
                if (!LdapGlobalPhonebookCache.Instance.IsLdapSynchronizerInitialized())
                {
                    ClassTraceNotify.TraceWarning("UserStaticNotifyAction", "Ldap synchronizer is not initialized -> Skip notifying LdapGlobalPhonebookCache");
                    return;
                }
                // The cache gets the same config and flags the subscribers received.
                LdapGlobalPhonebookCache.Instance.ChangeManagementUserStaticChanged(m_iUserID, Config, Deleted, Created);
                ClassTraceNotify.TraceInfo("UserStaticNotifyAction", "ChangeManagementUserStaticChanged succeeded");
            }
        }
        /// <summary>
        /// Delivers a user MEU configuration to UserMeuConfig subscribers, filtered by user ID.
        /// </summary>
        internal class UserMeuNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;

            private TUserMeuConfig Config;
            public UserMeuNotifyAction(int UserID, TUserMeuConfig Config, bool Deleted, bool Created)
                : base(SubscriptionType.UserMeuConfig)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserMeuChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("UserMeuNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserMeuNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserMeuNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a user MEU client configuration to UserMeuClientConfig subscribers, filtered by
        /// user ID; its traces use the UserMeuSelfNotifyAction and UserMeuNotifyAction labels.
        /// </summary>
        internal class UserMeuClientNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TUserMeuClientConfig Config;
            public UserMeuClientNotifyAction(int UserID, TUserMeuClientConfig Config, bool Deleted, bool Created)
                : base(SubscriptionType.UserMeuClientConfig)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserMeuClientChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("UserMeuSelfNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserMeuSelfNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserMeuNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a user phone record to UserPhone subscribers, filtered by user ID.
        /// </summary>
        internal class UserPhoneNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TPhoneUser Config;
            public UserPhoneNotifyAction(int UserID, TPhoneUser Config, bool Deleted, bool Created)
                : base(SubscriptionType.UserPhone)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserPhoneChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("UserPhoneNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserPhoneNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserPhoneNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a user phone client record to UserPhoneClient subscribers, filtered by user ID.
        /// </summary>
        internal class UserPhoneClientNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TPhoneUserClient Config;
            public UserPhoneClientNotifyAction(int UserID, TPhoneUserClient Config, bool Deleted, bool Created)
                : base(SubscriptionType.UserPhoneClient)
            {
                m_iUserID = UserID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserPhoneClientChanged(new TChangeInfo(gClientID, m_iUserID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("UserPhoneClientNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserPhoneClientNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserPhoneClientNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a certificate thumbprint to UserCertificate subscribers, filtered by user ID.
        /// It has a single catch clause, so an aborted channel is handled like any other failure:
        /// warning trace and removal of the subscription.
        /// </summary>
        internal class UserCertificateNotifyAction : NotifyAction
        {
            private int m_iUserID;
            private string m_Thumbprint;
            private DateTime m_Changed = DateTime.UtcNow;
            private bool m_Deleted;
            private bool m_Created;
            public UserCertificateNotifyAction(int UserID, string Thumbprint, bool Deleted, bool Created)
                : base(SubscriptionType.UserCertificate)
            {
                m_iUserID = UserID;
                m_Thumbprint = Thumbprint;
                m_Deleted = Deleted;
                m_Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iUserID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserCertificateChanged(new TChangeInfo(gClientID, m_iUserID, m_Changed, m_Deleted, m_Created), m_Thumbprint);
                            ClassTraceNotify.TraceInfo("UserCertificateNotifyAction", "OnNotifyChanged({0}) succeeded", m_iUserID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserCertificateNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles a group change: deliver to Groups subscribers filtered by group ID, then pass
        /// the same config and flags to the LDAP phonebook cache when the synchronizer is
        /// initialized.
        /// </summary>
        internal class GroupNotifyAction : NotifyAction
        {
            private int groupID;
            private DateTime Changed = DateTime.UtcNow;
            private bool deleted;
            private bool created;
            private TGroup config;

            public GroupNotifyAction(int groupID, TGroup config, bool deleted, bool created)
                : base(SubscriptionType.Groups)
            {
                this.groupID = groupID;
                this.config = config;
                this.deleted = deleted;
                this.created = created;
            }

            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == groupID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyGroupChanged(new TChangeInfo(gClientID, groupID, Changed, deleted, created), this.config);
                            ClassTraceNotify.TraceInfo("GroupNotifyAction", "OnNotifyChanged({0}) succeeded", groupID);

                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            // The aborted-channel trace in this action goes to the Subscription
                            // module, not the Notify one.
                            ClassTrace.TraceInfo("GroupNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("GroupNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
                // Client delivery above is finished before this check, so an uninitialized
                // synchronizer only skips the cache update.
                if (!LdapGlobalPhonebookCache.Instance.IsLdapSynchronizerInitialized())
                {
                    ClassTraceNotify.TraceWarning("GroupNotifyAction", "Ldap synchronizer is not initialized -> Skip notifying LdapGlobalPhonebookCache");
                    return;
                }
                LdapGlobalPhonebookCache.Instance.ChangeManagementGroupChanged(this.groupID, this.config, this.deleted, this.created);
                ClassTraceNotify.TraceInfo("GroupNotifyAction", "ChangeManagementGroupChanged succeeded");
            }
        }

        /// <summary>
        /// Delivers a port's host-enabled state to PortHostEnabled subscribers, filtered by port
        /// ID.
        /// </summary>
        internal class PortHostEnabledNotifyAction : NotifyAction
        {
            private int m_iPortID;
            private DateTime Changed = DateTime.UtcNow;
            private bool Deleted;
            private bool Created;
            private TPortHostEnabled Config;
            public PortHostEnabledNotifyAction(int PortID, TPortHostEnabled Config, bool Deleted, bool Created)
                : base(SubscriptionType.PortHostEnabled)
            {
                m_iPortID = PortID;
                this.Config = Config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == m_iPortID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyPortHostEnabledChanged(new TChangeInfo(gClientID, m_iPortID, Changed, Deleted, Created), Config);
                            ClassTraceNotify.TraceInfo("PortHostEnabledNotifyAction", "OnNotifyChanged({0}) succeeded", m_iPortID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("PortHostEnabledNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("PortHostEnabledNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            // Exception detail here goes through the Subscription module trace and
                            // its switch.
                            if (ClassTrace.TraceSwitch.TraceInfo)
                                ClassTrace.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers the names of changed port properties to Port subscribers, filtered by port ID,
        /// through the generic OnNotifyChanged callback without Deleted or Created flags.
        /// </summary>
        internal class PortNotifyAction : NotifyAction
        {
            private int portID;
            private List<string> ModifiedProperties;
            private DateTime Changed = DateTime.UtcNow;
            public PortNotifyAction(int PortID, List<string> ModifiedProperties)
                : base(SubscriptionType.Port)
            {
                portID = PortID;
                this.ModifiedProperties = ModifiedProperties;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == portID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyChanged(new TChangeInfo(gClientID, portID, Changed), ModifiedProperties);
                            ClassTraceNotify.TraceInfo("PortNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, portID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("PortNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change
                            ClassTraceNotify.TraceWarning("PortNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers location property changes to Location subscribers through OnNotifyChanged,
        /// filtered by location ID, with the Deleted and Created flags set.
        /// </summary>
        internal class LocationNotifyAction : NotifyAction
        {
            private int locationID;
            private List<string> ModifiedProperties;
            private DateTime Changed = DateTime.UtcNow;
            private bool deleted;
            private bool created;

            public LocationNotifyAction(int locationID, bool deleted, bool created, List<string> modifiedProperties)
                : base(SubscriptionType.Location)
            {
                this.locationID = locationID;
                this.ModifiedProperties = modifiedProperties;
                this.deleted = deleted;
                this.created = created;
            }

            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == locationID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyChanged(new TChangeInfo(gClientID, locationID, Changed, deleted, created), ModifiedProperties);
                            ClassTraceNotify.TraceInfo("LocationNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, locationID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("LocationNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change
                            ClassTraceNotify.TraceWarning("LocationNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a user's PSK byte array to UserPSK subscribers, filtered by user ID;
        /// TChangeInfo carries no flags.
        /// </summary>
        internal class UserStaticPSKNotifyAction : NotifyAction
        {
            private int userID;
            private byte[] config;
            private DateTime Changed = DateTime.UtcNow;
            public UserStaticPSKNotifyAction(int userID, byte[] config)
                : base(SubscriptionType.UserPSK)
            {
                this.userID = userID;
                this.config = config;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == userID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserStaticPSKChanged(new TChangeInfo(gClientID, userID, Changed), config);
                            ClassTraceNotify.TraceInfo("UserStaticPSKNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, userID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserStaticPSKNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserStaticPSKNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a signal relation change to every SignalRelation subscriber; there is no entity
        /// filter, and the relation ID only appears in TChangeInfo.
        /// </summary>
        internal class SignalRelationNotifyAction : NotifyAction
        {
            private int sigRelID;
            private TSignalRelation config;
            private bool deleted;
            private bool created;
            private DateTime Changed = DateTime.UtcNow;
            public SignalRelationNotifyAction(int sigRelID, TSignalRelation config, bool deleted, bool created)
                : base(SubscriptionType.SignalRelation)
            {
                this.sigRelID = sigRelID;
                this.config = config;
                this.deleted = deleted;
                this.created = created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    try
                    {
                        cLocalMap[gClientID].Callback.OnSignalRelationChanged(new TChangeInfo(gClientID, sigRelID, Changed, deleted, created), this.config);
                        ClassTraceNotify.TraceInfo("SignalRelationNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, sigRelID);
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTraceNotify.TraceInfo("SignalRelationNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                    }
                    catch (Exception e)
                    {
                        //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                        ClassTraceNotify.TraceWarning("SignalRelationNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        if (ClassTraceNotify.TraceSwitch.TraceInfo)
                            ClassTraceNotify.TraceException(e, true);
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a CTI setting change to every Cti subscriber with no entity filter; the field
        /// named sigRelID holds the user ID given to NotifyCti and appears in TChangeInfo.
        /// </summary>
        internal class CtiNotifyAction : NotifyAction
        {
            private readonly int sigRelID;
            private readonly TCtiSetting config;
            private readonly bool Deleted;
            private readonly bool Created;
            private readonly bool NotifyPhone;

            private DateTime Changed = DateTime.UtcNow;
            public CtiNotifyAction(int sigRelID, TCtiSetting config, bool Deleted, bool Created, bool NotifyPhone)
                : base(SubscriptionType.Cti)
            {
                this.sigRelID = sigRelID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
                this.NotifyPhone = NotifyPhone;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    try
                    {
                        cLocalMap[gClientID].Callback.OnNotifyCtiChanged(new TChangeInfo(gClientID, sigRelID, Changed, Deleted, Created), this.config);
                        ClassTraceNotify.TraceInfo("CtiNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, sigRelID);
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTraceNotify.TraceInfo("CtiNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                    }
                    catch (Exception e)
                    {
                        //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change
                        ClassTraceNotify.TraceWarning("CtiNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        if (ClassTraceNotify.TraceSwitch.TraceInfo)
                            ClassTraceNotify.TraceException(e, true);
                    }
                }
                // Re-announces the devices of config.UserID without evicting cached SIP
                // configuration; this runs after all Cti subscribers have been called.
                if (NotifyPhone)
                {
                    ChangeManager.NotifyUserDcfDevices(config.UserID, false);
                }
            }
        }

        /// <summary>
        /// Handles an internal number change: deliver to InternalNumbers subscribers filtered by
        /// number ID, then refresh the LDAP phonebook cache for the number's owner.
        /// </summary>
        internal class InternalNumberNotifyAction : NotifyAction
        {
            private int numberID;
            private bool Deleted;
            private bool Created;
            private TInternalNumber config;
            private DateTime Changed = DateTime.UtcNow;
            public InternalNumberNotifyAction(int numberID, TInternalNumber config, bool Deleted, bool Created)
                : base(SubscriptionType.InternalNumbers)
            {
                this.numberID = numberID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == numberID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyInternalNumberChanged(new TChangeInfo(gClientID, numberID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("InternalNumberNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, numberID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("InternalNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("InternalNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }

                if (!LdapGlobalPhonebookCache.Instance.IsLdapSynchronizerInitialized())
                {
                    ClassTraceNotify.TraceWarning("InternalNumberNotifyAction", "Ldap synchronizer is not initialized -> Skip notifying LdapGlobalPhonebookCache");
                    return;
                }
                // A number owned by a user refreshes that user's phonebook data; otherwise a
                // number owned by a group refreshes the group's. With neither ID above 0 the cache
                // is not touched. A null UserID or GroupID fails its test, because comparing an
                // empty nullable with 0 yields false.
                if (config.UserID != null && config.UserID > 0)
                {
                    LdapGlobalPhonebookCache.Instance.ChangeManagementInternalNumberChanged((int)config.UserID);
                    ClassTraceNotify.TraceInfo("InternalNumberNotifyAction", "ChangeManagementInternalNumberChanged succeeded");
                }
                else if (config.GroupID != null && config.GroupID > 0)
                {
                    LdapGlobalPhonebookCache.Instance.ChangeManagementGroupNumberChanged((int)config.GroupID);
                    ClassTraceNotify.TraceInfo("InternalNumberNotifyAction", "ChangeManagementGroupNumberChanged succeeded");
                }
            }
        }
        /// <summary>
        /// Handles a public number change: deliver to PublicNumbers subscribers filtered by number
        /// ID, then refresh the LDAP phonebook cache through the linked internal number.
        /// </summary>
        internal class PublicNumberNotifyAction : NotifyAction
        {
            private int numberID;
            private bool Deleted;
            private bool Created;
            private TPublicNumber config;
            private DateTime Changed = DateTime.UtcNow;
            public PublicNumberNotifyAction(int numberID, TPublicNumber config, bool Deleted, bool Created)
                : base(SubscriptionType.PublicNumbers)
            {
                this.numberID = numberID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == numberID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyPublicNumberChanged(new TChangeInfo(gClientID, numberID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("PublicNumberNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, numberID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("PublicNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("PublicNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }

                if (!LdapGlobalPhonebookCache.Instance.IsLdapSynchronizerInitialized())
                {
                    ClassTraceNotify.TraceWarning("PublicNumberNotifyAction", "Ldap synchronizer is not initialized -> Skip notifying LdapGlobalPhonebookCache");
                    return;
                }
                // Only a public number linked to an internal number (ID above 0) reaches the
                // cache; an unlinked one is delivered to subscribers only.
                if (config.InternalNumberID > 0)
                {
                    LdapGlobalPhonebookCache.Instance.ChangeManagementPublicNumberChanged(config.InternalNumberID);
                    ClassTraceNotify.TraceInfo("PublicNumberNotifyAction", "ChangeManagementPublicNumberChanged succeeded");
                }
            }
        }
        /// <summary>
        /// Delivers a parallel call entry to ParallelCalls subscribers, filtered by entry ID.
        /// </summary>
        internal class ParallelCallNotifyAction : NotifyAction
        {
            private int numberID;
            private bool Deleted;
            private bool Created;
            private TParallelCall config;
            private DateTime Changed = DateTime.UtcNow;
            public ParallelCallNotifyAction(int numberID, TParallelCall config, bool Deleted, bool Created)
                : base(SubscriptionType.ParallelCalls)
            {
                this.numberID = numberID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == numberID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyParallelCallChanged(new TChangeInfo(gClientID, numberID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("ParallelCallNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, numberID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("ParallelCallNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("ParallelCallNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers an NT account entry to NTAccounts subscribers, filtered by the entry ID stored
        /// in numberID.
        /// </summary>
        internal class UserNTAccountNotifyAction : NotifyAction
        {
            private int numberID;
            private bool Deleted;
            private bool Created;
            private TUserNTAccount config;
            private DateTime Changed = DateTime.UtcNow;
            public UserNTAccountNotifyAction(int numberID, TUserNTAccount config, bool Deleted, bool Created)
                : base(SubscriptionType.NTAccounts)
            {
                this.numberID = numberID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == numberID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyUserNTAccountChanged(new TChangeInfo(gClientID, numberID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("UserNTAccountNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, numberID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("UserNTAccountNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("UserNTAccountNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a substitute number entry to SubstituteNumbers subscribers, filtered by number
        /// ID.
        /// </summary>
        internal class SubstituteNumberNotifyAction : NotifyAction
        {
            private int numberID;
            private bool Deleted;
            private bool Created;
            private TSubstitutedNumber config;
            private DateTime Changed = DateTime.UtcNow;
            public SubstituteNumberNotifyAction(int numberID, TSubstitutedNumber config, bool Deleted, bool Created)
                : base(SubscriptionType.SubstituteNumbers)
            {
                this.numberID = numberID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == numberID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifySubstituteNumberChanged(new TChangeInfo(gClientID, numberID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("SubstituteNumberNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, numberID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("SubstituteNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("SubstituteNumberNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks every LED subscriber to light the LED of one card port on a given host. There is no
        /// entity filter and no TChangeInfo; the callback gets the subscription ID, host name, card
        /// ID and card port ID directly.
        /// </summary>
        internal class ActivatePortLedNotifyAction : NotifyAction
        {
            private int m_iCardPortID;
            private int m_iCardID;
            private string m_strHostname;
            public ActivatePortLedNotifyAction(string strHostname, int iCardID, int iCardPortID)
                : base(SubscriptionType.LED)
            {
                m_strHostname = strHostname;
                m_iCardID = iCardID;
                m_iCardPortID = iCardPortID;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    try
                    {
                        cLocalMap[gClientID].Callback.OnAcitvatePortLed(gClientID, m_strHostname, m_iCardID, m_iCardPortID);
                        ClassTraceNotify.TraceInfo("OnAcitvatePortLed", "OnAcitvatePortLed({0},{1},{2}) succeeded", this.m_strHostname, this.m_iCardPortID, this.m_iCardID);
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTraceNotify.TraceInfo("OnAcitvatePortLed", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                    }
                    catch (Exception e)
                    {
                        //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                        ClassTraceNotify.TraceWarning("OnAcitvatePortLed", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        if (ClassTraceNotify.TraceSwitch.TraceInfo)
                            ClassTraceNotify.TraceException(e, true);
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a membership change to Membership subscribers, filtered by the user or group ID
        /// it was queued for. groupOwner and userOwner tell subscribers which side the ID belongs
        /// to, and ownerDeleted whether that user or group itself was deleted.
        /// </summary>
        internal class MembershipNotifyAction : NotifyAction
        {
            private int entityID;
            private bool Deleted;
            private bool Created;
            private bool groupOwner;
            private bool userOwner;
            private bool ownerDeleted;

            private TMembership config;
            private DateTime Changed = DateTime.UtcNow;
            public MembershipNotifyAction(int entityID, TMembership config, bool Deleted, bool Created, bool groupOwner, bool userOwner, bool ownerDeleted)
                : base(SubscriptionType.Membership)
            {
                this.entityID = entityID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
                this.groupOwner = groupOwner;
                this.userOwner = userOwner;
                this.ownerDeleted = ownerDeleted;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == entityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyMembershipChanged(new TChangeInfo(gClientID, entityID, Changed, Deleted, Created), this.config, groupOwner, userOwner, ownerDeleted);
                            ClassTraceNotify.TraceInfo("MembershipNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, entityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("MembershipNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("MembershipNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a firmware entry to Firmware subscribers, filtered by entry ID.
        /// </summary>
        internal class FirmwareNotifyAction : NotifyAction
        {
            private int entityID;
            private bool Deleted;
            private bool Created;

            private TFirmware config;
            private DateTime Changed = DateTime.UtcNow;
            public FirmwareNotifyAction(int entityID, TFirmware config, bool Deleted, bool Created)
                : base(SubscriptionType.Firmware)
            {
                this.entityID = entityID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == entityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyFirmwareChanged(new TChangeInfo(gClientID, entityID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("FirmwareNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, entityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("FirmwareNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("FirmwareNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a full location record to LocationEntry subscribers, filtered by location ID.
        /// </summary>
        internal class LocationEntryNotifyAction : NotifyAction
        {
            private int entityID;
            private bool Deleted;
            private bool Created;
            private TLocation config;
            private DateTime Changed = DateTime.UtcNow;
            public LocationEntryNotifyAction(int entityID, TLocation config, bool Deleted, bool Created)
                : base(SubscriptionType.LocationEntry)
            {
                this.entityID = entityID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == entityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyLocationEntryChanged(new TChangeInfo(gClientID, entityID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("LocationEntryNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, entityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("LocationEntryNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("LocationEntryNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers a public access prefix entry to PublicAcccessPrefix subscribers, filtered by
        /// entry ID.
        /// </summary>
        internal class PublicAccessPrefixNotifyAction : NotifyAction
        {
            private int entityID;
            private bool Deleted;
            private bool Created;
            private TPublicAccessPrefix config;
            private DateTime Changed = DateTime.UtcNow;
            public PublicAccessPrefixNotifyAction(int entityID, TPublicAccessPrefix config, bool Deleted, bool Created)
                : base(SubscriptionType.PublicAcccessPrefix)
            {
                this.entityID = entityID;
                this.config = config;
                this.Deleted = Deleted;
                this.Created = Created;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (cLocalMap[gClientID].EntityID == 0 || cLocalMap[gClientID].EntityID == entityID)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyPublicAccessPrefixChanged(new TChangeInfo(gClientID, entityID, Changed, Deleted, Created), this.config);
                            ClassTraceNotify.TraceInfo("PublicAccessPrefixNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, entityID);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("PublicAccessPrefixNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("PublicAccessPrefixNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delivers SIP credentials to every UserSipCredentials subscriber with no entity filter;
        /// the entry ID and DataModification value travel in TChangeInfo.
        /// </summary>
        internal class UserSipCredentialsNotifyAction : NotifyAction
        {
            private int entryId;
            private IpPbx.Configuration.Model.SipCredentials config;
            private DataModification dataModification;
            private DateTime Changed = DateTime.UtcNow;
            public UserSipCredentialsNotifyAction(int entryId, IpPbx.Configuration.Model.SipCredentials config, DataModification dataModification)
                : base(SubscriptionType.UserSipCredentials)
            {
                this.entryId = entryId;
                this.config = config;
                this.dataModification = dataModification;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    try
                    {
                        cLocalMap[gClientID].Callback.OnNotifyUserSipCredentialsChanged(new TChangeInfo(gClientID, entryId, Changed, dataModification), this.config);
                        ClassTraceNotify.TraceInfo("UserSipCredentialsNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, entryId);
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTraceNotify.TraceInfo("UserSipCredentialsNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                    }
                    catch (Exception e)
                    {
                        //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                        ClassTraceNotify.TraceWarning("UserSipCredentialsNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        if (ClassTraceNotify.TraceSwitch.TraceInfo)
                            ClassTraceNotify.TraceException(e, true);
                    }
                }
            }
        }


        /// <summary>
        /// Delivers a DCF device configuration to every DcfDeviceConfiguration subscriber with no
        /// entity filter.
        /// </summary>
        internal class DcfDeviceConfigurationNotifyAction : NotifyAction
        {
            private int userId;
            private DcfDeviceInfo config;
            private DataModification dataModification;
            private DateTime Changed = DateTime.UtcNow;
            public DcfDeviceConfigurationNotifyAction(int userid, DcfDeviceInfo config, DataModification dataModification)
                : base(SubscriptionType.DcfDeviceConfiguration)
            {
                userId = userid;
                this.config = config;
                this.dataModification = dataModification;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    // The null check sits inside the loop, so with a null config the loop runs but
                    // calls nobody and removes nothing.
                    if (config != null)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyDcfDeviceConfigurationChanged(new TChangeInfo(gClientID, userId, Changed, dataModification), config);
                            ClassTraceNotify.TraceInfo("DcfDeviceConfigurationNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, userId);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("DcfDeviceConfigurationNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("DcfDeviceConfigurationNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Delivers provisioning settings to every ProvisioningSettings subscriber, with entity 0
        /// in TChangeInfo and no entity filter.
        /// </summary>
        internal class ProvisioningSettingsNotifyAction : NotifyAction
        {
            private ProvisioningSettings provisioningSettings;
            private DataModification dataModification;
            private DateTime Changed = DateTime.UtcNow;
            public ProvisioningSettingsNotifyAction(ProvisioningSettings provisioningSettings, DataModification dataModification)
                : base(SubscriptionType.ProvisioningSettings)
            {
                this.provisioningSettings = provisioningSettings;
                this.dataModification = dataModification;
            }
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    // A null settings object skips every subscriber without removing any.
                    if (provisioningSettings != null)
                    {
                        try
                        {
                            cLocalMap[gClientID].Callback.OnNotifyProvisioningSettingsChanged(new TChangeInfo(gClientID, 0, Changed, dataModification), provisioningSettings);
                            ClassTraceNotify.TraceInfo("ProvisioningSettingsNotifyAction", "OnNotifyChanged({0}) succeeded", m_eNotifyType);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("ProvisioningSettingsNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("ProvisioningSettingsNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Delivers a remote connector configuration to every RemoteConnector subscriber with no
        /// entity filter, keyed by the connector's Id.
        /// </summary>
        internal class RemoteConnectorNotifyAction : NotifyAction
        {
            private readonly int _entryId;
            private readonly TRemoteConnectorConfig _config;

            public RemoteConnectorNotifyAction(int entryId, TRemoteConnectorConfig config)
                : base(SubscriptionType.RemoteConnector)
            {
                _entryId = entryId;
                _config = config;
            }

            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (_config != null)
                    {
                        try
                        {
                            // Unlike most actions, the timestamp is DateTime.Now, local time taken
                            // at delivery for each subscriber, not a UTC time fixed when the
                            // action was queued, and both flags are always false.
                            cLocalMap[gClientID].Callback.OnNotifyRemoteConnectorChanged(new TChangeInfo(gClientID, _entryId, DateTime.Now, false, false), _config);
                            ClassTraceNotify.TraceInfo("OnNotifyRemoteConnectorChanged", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, _entryId);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("OnNotifyRemoteConnectorChanged", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("OnNotifyRemoteConnectorChanged", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Delivers a message count to every MessageCount subscriber with no entity filter; the
        /// entry ID is the user ID taken from the count in NotifyMessageCountChanged.
        /// </summary>
        internal class MessageCountNotifyAction : NotifyAction
        {
            private readonly int _entryId;
            private readonly RenviLix.ChangeManagement.Detection.Partials.TMessageCount _config;

            public MessageCountNotifyAction(int entryId, RenviLix.ChangeManagement.Detection.Partials.TMessageCount config)
                : base(SubscriptionType.MessageCount)
            {
                _entryId = entryId;
                _config = config;
            }

            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> cLocalMap = GetSubscriptionList(m_eNotifyType);
                foreach (Guid gClientID in cLocalMap.Keys)
                {
                    if (_config != null)
                    {
                        try
                        {
                            // As in the remote connector action, the time is local and taken per
                            // subscriber at delivery, and both flags are false.
                            cLocalMap[gClientID].Callback.OnMessageCountChanged(new TChangeInfo(gClientID, _entryId, DateTime.Now, false, false), _config);
                            ClassTraceNotify.TraceInfo("MessageCountNotifyAction", "OnNotifyChanged({0}, {1}) succeeded", m_eNotifyType, _entryId);
                        }
                        catch (CommunicationObjectAbortedException)
                        {
                            ClassTraceNotify.TraceInfo("MessageCountNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                        }
                        catch (Exception e)
                        {
                            //necessary to exclude "This message cannot support the operation it has been used for." exception -> services is recycled permantently at fingerprint certificate change

                            ClassTraceNotify.TraceWarning("MessageCountNotifyAction", "Notify on Subscription failed Subscription will be removed");
                            ChangeManager.RemoveSubscription(m_eNotifyType, gClientID);
                            if (ClassTraceNotify.TraceSwitch.TraceInfo)
                                ClassTraceNotify.TraceException(e, true);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Processes the action to reload Ldap database and LdapPhonebookCache to CDS subscribers.
        /// </summary>
        internal class LdapReloadCacheNotifyAction : NotifyAction
        {
            /// <summary>
            /// The PhoneBook type only satisfies the base constructor; ProcessAction never reads
            /// the subscription list.
            /// </summary>
            public LdapReloadCacheNotifyAction()
                : base(SubscriptionType.PhoneBook)
            {
            }

            public override void ProcessAction()
            {
                // Failures are caught and logged with their message here, so the worker sees this
                // action as succeeded.
                try
                {
                    if (!LdapGlobalPhonebookCache.Instance.IsLdapSynchronizerInitialized())
                    {
                        ClassTraceNotify.TraceWarning("LdapReloadCacheNotifyAction", "Ldap synchronizer is not initialized -> Skip notifying LdapGlobalPhonebookCache");
                        return;
                    }
                    // Runs on the worker thread, so later queued actions wait until the reload
                    // returns.
                    LdapGlobalPhonebookCache.Instance.ReloadExternalPhoneBookEntries();
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("LdapReloadCacheNotifyAction", "Could not call ReloadExternalPhoneBookEntries, failed with message: {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Base for every queued notification. The type stored here selects which subscriptions
        /// GetSubscriptionList returns and which map RemoveSubscription edits after a failed
        /// callback.
        /// </summary>
        internal abstract class NotifyAction : SubsAction
        {
            protected SubscriptionType m_eNotifyType;
            public NotifyAction(SubscriptionType eType)
            {
                m_eNotifyType = eType;
            }
        }
        #endregion

        /// <summary>
        /// Puts an action on the queue for the worker. A null action is ignored and leaves the
        /// counters alone. The enqueue comes before the signal, so a worker woken by Set always
        /// finds the item; the pending counter rises here and falls in the worker once the action
        /// has run.
        /// </summary>
        private void AddAction(NotifyAction action)
        {
            if (action != null)
            {
                m_Queue.Enqueue(action);
                if (pendingNotifiesCount != null)
                    pendingNotifiesCount.Increment();
                m_WaitEvent.Set();
            }
        }

        /// <summary>
        /// Worker thread body. Each pass sleeps only when the queue is empty and no stop is
        /// requested, then drains every queued action in FIFO order, including actions queued by
        /// actions it runs. A failing action is logged and the loop goes on, and both counters are
        /// updated whether the action failed or not. The loop ends after a drain in which m_Stop
        /// was seen as true.
        /// </summary>
        private void worker()
        {
            ClassTrace.TraceInfo("worker", "starting");

            SubsAction a;
            do
            {
                try
                {
                    // The wait is skipped when a stop is pending or work is already queued, so a
                    // stop request or a burst of actions does not cost a sleep.
                    if (m_Queue.Count == 0 && !m_Stop)
                    {
                        // Reset clears any leftover signal from actions already drained in the
                        // last pass, so the wait below blocks until a new action or stop request.
                        // Without a signal the wait still ends after the timeout and the loop
                        // checks the queue again.
                        m_WaitEvent.Reset();
                        // wait for signal, 100 seconds max (none processed messages should also remain on the queue and cant block on enqueue)
                        m_WaitEvent.WaitOne(100000, false);
                    }
                    // Drains until the queue is empty, not just the items present at wake-up;
                    // actions queued meanwhile, for example by NotifyUserDcfDevices inside an
                    // action, run in the same pass.
                    while (m_Queue.Count > 0)
                    {
                        ClassTrace.TraceVerbose("worker", "inner loop: Queue size {0}", m_Queue.Count);
                        a = (SubsAction)m_Queue.Dequeue();
                        try
                        {
                            // Actions catch callback failures themselves; this catch handles
                            // anything else they throw, such as a failing lookup or LDAP call, so
                            // one bad action does not stop the worker.
                            a.ProcessAction();
                        }
                        catch (Exception e)
                        {
                            ClassTrace.TraceError("worker", "action failed: {0}, {1}", a.ToString(), e.Message);
                        }
                        // Counted after the attempt regardless of outcome, so pendingNotifiesCount
                        // returns to its previous level for every dequeued action.
                        if (pendingNotifiesCount != null)
                            pendingNotifiesCount.Decrement();
                        if (notifiesPerSecondCount != null)
                            notifiesPerSecondCount.Increment();
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside a single action, such as from the queue itself, are logged
                    // and the loop continues; the stack trace is written only at verbose level.
                    ClassTrace.TraceError("worker", "Error in Queue management: {0}", ex.Message);
                    {
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                            ClassTrace.TraceException(ex, true);
                    }
                }
            }
            while (!m_Stop);

            // Reached only after a stop request and a final drain; actions queued after this point
            // stay in the queue and are never processed.
            ClassTrace.TraceInfo("worker", "stopped");
        }
    }
}

/*
 * Runs a process-wide queue that delivers phonebook change notifications to subscribers on
 * background worker threads. The static Notify methods wrap each change in a UserNotifyAction and
 * enqueue its id. A newer action of the same type for the same source entity drops the older
 * pending one, so subscribers only get the latest state. Workers drain the id queue, skip ids
 * whose action was dropped, and run ProcessAction outside the lock. Each action calls every
 * subscription of its type and removes subscriptions whose callback throws. Start must run before
 * any Notify call. Stop signals the workers to finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using IpPbxCDSSharedServiceLib.CommonModules;
using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.Server.PhonebookManager;

namespace RenviLix.ChangeManagement
{
    internal class UserNotifyQueue
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ChangeManagement, typeof(UserNotifyQueue));
        /// <summary>
        /// Set only by Start. It stays null until then, so the static Notify methods throw if
        /// called earlier.
        /// </summary>
        private static UserNotifyQueue ms_Singleton = null;
        /// <summary>
        /// Shared source of NotifyID values, incremented atomically by each new action. The first
        /// id is 1.
        /// </summary>
        private static long sIdCounter = 0L;

        /// <summary>
        /// Wakes an idle worker when work arrives or on Stop. As an AutoResetEvent, each Set
        /// releases a single waiting thread.
        /// </summary>
        protected AutoResetEvent m_WaitEvent;
        private List<Thread> m_WorkerThreads;
        private bool m_Stop;
        /// <summary>
        /// Holds only ids, in arrival order. An id can stay here after its action was superseded;
        /// the worker recognises it by its absence from pendingUserNotifies.
        /// </summary>
        private ConcurrentQueue<long> userNotifyQueue;
        /// <summary>
        /// Actions still due for delivery, by NotifyID. Removing an entry here is how a superseded
        /// action is cancelled.
        /// </summary>
        private Dictionary<long, UserNotifyAction> pendingUserNotifies;
        /// <summary>
        /// For each source entity, the latest pending action per action type name. It is used to
        /// find the action to supersede.
        /// </summary>
        private Dictionary<QualilifiedEntityID, Dictionary<string, UserNotifyAction>> userNotifyMap;
        private PerformanceCounter subscriptionCount;
        private PerformanceCounter pendingNotifiesCount;
        internal PerformanceCounter notifiesPerSecondCount;
        internal PerformanceCounter notifyDropsPerSecondCount;
        /// <summary>
        /// Pair forming an average: the count gets each action's queued milliseconds added, and the
        /// base is incremented once per action.
        /// </summary>
        internal PerformanceCounter averageQueueDurationCount;
        internal PerformanceCounter averageQueueDurationBase;
        /// <summary>
        /// Guards pendingUserNotifies and userNotifyMap, which are plain dictionaries shared by
        /// producers and all workers. Only the write lock is taken.
        /// </summary>
        private ReaderWriterLockSlim pendingUserNotifyLock = new ReaderWriterLockSlim();

        private UserNotifyQueue()
        {
            userNotifyQueue = new ConcurrentQueue<long>();
            pendingUserNotifies = new Dictionary<long, UserNotifyAction>();
            userNotifyMap = new Dictionary<QualilifiedEntityID, Dictionary<string, UserNotifyAction>>();
            m_Stop = false;
            m_WaitEvent = new AutoResetEvent(false);
            m_WorkerThreads = new List<Thread>();
            subscriptionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SubscriptionCount, false);
            pendingNotifiesCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.PendingNotifies, false);
            notifiesPerSecondCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.NotifiesPerSecond, false);
            notifyDropsPerSecondCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.NotifyDropsPerSecond, false);
            averageQueueDurationCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.AverageQueueDuration, false);
            averageQueueDurationBase = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.AverageQueueDurationBase, false);
        }

        /// <summary>
        /// Starts the worker threads. Each call adds more threads to m_WorkerThreads.
        /// </summary>
        private void _Start()
        {
            m_Stop = false;

            // One thread per three processors, rounded down with a minimum of one. For example, 8
            // processors give 2 threads, and 2 processors give 0, which is raised to 1.
            int threadCount = Environment.ProcessorCount / 3;
            if (threadCount <= 0)
            {
                threadCount = 1;
            }
            // A positive configured value replaces the computed count entirely.
            if (Properties.Settings.Default.UserNotificationThreads > 0)
            {
                threadCount = Properties.Settings.Default.UserNotificationThreads;
            }

            for (int i = 0; i < threadCount; i++)
            {
                Thread workerThread = new Thread(new ThreadStart(worker));
                workerThread.Name = "WCFPhoneNotifyManager.Worker" + i.ToString();
                workerThread.Start();
                m_WorkerThreads.Add(workerThread);
            }

            ClassTrace.Trace("Start", "Started with {0} threads. (ProcessorCount {1}, Configured UserNotificationThreads: {2})",
                threadCount, Environment.ProcessorCount, Properties.Settings.Default.UserNotificationThreads);
        }

        /// <summary>
        /// Replaces any earlier instance with a fresh, empty queue and starts its workers.
        /// </summary>
        public static void Start()
        {
            ClassTrace.Trace("Start", "Starting...");
            ms_Singleton = new UserNotifyQueue();
            ms_Singleton._Start();
        }

        /// <summary>
        /// Only sets the stop flag and wakes one waiting worker. It does not wait for the threads
        /// to end. Busy workers see the flag after they finish draining the queue.
        /// </summary>
        public static void Stop()
        {
            ClassTrace.Trace("Stop", "Stopping");
            if (ms_Singleton != null)
            {
                ms_Singleton.m_Stop = true;
                if (ms_Singleton.m_WaitEvent != null)
                {
                    ms_Singleton.m_WaitEvent.Set();
                }
            }
            ClassTrace.Trace("Stop", "Stop");
        }

        /// <summary>
        /// Producer side, called by the static Notify methods from any thread. Null actions are
        /// ignored.
        /// </summary>
        private void AddUserNotifyAction(UserNotifyAction action)
        {
            if (action == null)
            {
                return;
            }

            pendingUserNotifyLock.EnterWriteLock();
            try
            {
                // Actions are coalesced by runtime type name. For example, a status change and a
                // rich status change for the same entity both survive, but two status changes do
                // not.
                string actionKey = action.GetType().Name;
                Dictionary<string, UserNotifyAction> actionsOfEntity;
                if (userNotifyMap.TryGetValue(action.SourceEntity, out actionsOfEntity))
                {
                    UserNotifyAction supersededAction;
                    // Supersede: when actions 5 and 6 are both status changes for entity X, adding
                    // 6 removes 5 from the pending set. A worker later dequeues 5, finds nothing
                    // and skips it, then delivers 6. The drop counter records the discarded
                    // action.
                    if (actionsOfEntity.TryGetValue(actionKey, out supersededAction))
                    {
                        pendingUserNotifies.Remove(supersededAction.NotifyID);
                        notifyDropsPerSecondCount?.Increment();
                    }
                    actionsOfEntity[actionKey] = action;
                }
                else
                {
                    actionsOfEntity = new Dictionary<string, UserNotifyAction>();
                    actionsOfEntity[actionKey] = action;
                    userNotifyMap[action.SourceEntity] = actionsOfEntity;
                }
                pendingUserNotifies[action.NotifyID] = action;
                // Enqueued while the write lock is still held, so the id is only visible to
                // workers once its action is in pendingUserNotifies.
                userNotifyQueue.Enqueue(action.NotifyID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddUserNotifyAction", "({0}) failed:", action);
                ClassTrace.TraceException(ex, true);
            }
            finally
            {
                pendingUserNotifyLock.ExitWriteLock();
            }

            // Incremented once per added action. The worker decrements it once per dequeued id,
            // whether that id is delivered or skipped.
            pendingNotifiesCount?.Increment();
            ClassTrace.TraceInfo("AddUserNotifyAction", "({0}) done", action);
            m_WaitEvent.Set();
        }

        /// <summary>
        /// Worker loop. It waits while the queue is empty, then drains it. Each action is claimed
        /// under the lock and delivered outside it. The loop repeats until Stop sets m_Stop.
        /// </summary>
        private void worker()
        {
            do
            {
                try
                {
                    long notifyId;
                    // TryPeek only checks for work without taking it. The wait lasts up to 100,000
                    // ms, or less if AddUserNotifyAction or Stop sets the event, and then the loop
                    // drains whatever is present.
                    if (!userNotifyQueue.TryPeek(out notifyId))
                    {
                        m_WaitEvent.Reset();
                        m_WaitEvent.WaitOne(100000, false);
                    }

                    // Both average counters are zeroed on each wake, so the reported queue
                    // duration covers only the current drain pass.
                    if (averageQueueDurationCount != null)
                    {
                        averageQueueDurationCount.RawValue = 0L;
                    }
                    if (averageQueueDurationBase != null)
                    {
                        averageQueueDurationBase.RawValue = 0L;
                    }

                    while (userNotifyQueue.TryDequeue(out notifyId))
                    {
                        try
                        {
                            UserNotifyAction action = null;
                            pendingUserNotifyLock.EnterWriteLock();
                            try
                            {
                                // The id was superseded by a newer action of the same type and
                                // entity, so it is skipped. The counter is decremented here
                                // because continue jumps past the decrement at the end of the loop
                                // body.
                                if (!pendingUserNotifies.TryGetValue(notifyId, out action))
                                {
                                    ClassTrace.TraceVerbose("worker", "obsolet action skipped");
                                    pendingNotifiesCount?.Decrement();
                                    continue;
                                }

                                Dictionary<string, UserNotifyAction> actionsOfEntity;
                                if (userNotifyMap.TryGetValue(action.SourceEntity, out actionsOfEntity))
                                {
                                    // Claiming the action removes it from the entity map as well.
                                    // A change that arrives while this action is being delivered
                                    // then queues as a new action instead of cancelling this one.
                                    actionsOfEntity.Remove(action.GetType().Name);
                                }
                                pendingUserNotifies.Remove(notifyId);
                            }
                            catch
                            {
                                // If claiming fails, the id is dropped without delivery. The
                                // finally still releases the lock.
                                continue;
                            }
                            finally
                            {
                                pendingUserNotifyLock.ExitWriteLock();
                            }

                            // Runs without the lock held, so slow subscriber callbacks do not
                            // block producers or other workers.
                            action.ProcessAction();
                            // The stopwatch started when the action was constructed. The measured
                            // time therefore covers waiting in the queue plus delivery.
                            action.enqueueTime.Stop();
                            ClassTrace.TraceInfo("worker", "Action done: {0}, Pending actions: {1}, Queue Duration: {2}",
                                action, pendingUserNotifies.Count, action.enqueueTime.ElapsedMilliseconds);
                            averageQueueDurationCount?.IncrementBy(action.enqueueTime.ElapsedMilliseconds);
                            averageQueueDurationBase?.Increment();
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceError("worker", "Dequeue and process failed: {0}", ex.Message);
                            ClassTrace.TraceException(ex, true);
                        }
                        pendingNotifiesCount?.Decrement();
                    }
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("worker", "Error in Queue management: {0}", ex.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(ex, true);
                    }
                }
            }
            while (!m_Stop);

            // Re-signals the event on exit. Because an AutoResetEvent releases one waiter per Set,
            // this passes the wake-up from Stop on to the next idle worker, so every worker in
            // turn sees m_Stop.
            m_WaitEvent.Set();
            ClassTrace.TraceInfo("worker", "stopped");
        }

        /// <summary>
        /// The static Notify methods each build one action type and hand it to the singleton. The
        /// Deleted and Created flags pass through unchanged to the subscriber's TChangeInfo.
        /// </summary>
        public static void NotifyPhonebookChanged(TPBXPhonebookRichStatusEntry status, bool Deleted, bool Created)
        {
            ClassTrace.TraceInfo("NotifyPhonebookChanged", "(RichStatus:{0}, forward:{1}, voicemail:{2}, awayText:{3})",
                status.m_EntityID, status.m_bUnconditionalForwarding, status.m_bUnconditionalForwardingToVoiceMail, status.m_sAwayText, Created);
            ms_Singleton.AddUserNotifyAction(new PhonebookRichStatusNotifyAction(status, Deleted, Created));
        }

        public static void NotifyPhonebookChanged(TPBXPhonebookStatusEntry2 status, bool Deleted, bool Created)
        {
            ClassTrace.TraceInfo("NotifyPhonebookChanged", "(Status: {0},{1},{2})", status.m_EntityID, Deleted, Created);
            ms_Singleton.AddUserNotifyAction(new PhonebookStatusNotifyAction(status, Deleted, Created));
        }

        public static void NotifyPhonebookChanged(TPBXPhonebookUserEmailAddressData data, bool Deleted, bool Created)
        {
            ClassTrace.TraceInfo("NotifyPhonebookChanged", "(UserEMail: {0},{1},{2})", data.m_EntityID, Deleted, Created);
            ms_Singleton.AddUserNotifyAction(new PhonebookUserEMailAddressNotifyAction(data, Deleted, Created));
        }

        public static void NotifyChatUserIdChanged(TPBXPhonebookUserData data, bool Deleted = false, bool Created = false)
        {
            ClassTrace.TraceInfo("NotifyChatUserIdChanged", "(UserEMail: {0},{1},{2})", data.m_EntityID, Deleted, Created);
            ms_Singleton.AddUserNotifyAction(new PhonebookChatUserIdNotifyAction(data, Deleted, Created));
        }

        public static void NotifyPhonebookReload()
        {
            ClassTrace.TraceInfo("NotifyPhonebookReload", "()");
            ms_Singleton.AddUserNotifyAction(new PhonebookReloadNotifyAction());
        }

        /// <summary>
        /// Counts one successful callback to one subscriber, not one action.
        /// </summary>
        private static void CountNotify()
        {
            ms_Singleton.notifiesPerSecondCount?.Increment();
        }

        /// <summary>
        /// Base for queued notifications. It fixes each action's unique id, the source entity used
        /// as the coalescing key, and the start of its timing.
        /// </summary>
        internal abstract class UserNotifyAction : ChangeManager.NotifyAction
        {
            internal Stopwatch enqueueTime;

            internal long NotifyID { get; private set; }

            internal QualilifiedEntityID SourceEntity { get; private set; }

            protected UserNotifyAction(SubscriptionType eType, QualilifiedEntityID sourceEntity)
                : base(eType)
            {
                // Interlocked makes ids unique even when several threads create actions at once.
                NotifyID = Interlocked.Increment(ref sIdCounter);
                SourceEntity = sourceEntity;
                enqueueTime = new Stopwatch();
                enqueueTime.Start();
            }
        }

        /// <summary>
        /// Delivers a phonebook status entry to subscribers allowed to see the status of its
        /// entity.
        /// </summary>
        internal class PhonebookStatusNotifyAction : UserNotifyAction
        {
            private bool Deleted;
            private bool Created;
            private TPBXPhonebookStatusEntry2 status;
            /// <summary>
            /// Captured when the action is built, so subscribers receive the time the change was
            /// queued, not the time it was delivered.
            /// </summary>
            private DateTime Changed = DateTime.UtcNow;

            public PhonebookStatusNotifyAction(TPBXPhonebookStatusEntry2 status, bool Deleted, bool Created)
                : base(SubscriptionType.PhoneBook, status.m_EntityID)
            {
                this.status = status;
                this.Deleted = Deleted;
                this.Created = Created;
            }

            /// <summary>
            /// Calls each PhoneBook subscription in turn. related counts subscriptions that pass
            /// the permission filter, and notified counts those whose callback returned normally.
            /// </summary>
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> subscriptions = ChangeManager.GetSubscriptionList(m_eNotifyType);
                int notified = 0;
                int related = 0;
                foreach (Guid subscriptionId in subscriptions.Keys)
                {
                    try
                    {
                        Subscription subscription = subscriptions[subscriptionId];
                        // A subscription with a UserID is notified only if PhonebookManager allows
                        // that user to receive this entity's status. A subscription with a null
                        // UserID is notified unconditionally.
                        if (!ReferenceEquals(subscription.UserID, null) &&
                            !Server.PhonebookManager.PhonebookManager.IsUserAAllowedToReceivePhonebookStatusFromUserB(subscription.UserID, status.m_EntityID))
                        {
                            continue;
                        }
                        related++;
                        subscription.Callback.OnNotifyPhoneBookStatusChanged(new TChangeInfo(subscriptionId, 0, Changed, Deleted, Created), status);
                        ClassTrace.TraceVerbose("PhonebookStatusNotifyAction", "OnNotifyPhoneBookStatusChanged({0}, {1}) succeeded", m_eNotifyType, status.m_EntityID);
                        notified++;
                        CountNotify();
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        // Any failed callback removes the subscription. Aborted channels and
                        // disposed objects are logged quietly, since they mark subscribers that
                        // are gone.
                        ClassTrace.TraceInfo("PhonebookStatusNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (ObjectDisposedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookStatusNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (Exception ex)
                    {
                        // Other errors are logged as warnings, with the exception details included
                        // only when the info trace level is enabled.
                        ClassTrace.TraceWarning("PhonebookStatusNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                        if (ClassTrace.TraceSwitch.TraceInfo)
                        {
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }
                ClassTrace.TraceInfo("PhonebookStatusNotifyAction", "Notify status changed to {0}/{1} subscribers with status relation succeeded. Overall subscribers: {2}",
                    notified, related, subscriptions.Count);
            }
        }

        /// <summary>
        /// Delivers a user e-mail address change to every PhoneBook subscription, without the
        /// permission filter used for status.
        /// </summary>
        internal class PhonebookUserEMailAddressNotifyAction : UserNotifyAction
        {
            private bool Deleted;
            private bool Created;
            private TPBXPhonebookUserEmailAddressData data;
            private DateTime Changed = DateTime.UtcNow;

            /// <summary>
            /// The coalescing key here is data.m_cUserID, while the traces report data.m_EntityID.
            /// </summary>
            public PhonebookUserEMailAddressNotifyAction(TPBXPhonebookUserEmailAddressData data, bool Deleted, bool Created)
                : base(SubscriptionType.PhoneBook, data.m_cUserID)
            {
                this.data = data;
                this.Deleted = Deleted;
                this.Created = Created;
            }

            /// <summary>
            /// Same delivery and removal rules as the status action, except that every subscription
            /// is counted as related.
            /// </summary>
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> subscriptions = ChangeManager.GetSubscriptionList(m_eNotifyType);
                int notified = 0;
                foreach (Guid subscriptionId in subscriptions.Keys)
                {
                    try
                    {
                        subscriptions[subscriptionId].Callback.OnNotifyPhoneBookUserEmailAddressChanged(new TChangeInfo(subscriptionId, 0, Changed, Deleted, Created), data);
                        ClassTrace.TraceVerbose("PhonebookUserEMailAddressNotifyAction", "OnNotifyPhoneBookStatusChanged({0}, {1}) succeeded", m_eNotifyType, data.m_EntityID);
                        notified++;
                        CountNotify();
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookUserEMailAddressNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (ObjectDisposedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookUserEMailAddressNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceWarning("PhonebookUserEMailAddressNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                        if (ClassTrace.TraceSwitch.TraceInfo)
                        {
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }
                ClassTrace.TraceInfo("PhonebookUserEMailAddressNotifyAction", "Notify EUserMailAddress changed to {0}/{1} subscribers succeeded", notified, subscriptions.Count);
            }
        }

        /// <summary>
        /// Delivers a chat user id change to every PhoneBook subscription, keyed for coalescing by
        /// the user's m_EntityID.
        /// </summary>
        internal class PhonebookChatUserIdNotifyAction : UserNotifyAction
        {
            private readonly bool _deleted;
            private readonly bool _created;
            private readonly TPBXPhonebookUserData _data;
            private readonly DateTime _changed = DateTime.UtcNow;

            public PhonebookChatUserIdNotifyAction(TPBXPhonebookUserData data, bool deleted, bool created)
                : base(SubscriptionType.PhoneBook, data.m_EntityID)
            {
                _data = data;
                _deleted = deleted;
                _created = created;
            }

            /// <summary>
            /// Calls each PhoneBook subscription. Any failing one is removed under the same rules
            /// as the status action.
            /// </summary>
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> subscriptions = ChangeManager.GetSubscriptionList(m_eNotifyType);
                int notified = 0;
                foreach (Guid subscriptionId in subscriptions.Keys)
                {
                    try
                    {
                        subscriptions[subscriptionId].Callback.OnNotifyPhoneBookChatUserIdChanged(new TChangeInfo(subscriptionId, 0, _changed, _deleted, _created), _data);
                        ClassTrace.TraceVerbose("PhonebooChatUserIdNotifyAction", "PhonebooChatUserIdNotifyAction({0}, {1}) succeeded", m_eNotifyType, _data.m_EntityID);
                        notified++;
                        CountNotify();
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTrace.TraceVerbose("PhonebooChatUserIdNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (ObjectDisposedException)
                    {
                        ClassTrace.TraceVerbose("PhonebooChatUserIdNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceWarning("PhonebooChatUserIdNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                        if (ClassTrace.TraceSwitch.TraceInfo)
                        {
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }
                ClassTrace.TraceInfo("PhonebooChatUserIdNotifyAction", "Notify ChatUserId changed to {0}/{1} subscribers succeeded", notified, subscriptions.Count);
            }
        }

        /// <summary>
        /// Like PhonebookStatusNotifyAction, but for the rich status entry. Subscribers with a
        /// UserID are filtered by the same permission check.
        /// </summary>
        internal class PhonebookRichStatusNotifyAction : UserNotifyAction
        {
            private bool Deleted;
            private bool Created;
            private TPBXPhonebookRichStatusEntry status;
            private DateTime Changed = DateTime.UtcNow;

            public PhonebookRichStatusNotifyAction(TPBXPhonebookRichStatusEntry status, bool Deleted, bool Created)
                : base(SubscriptionType.PhoneBook, status.m_EntityID)
            {
                this.status = status;
                this.Deleted = Deleted;
                this.Created = Created;
            }

            /// <summary>
            /// Delivers with the same related and notified counting and the same subscription
            /// removal as the plain status action.
            /// </summary>
            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> subscriptions = ChangeManager.GetSubscriptionList(m_eNotifyType);
                int notified = 0;
                int related = 0;
                foreach (Guid subscriptionId in subscriptions.Keys)
                {
                    try
                    {
                        Subscription subscription = subscriptions[subscriptionId];
                        if (!ReferenceEquals(subscription.UserID, null) &&
                            !Server.PhonebookManager.PhonebookManager.IsUserAAllowedToReceivePhonebookStatusFromUserB(subscription.UserID, status.m_EntityID))
                        {
                            continue;
                        }
                        related++;
                        subscription.Callback.OnNotifyPhoneBookRichStatusChanged(new TChangeInfo(subscriptionId, 0, Changed, Deleted, Created), status);
                        ClassTrace.TraceVerbose("PhonebookRichStatusNotifyAction", "OnNotifyPhoneBookRichStatusChanged({0}, {1}) succeeded", m_eNotifyType, status.m_EntityID);
                        notified++;
                        CountNotify();
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookRichStatusNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (ObjectDisposedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookRichStatusNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceWarning("PhonebookRichStatusNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                        if (ClassTrace.TraceSwitch.TraceInfo)
                        {
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }
                ClassTrace.TraceInfo("PhonebookRichStatusNotifyAction", "Notify RichStatusChanged to {0}/{1} subscribers with status relation succeeded. Overall subscribers: {2}",
                    notified, related, subscriptions.Count);
            }
        }

        /// <summary>
        /// Tells every PhoneBook subscriber to reload the whole phonebook. It carries no entry
        /// data.
        /// </summary>
        internal class PhonebookReloadNotifyAction : UserNotifyAction
        {
            private DateTime Changed = DateTime.UtcNow;

            /// <summary>
            /// Every reload uses a newly constructed default QualilifiedEntityID as its source key.
            /// Pending reloads therefore replace each other only if that type treats default
            /// instances as equal.
            /// </summary>
            public PhonebookReloadNotifyAction()
                : base(SubscriptionType.PhoneBook, new QualilifiedEntityID())
            {
            }

            public override void ProcessAction()
            {
                Dictionary<Guid, Subscription> subscriptions = ChangeManager.GetSubscriptionList(m_eNotifyType);
                int notified = 0;
                foreach (Guid subscriptionId in subscriptions.Keys)
                {
                    try
                    {
                        // Sent with Deleted and Created both false, since a reload is not tied to
                        // a single entry.
                        subscriptions[subscriptionId].Callback.OnNotifyPhoneBookReload(new TChangeInfo(subscriptionId, 0, Changed, false, false));
                        ClassTrace.TraceVerbose("PhonebookReloadNotifyAction", "OnNotifyPhoneBookReload({0}) succeeded", m_eNotifyType);
                        notified++;
                        CountNotify();
                    }
                    catch (CommunicationObjectAbortedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookReloadNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (ObjectDisposedException)
                    {
                        ClassTrace.TraceVerbose("PhonebookReloadNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceWarning("PhonebookReloadNotifyAction", "Notify on Subscription failed Subscription will be removed");
                        ChangeManager.RemoveSubscription(m_eNotifyType, subscriptionId);
                        if (ClassTrace.TraceSwitch.TraceInfo)
                        {
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }
                ClassTrace.TraceInfo("PhonebookReloadNotifyAction", "Notify PhonebookReload to {0}/{1} subscribers succeeded", notified, subscriptions.Count);
            }
        }
    }
}

/*
 * Runs a per-site presence worker. Callers push action items into a synchronized queue with
 * AddAction or AddActionWithDelay, and one background thread, started by the constructor, drains
 * that queue and runs each item. If an item throws, the worker logs it and moves on to the next.
 * The class also keeps the site's presence contexts keyed by user ID under m_Mutex, and a
 * change-stamped device dictionary under its own lock that pollers read through GetUserDeviceList.
 * Expiry triggers go to a NotifyTimer. Stop ends the worker loop after the item in progress, and
 * Clear empties the timer, the queue and the contexts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxPresMgr.PresentityManagement.ActionItems;
using IpPbxPresMgr.SyncManagement;
using IpPbxPresMgrSubs;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxPresMgr.PresentityManagement
{
    internal class PresentitiySiteManager
    {
        #region Members

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Presence, typeof(PresentitiySiteManager));

        private PresenceManager m_PresenceManager;
        private Dictionary<int, PresentitiyContext> m_ContextList; // this contexts are always local to the site, either user or forwarding number
        /// <summary>
        /// Wakes the worker; AddAction, Stop and the delay timer's Elapsed handler set it.
        /// </summary>
        private AutoResetEvent m_WaitEvent;
        private Thread m_WorkerThread;
        /// <summary>
        /// The worker checks this between items; once it is true the loop ends, and items still
        /// queued stay unprocessed.
        /// </summary>
        private bool m_Stop;
        /// <summary>
        /// A non-generic Queue wrapped by Queue.Synchronized, so single Enqueue, Dequeue, Count and
        /// Clear calls are thread-safe without taking m_Mutex.
        /// </summary>
        private Queue m_Queue;
        private System.Timers.Timer m_EnqueueDelayTimer;
        /// <summary>
        /// True while a batch window is open. AddActionWithDelay starts the timer only when this is
        /// false, and the Elapsed handler resets it.
        /// </summary>
        private bool m_bDelayTimerIsRunning;
        private NotifyTimer m_NotifyTimer;

        int m_iSiteID;
        string m_FQDNMaster;
        string m_FQDNStandby;
        string m_SipRealm;

        /// <summary>
        /// ID of the Local Server Instance "Presence"
        /// </summary>
        Guid m_gSiteID;

        /// <summary>
        /// Keyed by device session ID and filled by AddDeviceSync and RemoveDeviceSync under a lock
        /// on this dictionary.
        /// </summary>
        Dictionary<string, TUserDevice> m_UserDevices;
        /// <summary>
        /// UTC time of the last add or remove in m_UserDevices, and DateTime.MinValue until the
        /// first change; GetUserDeviceList compares each caller's stamp against it.
        /// </summary>
        DateTime m_bLastReadOfUserDeviceList;

        /// <summary>
        /// Guards m_ContextList; the queue and the device dictionary use their own synchronization.
        /// </summary>
        private object m_Mutex = new object();

        private static PresentitiySiteManager ms_localSiteManager = null;
        /// <summary>
        /// GetUserDeviceList returns this shared empty list when nothing changed; every such caller
        /// gets the same instance, so it must not be added to.
        /// </summary>
        private static List<TUserDevice> ms_EmptyUserDeviceList = new List<TUserDevice>(0);

        internal static PresentitiySiteManager LocalPresentitySiteManager
        {
            get { return PresentitiySiteManager.ms_localSiteManager; }
            set { PresentitiySiteManager.ms_localSiteManager = value; }
        }

        #endregion

        #region Properties

        public int iSiteID
        {
            get
            {
                return m_iSiteID;
            }

            set
            {
                m_iSiteID = value;
            }
        }

        /// <summary>
        /// FQDN Name of the master carrier
        /// </summary>
        public string FQDNMaster
        {
            get
            {
                return m_FQDNMaster;
            }
            set
            {
                m_FQDNMaster = value;
            }
        }

        /// <summary>
        /// FQDN Name of the standby carrier
        /// </summary>
        public string FQDNStandby
        {
            get
            {
                return m_FQDNStandby;
            }
            set
            {
                m_FQDNStandby = value;
            }
        }

        /// <summary>
        /// SIP Realm of this Site
        /// </summary>
        public string SipRealm
        {
            get
            {
                return m_SipRealm;
            }

            set
            {
                m_SipRealm = value;
            }
        }

        #endregion

        #region Ctor
        // constructor
        public PresentitiySiteManager
            (PresenceManager presenceManager
            , Guid SiteID
            ) {
            m_PresenceManager = presenceManager;
            m_gSiteID = SiteID;

            // create a Synchronized Queue
            m_Queue = Queue.Synchronized(new Queue(500));

            m_Stop = false;
            m_WaitEvent = new AutoResetEvent(false);
            m_WorkerThread = null;

            m_FQDNMaster = String.Empty;
            m_FQDNStandby = String.Empty;
            m_SipRealm = String.Empty;
            m_iSiteID = 0;
            m_ContextList = new Dictionary<int, PresentitiyContext>();



            m_EnqueueDelayTimer = new System.Timers.Timer();
            m_EnqueueDelayTimer.Interval = 120; // we batch the enqueue operation for 120 ms
            m_EnqueueDelayTimer.AutoReset = false;
            m_EnqueueDelayTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_EnqueueDelayTimer_Elapsed);
            m_bDelayTimerIsRunning = false;

            // Session IDs that differ only in letter case map to the same device entry.
            m_UserDevices = new Dictionary<string, TUserDevice>(120, StringComparer.InvariantCultureIgnoreCase);
            m_bLastReadOfUserDeviceList = DateTime.MinValue;

            // NotifyTimer receives m_iSiteID as it stands here, which is 0 from the assignment
            // above.
            m_NotifyTimer = new NotifyTimer(m_iSiteID);

            // The worker thread starts inside the constructor, so its start trace logs site ID 0.
            Start();
        }
        #endregion

        /// <summary>
        /// Closes the batch window opened by AddActionWithDelay. It clears the flag so the next
        /// delayed enqueue starts a fresh 120 ms window, then wakes the worker to drain everything
        /// queued in the meantime.
        /// </summary>
        void m_EnqueueDelayTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_bDelayTimerIsRunning = false;
            m_WaitEvent.Set();
        }

        /// <summary>
        /// Expiry triggers bypass the action queue and go straight to the NotifyTimer.
        /// </summary>
        public void EnqueueNotifyTrigger(NotifyTrigger nTrigger)
        {
            if (m_NotifyTimer != null)
                m_NotifyTimer.AddTrigger(nTrigger);
        }

        internal PresenceManager PresenceManager
        {
            get { return m_PresenceManager; }
        }

        /// <summary>
        /// Fills the caller's dictionary, used as a set with each entity ID mapped to itself, with
        /// the IDs of all contexts. An ID already present is logged as a warning and skipped rather
        /// than throwing.
        /// </summary>
        internal void GetAllPresentityContextIds(Dictionary<QualilifiedEntityID, QualilifiedEntityID> list)
        {
            lock( this.m_Mutex)
            {
                foreach ( PresentitiyContext pc in this.m_ContextList.Values)
                {
                    QualilifiedEntityID qualId = pc.GetEntityID();
                    ClassTrace.TraceInfo("GetAllPresentityContextIds", "Add Context {0}", qualId);

                    if (list.ContainsKey(qualId))
                    {
                        ClassTrace.TraceWarning("GetAllPresentityContextIds", "Context {0} seems to duplicated", qualId);
                    }
                    else
                    {
                        list.Add(qualId, qualId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the user devices of all contexts
        /// </summary>
        /// <returns></returns>
        internal List<KeyValuePair<string, TUserDevice>> GetAllUserDevices()
        {
            // The list is built under m_Mutex but is a new object, so the caller can use it after
            // the lock is released.
            List<KeyValuePair<string, TUserDevice>> allDevices = new List<KeyValuePair<string, TUserDevice>>();
            lock (this.m_Mutex)
            {
                foreach (PresentitiyContext pc in this.m_ContextList.Values)
                {
                    allDevices.AddRange(pc.GetUserDevices());
                }
            }

            return allDevices;
        }

        internal void ResendUserStatus()
        {
            // Runs under m_Mutex, so Add, Get, Contains and Remove on other threads wait until
            // every context has resent.
            lock (this.m_Mutex)
            {
                foreach (PresentitiyContext pc in this.m_ContextList.Values)
                {
                    pc.ResendUserStatus();
                }
            }
        }
        #region functions
        /// <summary>
        /// add a new presentity context
        /// </summary>
        /// <param name="presentityManager">the presence manager that sets the address numbers of the context</param>
        /// <param name="context">the new context to add</param>
        public void Add(
            PresenceManager presentityManager,
            PresentitiyContext context
            ) {
            lock (m_Mutex) {
                // Duplicate user IDs are rejected with ArgumentException before anything changes,
                // so a failed Add leaves the list and the counter untouched.
                if (m_ContextList.ContainsKey(context.UserID) == true) {
                    throw new ArgumentException("Presentity Context is already existing");
                }
            

                // Registration, address numbers, back-reference, counter increment and the first
                // notify all happen under m_Mutex, so Contains and Get on other threads wait until
                // the context is fully set up.
                m_ContextList.Add(context.UserID, context);
                presentityManager.SetPresentityContextAdressNumbers(context);


                // Back-reference that publications use to reach EnqueueNotifyTrigger through the
                // context.
                context.PresentitiySiteManager = this;

                if (PresenceManager.ms_PresentityContextCounter != null)
                    PresenceManager.ms_PresentityContextCounter.Increment();

                // Each new context queues a notification at once.
                context.EnqueueNotify(true);
            }
            ClassTrace.TraceInfo("Add", "Presentity Context Added {0}", context.Name);
        }

        public bool Contains(int iUserID)
        {
            lock (m_Mutex)
            {
                return m_ContextList.ContainsKey(iUserID);
            }
        }

        /// <summary>
        /// Removing an unknown user ID does nothing.
        /// </summary>
        public void Remove(int UserID) {
            lock (m_Mutex) {
                m_ContextList.Remove(UserID);
            }
        }

        /// <summary>
        /// Throws ArgumentException instead of returning null for an unknown ID; call Contains
        /// first to avoid it. The message records this site ID and whether it is the local site.
        /// </summary>
        public PresentitiyContext Get(int UserID) {
            lock (m_Mutex) {
                if (m_ContextList.ContainsKey(UserID) == false) {
                    throw new ArgumentException(String.Format("Presentity Context not found.( SiteID: {0}, IsSiteLocal: {1}, UserID: {2})", this.iSiteID, LocalPresentitySiteManager.iSiteID == this.iSiteID, UserID));
                }
                return m_ContextList[UserID];
            }
        }

       
        /// <summary>
        /// Pending notify triggers and queued actions are dropped, not run.
        /// </summary>
        public void Clear() {
            lock (m_Mutex) {
                if (m_NotifyTimer != null)
                    m_NotifyTimer.Clear();
                m_Queue.Clear();
                m_ContextList.Clear();
            }
        }
        #endregion


        /// <summary>
        /// Collects the inter-site status of every context into one list and sends it to the given
        /// port as a single action through SyncMessageManager; nothing is sent when no context adds
        /// an entry.
        /// </summary>
        internal void SendInterSiteStatusOfAllUsersSync(int iPortID)
        {
            List<TRichUserStatus> tRichStatus = new List<TRichUserStatus>(this.m_ContextList.Count);
            foreach( var context in m_ContextList.Values)
            {
                context.AddInterSiteStatusToListSync(tRichStatus);
            }

            if ( tRichStatus.Count  > 0 )
            {
                SyncMessageManager.AddAction( new SendIntersiteStatusActionWCF(iPortID, tRichStatus.ToArray() ) );
            }
        }


        /// <summary>
        /// Stores the device under its session ID, replacing any entry with the same key, and moves
        /// the change stamp so the next poll of GetUserDeviceList sees a newer date.
        /// </summary>
        internal void AddDeviceSync(string sDeviceSessionID, int iUserID, UserDevice device)
        {
            lock (m_UserDevices)
            {
                m_bLastReadOfUserDeviceList = DateTime.UtcNow;
                m_UserDevices[sDeviceSessionID] = device.CreateTransportObject(iUserID);
            }
        }

        /// <summary>
        /// Removing an unknown session ID still moves the change stamp, so the next poll returns
        /// the full list again.
        /// </summary>
        internal void RemoveDeviceSync(string sDeviceSessionID)
        {
            lock (m_UserDevices)
            {
                m_bLastReadOfUserDeviceList = DateTime.UtcNow;
                m_UserDevices.Remove(sDeviceSessionID);
            }
        }

        /// <summary>
        /// Polling read in which the caller keeps dLastReadDate between calls. Example: a first
        /// call passing MinValue gets all devices and the stamp T; a later call passing T gets the
        /// shared empty list with bListUpdated false, until an add or remove moves the stamp past
        /// T.
        /// </summary>
        internal List<TUserDevice> GetUserDeviceList(ref DateTime dLastReadDate, out bool bListUpdated)
        {
            lock (m_UserDevices)
            {
                // The MinValue test lets a first poll get the list even before any change, when
                // the stamp is also MinValue and the < test alone would fail.
                if (dLastReadDate < m_bLastReadOfUserDeviceList || dLastReadDate == DateTime.MinValue)
                {
                    // list was updated
                    bListUpdated = true;
                    dLastReadDate = m_bLastReadOfUserDeviceList;
                    return new List<TUserDevice>(m_UserDevices.Values);
                }
                else
                {
                    bListUpdated = false;
                    return ms_EmptyUserDeviceList;
                }
            }
        }

        #region internal functions

        /// <summary>
        /// Only sets the flag and wakes the worker. It does not wait for the thread to end, and an
        /// action already running completes first.
        /// </summary>
        public void Stop()
        {
            ClassTrace.TraceInfo("Stop", "() (SiteId: {0})", iSiteID);
            m_Stop = true;
            m_WaitEvent.Set();
        }

        /// <summary>
        /// Creates a new worker thread on every call; the constructor already calls it once.
        /// </summary>
        public void Start()
        {
            ClassTrace.TraceInfo("Start", "() (SiteId: {0})", iSiteID);

            // create new thread and start
            m_Stop = false;
            m_WorkerThread = new Thread(new ThreadStart(worker));
            m_WorkerThread.Name = "PresentitiySiteManager.Worker";
            m_WorkerThread.SetApartmentState(ApartmentState.MTA);
            m_WorkerThread.Start();
        }

        /// <summary>
        /// Wakes the worker at once. The queue-length counter, when present, goes up here and down
        /// when the worker dequeues.
        /// </summary>
        internal void AddAction(SiteManagerActionItem action)
        {
            m_Queue.Enqueue(action);

            if (PresenceManager.ms_AllActivityQueueLengthCounter != null)
                PresenceManager.ms_AllActivityQueueLengthCounter.Increment();

            m_WaitEvent.Set();
        }

        /// <summary>
        /// Enqueues without waking the worker and opens a 120 ms batch window if none is open.
        /// Example: items added at 0, 40 and 100 ms start the timer once, and the worker drains all
        /// three when it fires near 120 ms, unless an AddAction or the wait timeout wakes it
        /// earlier.
        /// </summary>
        internal void AddActionWithDelay(SiteManagerActionItem action)
        {
            m_Queue.Enqueue(action);
            if (PresenceManager.ms_AllActivityQueueLengthCounter != null)
                PresenceManager.ms_AllActivityQueueLengthCounter.Increment();

            if (!m_bDelayTimerIsRunning)
            {
                m_bDelayTimerIsRunning = true;
                m_EnqueueDelayTimer.Start();
            }
        }
        #endregion

        #region Worker Thread
        /// <summary>
        /// Thread body that alternates between waiting on m_WaitEvent while the queue is empty and
        /// draining the queue, until it sees m_Stop.
        /// </summary>
        void worker()
        {
            ClassTrace.TraceInfo("worker", "starting (SiteId: {0})", iSiteID);
            do
            {
                try
                {
                    ClassTrace.TraceVerbose("worker", "outerloop (SiteId: {0})", iSiteID);
                    // if there is no element in the queue, we wait for some time unitl something
                    // happens
                    if (m_Queue.Count == 0 && !m_Stop)
                    {
                        // The wait is capped at 100000 ms; on timeout the loop simply checks the
                        // queue and m_Stop again.
                        ClassTrace.TraceVerbose("worker", "Start Waiting (SiteId: {0})", iSiteID);
                        // The auto-reset event keeps a Set that arrives after the Count check, so
                        // the wait returns at once and no wake-up (nor Stop) is lost.
                        m_WaitEvent.WaitOne(100000, false);
                        ClassTrace.TraceVerbose("worker", "Stop Waiting (SiteId: {0})", iSiteID);
                    }

                    // if there are elements: we make sure we process then either:
                    // 1. until all are processed or
                    // 2. until we should stop
                    while (m_Queue.Count > 0 && !m_Stop)
                    {
                        ClassTrace.TraceVerbose("worker", "innerloop: Queue size {0}, (SiteId: {1})", m_Queue.Count, m_iSiteID);

                        // grab one element
                        SiteManagerActionItem action = (SiteManagerActionItem)m_Queue.Dequeue();

                        // The counter goes down as soon as the item leaves the queue, whether or
                        // not the action then succeeds.
                        if (PresenceManager.ms_AllActivityQueueLengthCounter != null)
                            PresenceManager.ms_AllActivityQueueLengthCounter.Decrement();

                        // Each action is isolated: an exception is logged with its full trace and
                        // the loop goes on to the next item.
                        try
                        {
                            action.PerformAction();
                        }
                        catch (Exception e)
                        {
                            ClassTrace.TraceError("worker", "action failed: {0}, {1} (SiteId: {2})", action.ToString(), e.Message, m_iSiteID);
                            ClassTrace.TraceException(e, true);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures outside a single action are logged and the outer loop continues
                    // unless m_Stop is set; the stack trace is written only at verbose trace
                    // level.
                    ClassTrace.TraceError("worker", "Error in Queue management: {0} (SiteId: {1})", e.Message, m_iSiteID);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e, true);
                    }
                }
            } while (m_Stop == false);

            ClassTrace.TraceInfo("worker", "stopped (SiteId: {0})", iSiteID);
        }

        #endregion

    }
}

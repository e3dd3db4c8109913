/*
 * Runs CallEntryAction objects on one dedicated worker thread so callers can queue database work
 * for phone-call journals without waiting for it. A static singleton holds a synchronized queue,
 * an AutoResetEvent that wakes the worker, a shared DMPhoneCalls instance and two performance
 * counters. Start creates the singleton if needed, corrects the stored last phone-call ID and
 * starts the thread; AddAction enqueues and signals. Stop sets the stop flag, wakes the worker and
 * drops the singleton, so later AddAction calls are ignored. The worker drains the queue, isolates
 * failures per action and keeps the counters in step with how many actions each one completed.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using RenviLix.ChangeManagement.Detection.Partials;
using RenviLix.ChangeManagement;
using System.Collections.Generic;
using RenviLix.Server;
using Messages = RenviLix.Server.Messages;
using Monitoring = RenviLix.Server.Monitoring;
using RenviLix.WebSockets;
using IpPbx.Web.Model;
using System.Linq;

namespace RenviLix.Async
{
    /// <summary>
    /// Summary description for CallEntryManager.
    /// </summary>
    public class CallEntryManager
    {
        /// <summary>
        /// Shared with the action classes, which trace through CallEntryManager.ClassTrace.
        /// </summary>
        internal static STraceInfo ClassTrace = new STraceInfo(TraceModules.CallEntryManager, typeof(CallEntryManager));

        /// <summary>
        /// Null before Start and after Stop; AddAction silently drops actions in that state.
        /// </summary>
        private static CallEntryManager m_sSingleton = null;

        /// <summary>
        /// Read by the worker at the end of each loop pass; once set, the worker finishes the
        /// queued actions and exits.
        /// </summary>
        private bool m_Stop;
        private Queue m_Queue;
        /// <summary>
        /// One data manager shared by every action, used only from the worker thread.
        /// </summary>
        private DMPhoneCalls m_dm;

        /// <summary>
        /// 
        /// </summary>
        protected AutoResetEvent m_WaitEvent;
        private Thread m_WorkerThread;

        #region performance counter

        private PerformanceCounter pendingActionCount = null;
        private PerformanceCounter actionPerSecondCount = null;

        #endregion performance counter

        /// <summary>
        /// Start the worker thread
        /// </summary>
        public static void Start()
        {
            // An instance created by ResetStatic is reused, not replaced.
            if ( m_sSingleton == null )
            {
                m_sSingleton = new CallEntryManager();
            }
            // Runs before the worker starts, so no queued action executes until the stored ID has
            // been checked.
            CheckLastPhoneCallId();
            m_sSingleton._Start();
        }

        /// <summary>
        /// Reset the Singleton instance of <see cref="CallEntryManager"> to a new instance for unit testing.
        /// </summary>
        public static void ResetStatic()
        {
            m_sSingleton = new CallEntryManager();
        }

        /// <summary>
        /// Stop the worker thread if it is running
        /// </summary>
        public static void Stop()
        {
            ClassTrace.TraceInfo("Stop", "()");
            if ( m_sSingleton != null )
            {
                // The flag is set before signalling so the woken worker sees it. The worker still
                // processes everything left in the queue before leaving.
                m_sSingleton.m_Stop = true;
                m_sSingleton.m_WaitEvent.Set();
                m_sSingleton = null;
            }
        }

        /// <summary>
        /// Add a action to the queue.
        /// </summary>
        /// <param name="action"></param>
        internal static void AddAction( CallEntryAction action )
        {
            if ( action != null && m_sSingleton != null )
            {
                // Add actions are also registered in CallEntryAddAction's per-user map so the
                // first one dequeued can write the whole batch; this must happen before Enqueue.
                if ( action is CallEntryAddAction )
                {
                    CallEntryAddAction.RegisterCallEntryAddAction( (CallEntryAddAction) action );
                    Monitoring.SystemHealth.OnPhoneCall();
                }
                m_sSingleton.m_Queue.Enqueue( action );
                // Counts each queued action once; the worker subtracts again after processing.
                if ( m_sSingleton.pendingActionCount != null ) m_sSingleton.pendingActionCount.Increment();
                m_sSingleton.m_WaitEvent.Set();
            }
        }

        /// <summary>
        /// Check if the LastPhoneCallId in the database GlobalConfig table is higher than the LastPhoneCallId in the database UserPhoneCalls table.
        /// In this case update the value with the LastPhoneCallId increased by one.
        /// </summary>
        public static void CheckLastPhoneCallId()
        {
            try
            {
                // A value of 0 or less skips the whole check.
                int iLastPhoneCallId = new DMPhoneCalls().GetMaxPhoneCallId();
                if ( iLastPhoneCallId > 0 )
                {
                    // get the configured StandbyServer Type...
                    StandbyServerType eStandbyServerType;
                    bool bRedundancyAvailable;
                    string sRedundancyInterfaceName, sRedundancyPeerIp;
                    IFBManager.GetConfig( out eStandbyServerType, out bRedundancyAvailable, out sRedundancyInterfaceName, out sRedundancyPeerIp );

                    string sSection = "Server";
                    // A standby server of type CompatibleSource keeps its value under the
                    // StandbyServer section; every other type uses Server.
                    if ( eStandbyServerType == StandbyServerType.CompatibleSource ) sSection = "StandbyServer";

                    // read current LastPhoneCallId from GlobalConfig sDatabaseId=Server or =StandbyServer...
                    DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                    int iPhoneCallIdGlobalConfig = (int) dmGlobalConfig.ReadGlobalConfigItem( sSection, "GlobalConfig", "LastPhoneCallId", 0, false );

                    // update if iLastPhoneCallId is bigger...
                    if ( iLastPhoneCallId > iPhoneCallIdGlobalConfig )
                    {
                        dmGlobalConfig.WriteGlobalConfigItem( sSection, "GlobalConfig", "LastPhoneCallId", iLastPhoneCallId + 1 );
                        ClassTrace.Trace( "CheckLastPhoneCallId", "PhoneCallId set to {0} (from UserPhoneCalls table)", iLastPhoneCallId + 1 );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Errors are traced and swallowed, so Start still starts the worker when the check
                // fails.
                ClassTrace.TraceError( "CheckLastPhoneCallId", "Failed: {0}", ex.Message );
                ClassTrace.TraceException( ex, true );
            }
        }

        /// <summary>
        /// Create an instance of the CallEntrymanager
        /// </summary>
        public CallEntryManager()
        {
            try
            {
                InitializeQueue();
                m_Stop = false;
                m_dm = new DMPhoneCalls();
                m_WaitEvent = new AutoResetEvent( false );
                m_WorkerThread = null;
                pendingActionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.csxpbxCallEntryManagerPendingActions, false);
                actionPerSecondCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.csxpbxCallEntryManagerActionsPerSecond, false);
            }
            catch ( Exception ex )
            {
                // Failures are traced and rethrown, so the caller sees the exception and
                // m_sSingleton stays unassigned.
                ClassTrace.TraceError( "CallEntryManager", "Failed: " + ex.Message);
                ClassTrace.TraceException(ex, true );
                throw;
            }
        }

        private void InitializeQueue()
        {
            // In unit tesing with multiple threads there is death lock.
            // See PhoneCallsIsolate.UpdateThreadTest.UpdatesUserIpPbxPhoneCallServiceCalls
            if (m_Queue != null)
            {
                ClassTrace.TraceInfo(nameof(InitializeQueue), $"Queue reinitialized");
                m_Queue = null;
            }
            // Queue.Synchronized wraps the queue so Enqueue from callers and Dequeue on the worker
            // can run at the same time; 100 is only the initial capacity.
            m_Queue = System.Collections.Queue.Synchronized(new System.Collections.Queue(100));
            if (pendingActionCount != null) pendingActionCount.RawValue = 0;
        }

        private void _Start()
        {
            ClassTrace.TraceInfo( "_Start", "()" );
            m_Stop = false;
            m_WorkerThread = new Thread( new ThreadStart( worker ) );
            m_WorkerThread.Name = "CallEntryManager.Worker";
            m_WorkerThread.Start();
        }

        private void worker()
        {
            ClassTrace.TraceInfo( "loop", "starting" );
            CallEntryAction ceaAction;
            do
            {
                try
                {
                    // The worker only waits when there is nothing to do and no stop request;
                    // otherwise it goes straight to draining.
                    if ( m_Queue.Count == 0 && !m_Stop )
                    {
                        ClassTrace.TraceVerbose( "loop", "Start Waiting" );
                        // Reset clears a signal left by AddAction calls whose actions were already
                        // drained. The wait then ends on the next signal or after 100000 ms, and
                        // either way the queue is checked again.
                        m_WaitEvent.Reset();
                        m_WaitEvent.WaitOne( 100000, false );
                        ClassTrace.TraceVerbose( "loop", "Stop Waiting" );
                    }
                    while ( m_Queue.Count > 0 )
                    {
                        ClassTrace.TraceVerbose( "loop", "Queue size {0}", m_Queue.Count );

                        ceaAction = (CallEntryAction) m_Queue.Dequeue();

                        // A failing action is traced with its ToString and skipped; the counters
                        // below are still updated for it.
                        try
                        {
                            ((CallEntryAction) ceaAction).ProcessAction(m_dm);
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceError("loop", "action failed: {0}, {1}", ceaAction.ToString(), ex.Message);
                        }

                        // Example: an add action that drained three registered actions has
                        // DoneCount 3, so the pending counter drops by 3 and throughput rises by
                        // 3. The two queued siblings then return early with DoneCount 0 and change
                        // neither counter.
                        if (ceaAction is CallEntryAddAction)
                        {
                            // pending actions = pending actions minus actions processed
                            if (pendingActionCount != null) pendingActionCount.IncrementBy((-1) * ((CallEntryAddAction)ceaAction).DoneCount);
                            // actions per second = actions processed
                            if (actionPerSecondCount != null) actionPerSecondCount.IncrementBy(((CallEntryAddAction)ceaAction).DoneCount);
                        }
                        else
                        {
                            // pending actions = pending actions minus 1
                            if (pendingActionCount != null) pendingActionCount.Decrement();
                            // actions per second = actions processed
                            if (actionPerSecondCount != null) actionPerSecondCount.Increment();
                        }

                        ceaAction = null;
                    }
                }
                catch ( Exception ex )
                {
                    ClassTrace.TraceError( "loop", "Error in Queue management: {0}", ex.Message );
                    // Full exception details are written only at verbose trace level.
                    if ( ClassTrace.TraceSwitch.TraceVerbose )
                    {
                        ClassTrace.TraceException( ex, true );
                    }
                }
            }
            while ( ! m_Stop );
            ClassTrace.TraceInfo( "worker", "stopped" );
        }

    }
}

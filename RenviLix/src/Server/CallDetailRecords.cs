/*
 * Buffers call detail records handed in from any thread and writes them to the database on one
 * background thread, and once a day deletes records older than the configured retention.
 * AddCallDetailRecord enqueues on a synchronized queue and signals an AutoResetEvent. The worker
 * drains the queue in batches of MaxRecordsWrittenPerCall through CdrDataAdapter and updates two
 * performance counters. Start launches the worker, reads the last deletion time from global config
 * and arms the deletion timer; records added before Start stay queued until then. Each deletion
 * stores its time back in global config and re-arms the timer for about 02:00 the next day.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;
using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using CallDetailRecord = IpPbx.Configuration.Model.Entities.CallDetailRecord;

namespace RenviLix.Server
{
    /// <summary>
    /// Thread for processing call detail records
    /// </summary>
    public class CallDetailRecords
    {
        /// <summary>
        /// Upper bound on one batch. With 45 records queued, the worker writes batches of 20, 20
        /// and 5, each in one adapter call.
        /// </summary>
        private const int MaxRecordsWrittenPerCall = 20;

        /// <summary>
        /// Tracing
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.AMW_SERVER, typeof(CallDetailRecords));

        /// <summary>
        /// This singleton
        /// </summary>
        private static CallDetailRecords m_sSingleton = new CallDetailRecords();

        /// <summary>
        /// True to stop worker thread
        /// </summary>
        private bool _stop;

        /// <summary>
        /// Queue of call detail record objects to be processed
        /// </summary>
        private Queue _queue;
        /// <summary>
        /// Adapter to save CallDetailRecords
        /// </summary>
        private readonly CdrDataAdapter _cdrDataAdapter;

        /// <summary>
        /// Wait for event to be set
        /// </summary>
        protected AutoResetEvent WaitEvent;

        /// <summary>
        /// Worker thread
        /// </summary>
        private Thread _workerThread;
        /// <summary>
        /// Number of records queued but not yet written. AddCallDetailRecord raises it, each batch
        /// the worker takes lowers it, and InitializeQueue sets it to zero. Every use checks it for
        /// null.
        /// </summary>
        private readonly PerformanceCounter _pendingActionCount;
        /// <summary>
        /// Raised by the size of each batch taken from the queue.
        /// </summary>
        private readonly PerformanceCounter _actionPerSecondCount;

        /// <summary>
        /// A timer to delete call detail records
        /// </summary>
        private Timer _deleteTimer;
        /// <summary>
        /// Time of the last completed deletion, read from or written to the global config item
        /// LastCDRDeletion. It is DateTime.MinValue when it could not be read, which makes
        /// ScheduleNextCallDetailRecordDeletion plan a catch-up run.
        /// </summary>
        private DateTime _lastCdrDeletionDate;

        /// <summary>
        /// Start the call detail record thread
        /// </summary>
        public static void Start()
        {
            // Every static member works on this one instance, which is created by the static
            // initializer before any static call.
            m_sSingleton._Start();
        }

        /// <summary>
        /// Stop the call detail record thread
        /// </summary>
        public static void Stop()
        {
            ClassTrace.TraceInfo(nameof(Stop), "()");

            if (m_sSingleton != null)
            {
                // The worker looks at this flag only after the queue is empty, so records already
                // queued are still written before it exits.
                m_sSingleton._stop = true;
                // Wakes a waiting worker so it sees the flag at once instead of after up to 100
                // seconds. Stop returns without waiting for the thread to end.
                m_sSingleton.WaitEvent.Set();
            }
        }

        /// <summary>
        /// Add CallDetailRecord event to the queue The worker thread will wait until the queue is not empty then start processing.
        /// </summary>
        /// <param name="record">CallDetailRecord to add</param>
        internal static void AddCallDetailRecord(CallDetailRecord record)
        {
            // Null records are ignored and leave the counters untouched.
            if (record != null)
            {
                // The queue is a synchronized wrapper, so callers on any thread can enqueue while
                // the worker dequeues.
                m_sSingleton._queue.Enqueue(record);
                if (m_sSingleton._pendingActionCount != null)
                {
                    m_sSingleton._pendingActionCount.Increment();
                }
                // Wakes the worker if it is blocked in WaitOne.
                m_sSingleton.WaitEvent.Set();
            }
        }

        public CallDetailRecords()
        {
            // Runs before the counters are assigned, so at construction the counter reset finds
            // them null and is skipped.
            InitializeQueue();
            _stop = false;
            _cdrDataAdapter = new CdrDataAdapter();
            WaitEvent = new AutoResetEvent(false);
            _workerThread = null;
            _pendingActionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.PendingActionCdr, false);
            _actionPerSecondCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.ActionPerSecondCdr, false);
        }

        /// <summary>
        /// Replaces the queue with an empty synchronized one of initial capacity 100, discarding
        /// anything still queued. It also sets the pending counter back to zero when one exists.
        /// </summary>
        private void InitializeQueue()
        {
            if (_queue != null)
            {
                ClassTrace.TraceInfo(nameof(InitializeQueue), "Queue reinitialized");
                _queue = null;
            }
            _queue = Queue.Synchronized(new Queue(100));
            if (_pendingActionCount != null)
            {
                _pendingActionCount.RawValue = 0;
            }
        }

        /// <summary>
        /// Start the thread to process CallDetailRecords
        /// </summary>
        private void _Start()
        {
            ClassTrace.TraceInfo(nameof(_Start), "()");

            // Clearing the flag lets a new worker run after an earlier Stop.
            _stop = false;
            _workerThread = new Thread(worker);
            _workerThread.Name = "CallDetailRecords.Worker";
            _workerThread.Start();

            // Must be read before scheduling, because the schedule depends on whether a deletion
            // already ran today.
            _lastCdrDeletionDate = GetLastCallDetailRecordsDeletion();

            ScheduleNextCallDetailRecordDeletion();
        }

        /// <summary>
        /// Waits for new events to be queued then starts processing them
        /// </summary>
        private void worker()
        {
            ClassTrace.TraceInfo("loop", "starting");

            do
            {
                try
                {
                    // Waits only when there is nothing to do. A set stop flag skips the wait so
                    // the loop can end.
                    if ((_queue.Count == 0) && (!_stop))
                    {
                        ClassTrace.TraceVerbose("loop", "Start Waiting");
                        WaitEvent.Reset();
                        
                        // The wait is bounded to 100000 ms (100 seconds), so the queue is checked
                        // again at least that often even without a signal.
                        WaitEvent.WaitOne(100000, false);     // wait for a while (in ms)
                        ClassTrace.TraceVerbose("loop", "Stop Waiting");
                    }

                    // Drains the whole queue in batches before the stop flag is looked at again.
                    while (_queue.Count > 0)
                    {
                        ClassTrace.TraceVerbose("loop", "Queue size {0}", _queue.Count);

                        int recordsWritten = WriteRecordsToDatabase(MaxRecordsWrittenPerCall);

                        // The pending count drops by the batch size. For example, 45 pending and a
                        // batch of 20 leaves 25.
                        m_sSingleton._pendingActionCount?.IncrementBy(-1 * recordsWritten);
                        m_sSingleton._actionPerSecondCount?.IncrementBy(recordsWritten);
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged and the loop goes on, so the thread ends only
                    // through Stop.
                    ClassTrace.TraceError("loop", "Error in Queue management: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e);
                    }
                }
            } while (!_stop);

            ClassTrace.TraceInfo("worker", "stopped");
        }

        /// <summary>
        /// Dequeues up to count records and passes them to the adapter in one call. The result is
        /// the number dequeued, whether or not the write succeeded. A batch whose write throws is
        /// logged and not put back on the queue.
        /// </summary>
        private int WriteRecordsToDatabase(int count)
        {
            var records = new List<CallDetailRecord>();
            while (_queue.Count > 0 && records.Count < count)
            {
                records.Add(_queue.Dequeue() as CallDetailRecord);
            }
            try
            {
                _cdrDataAdapter.AddCallDetailRecord(records);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("loop", "writing cdr failed: {0}", e.Message);
            }
            return records.Count;
        }

        /// <summary>
        /// Sets the timer's first run and a one-day period. Example: at 15:30 with a deletion
        /// already done today, dueTime = today 00:00 + 1 day + 2 h − 15:30 = 10 h 30 min, so it
        /// fires at 02:00 tomorrow and daily after that.
        /// </summary>
        private void ScheduleNextCallDetailRecordDeletion()
        {
            TimeSpan dueTime;
            // schedule deleting records usually after the day change
            // because this thread was not running in the last night, delete now or in a few minutes to catch up
            if (_lastCdrDeletionDate < DateTime.Today)
            {
                // The last deletion was before today, including DateTime.MinValue when none was
                // recorded, so a catch-up run is set for 5 minutes from now.
                dueTime = TimeSpan.FromMinutes(5);
                ClassTrace.TraceInfo(nameof(ScheduleNextCallDetailRecordDeletion), $"Scheduling add hoc cdr deletion, {DateTime.Now + dueTime:HH:mm:ss zz dd-MM-yyyy}");
            }
            else // schedule for next day and 2 h to make sure it is an new day
            {
                dueTime = DateTime.Today + TimeSpan.FromDays(1) + TimeSpan.FromHours(2) - DateTime.Now;
                ClassTrace.TraceInfo(nameof(ScheduleNextCallDetailRecordDeletion), $"Scheduling normal cdr deletion, dueTime {DateTime.Now + dueTime:HH:mm:ss zz dd-MM-yyyy}");
            }

            if (_deleteTimer == null)
            {
                ClassTrace.TraceInfo(nameof(ScheduleNextCallDetailRecordDeletion), "CDR deletion timer created");
                // Created on the first call. Later calls only change its due time, so a single
                // timer exists.
                _deleteTimer = new Timer(DeleteCallDetailRecords, null, dueTime, TimeSpan.FromDays(1));
            }
            else
            {
                ClassTrace.TraceInfo(nameof(ScheduleNextCallDetailRecordDeletion), "CDR deletion timer changed");
                _deleteTimer.Change(dueTime, TimeSpan.FromDays(1));
            }
        }

        /// <summary>
        /// Timer callback. Deletes records dated before today minus the retention days, logs the
        /// count, stores the deletion time and re-arms the timer, then writes a change log entry.
        /// On an exception nothing is rescheduled, but the timer's one-day period still brings
        /// another attempt.
        /// </summary>
        private void DeleteCallDetailRecords(object state)
        {
            try
            {
                int retentionDays = GetCdrRetentionDays();
                // Example: a retention of 30 days deletes records dated before midnight 30 days
                // ago.
                int deleted = _cdrDataAdapter.DeleteCallDetailRecords(DateTime.Today - TimeSpan.FromDays(retentionDays));

                ClassTrace.TraceInfo(nameof(DeleteCallDetailRecords), $"Deleted {deleted} records");
                SEventLog.Log(SEventLog.IpPbxService.DcfSyncMangager, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.CdrDeletionSucceeded, deleted.ToString());

                // Storing DateTime.Now makes the following scheduling call see a deletion today
                // and pick 02:00 tomorrow.
                SetLastCallDetailRecordsDeletion(DateTime.Now);

                ScheduleNextCallDetailRecordDeletion();

                var changes = new ChangeManagement.Logging.ChangeLog("System") { CurrentName = "System", CurrentOwnerName = string.Empty };
                changes.Add(KindOfChange.DeletionCDR, deleted, $"Before: {DateTime.Today - TimeSpan.FromDays(retentionDays)}");
                changes.WriteChangeLog();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(DeleteCallDetailRecords), "DeleteCallDetailRecords failed: {0}", e.Message);
                SEventLog.Log(SEventLog.IpPbxService.DcfSyncMangager, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.DBMaintenanceFailed, e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e);
                }
            }
        }

        /// <summary>
        /// Loads the global config data set and uses its CDRRetentionDays only when exactly one row
        /// is present; in every other case it returns 7.
        /// </summary>
        private int GetCdrRetentionDays()
        {
            var db = new LanvaNex.Datamanager.DMGlobalConfig();
            var ds = new LanvaNex.Datamanager.DataSetGlobalConfig();
            db.fillDataSet(ref ds);

            if (ds.GlobalConfig.Count != 1)
            {
                // Give 7 days if we do not know and delete fewer records than keep all
                return 7;
            }

            return ds.GlobalConfig[0].CDRRetentionDays;
        }

        /// <summary>
        /// Reads LastCDRDeletion with DateTime.MinValue as the default. Any failure, including a
        /// value that does not cast to DateTime, also yields DateTime.MinValue.
        /// </summary>
        private DateTime GetLastCallDetailRecordsDeletion()
        {
            try
            {
                var db = new LanvaNex.Datamanager.DMGlobalConfig();
                var read = db.ReadGlobalConfigItem("CDS", "GlobalConfig", "LastCDRDeletion", DateTime.MinValue);
                var lastCdrDeletionDate = (DateTime)read;
                return lastCdrDeletionDate;
            }
            catch (Exception e)
            {
                ClassTrace.TraceExceptionVerbose(e);
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Persists the time and updates the in-memory copy used by the scheduler, so both agree
        /// before the next scheduling call.
        /// </summary>
        private void SetLastCallDetailRecordsDeletion(DateTime lastCdrDeletionDate)
        {
            var db = new LanvaNex.Datamanager.DMGlobalConfig();
            db.WriteGlobalConfigItem("CDS",
                                     "GlobalConfig",
                                     "LastCDRDeletion",
                                     lastCdrDeletionDate);

            _lastCdrDeletionDate = lastCdrDeletionDate;
        }
    }
}

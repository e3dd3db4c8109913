/*
 * Keeps a process-wide, lock-guarded cache of DataRows keyed by fresh Guids, grouped by the hash
 * code of each row's owning DataSet so a whole DataSet can be dropped at once. A caller adds a row
 * to get its Guid, reads it back through the indexer (which refreshes its timestamp), and calls
 * RemoveDataSet when done. A timer periodically runs RemoveOldEntries. That pass first backdates
 * the oldest DataSets when memory and row count are both high, then evicts DataSets whose rows
 * have all gone unread for the configured timeout. One static ReaderWriterLockSlim guards
 * singleton creation, both dictionaries and the active flag, while performance counters and
 * per-type counts track the cache size.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data;
using System.Timers;

using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Config;
using LanvaNex.Config;
using LoadSettingsSync = LanvaNex.Config.LoadSettingsSync;

using IpPbx.Configuration.Model.Entities;
using SWConfigDataSharedLib.Exceptions;


namespace LanvaNex.Datamanager
{
    /// <summary>
    /// small temporary DataRow Cache 
    /// </summary>
    public class DataRowStore
    {
        /// <summary>
        /// CompareTo orders entries by createdAt, the time of the last Add or indexer read. It
        /// casts o, so it throws for any other type.
        /// </summary>
        public class DataRowEntry : IComparable
        {
            public Guid id;
            public DataRow dataRow;
            public DateTime createdAt;
            /// <summary>
            /// Key into _dataSetList; rows of the same DataSet carry the same value.
            /// </summary>
            public int DataSetHashCode;
            public int CompareTo(object o)
            {
                return this.createdAt.CompareTo(((DataRowEntry)o).createdAt);
            }
        }
        public class DataSetEntry
        {
            public int Hash { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Refreshed on each Add to this DataSet and used as the sort key for memory-pressure
            /// aging.
            /// </summary>
            public DateTime CreatedAt { get; set; }
            public Dictionary<Guid, DataRowEntry> DataRowList { get; set; } = new Dictionary<Guid, DataRowEntry>();
        }
        private System.Timers.Timer timerGarbageCollection;
        private TimeSpan oldTimeSpan;
        private TimeSpan agingTimeSpan;
        private PerformanceCounter RowCacheDelta;
        private PerformanceCounter RowCacheCount;
        private static DataRowStore _store;
        /// <summary>
        /// Set while a timer-driven RemoveOldEntries pass runs, so a later tick returns instead of
        /// overlapping it.
        /// </summary>
        private bool active = false;
        private bool shutdown = false;
        public static DataRowStore Instance
        {
            get
            {
                if (_store == null)
                {
                    // Guard access to avoid 2 instances
                    m_sRWLock.EnterWriteLock();
                    try
                    {
                        // The second null check inside the write lock stops two threads that both
                        // saw null from each creating an instance.
                        if (_store == null)
                            _store = new DataRowStore();
                    }
                    finally
                    {
                        m_sRWLock.ExitWriteLock();
                    }
                }
                return _store;
            }
        }

        private static ReaderWriterLockSlim m_sRWLock = new ReaderWriterLockSlim();

        private static STraceInfo TraceInfo = new STraceInfo(TraceModules.Datastore, typeof(DataRowStore));
        /// <summary>
        /// Number of DataSets currently cached, per DataSet type name. It goes up when a new
        /// DataSet group is created and down when one is removed.
        /// </summary>
        private ConcurrentDictionary<string, RowStoreTelemetryEntry> _typeCounts = new ConcurrentDictionary<string, RowStoreTelemetryEntry>();

        /// <summary>
        /// Every cached row by its Guid. The same DataRowEntry objects also sit in their
        /// DataSetEntry.DataRowList.
        /// </summary>
        private Dictionary<Guid, DataRowEntry> _entryList = new Dictionary<Guid, DataRowEntry>();

        private Dictionary<int, DataSetEntry> _dataSetList = new Dictionary<int, DataSetEntry>();

        private DataRowStore()
        {

            // create performance counters first, so we can immediately add an instance.
            RowCacheDelta = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.DataRowCacheDelta, false);
            RowCacheCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.DataRowCacheCount, false);

            var settings = LoadSettingsSync.GetSettings();
            timerGarbageCollection = new System.Timers.Timer(settings.GarbageCheckIntervalMS);

            oldTimeSpan = new TimeSpan(0, 0, settings.DBDataSetTimeOutMinutes, 0, 0);
            // Example: with DBDataSetTimeOutMinutes = 30, rows unread for 30 minutes become
            // eligible for eviction, and aged entries are backdated by 40 minutes.
            agingTimeSpan = new TimeSpan(0, 0, settings.DBDataSetTimeOutMinutes + 10, 0, 0);
            timerGarbageCollection.Elapsed += new ElapsedEventHandler(timerGarbageCollection_Elapsed);
            // The timer starts during construction, so the first Instance access also starts
            // periodic cleanup.
            timerGarbageCollection.Enabled = true;
            TraceInfo.TraceInfo(String.Format("The Row Datastore has been started. Interval: {0} ms TimeOut: {1} min.", timerGarbageCollection.Interval, settings.DBDataSetTimeOutMinutes));
        }

        public bool Shutdown { set
            {
                shutdown = value;
                // Disabling the timer stops new passes. A pass already running checks shutdown
                // inside its loops and stops early.
                if (shutdown)
                    timerGarbageCollection.Enabled = false;
            } }

        public ICollection<RowStoreTelemetryEntry> GetTelemetryDataTypeCounts()
        {
            return _typeCounts.Values.ToList();
        }

        public long GetTelemetryDataRowCount()
        {
            return RowCacheCount.RawValue;
        }
        public DataRowEntry this[Guid key]
        {
            get
            {
                // An empty Guid is rejected as a caller error. Any other unknown key is reported
                // as an expired entry through SDBConcurrencyException.
                if (key.Equals(Guid.Empty))
                    throw new UserDbException(UserDbException.Err.writeDbTableItemError, "Trying to get row from row cache by using empty Guid.");
                m_sRWLock.EnterReadLock();
                try
                {
                    DataRowEntry item;
                    if (_entryList.TryGetValue(key, out item))
                    {
                        // Reading refreshes the timestamp, so a DataSet with any recently read row
                        // survives RemoveOldEntries.
                        item.createdAt = DateTime.Now;
                        return item;
                    }
                }
                finally
                {
                    m_sRWLock.ExitReadLock();
                }
                throw new SDBConcurrencyException("Data consistency ticket timed out. Refresh the configuration item before proceed changes.", true);
            }
        }


        /// <summary>
        /// Adds a row entry to the cache. The dataset owning the DataRow is cached. Whole graph is removed.
        /// </summary>
        /// <param name="rowValue">DataRow</param>
        /// <returns>id to identifies the origin Dataset of this rowValue.</returns>
        public Guid Add(DataRow rowValue)
        {
            // All rows of one DataSet object get the same hash and so share one DataSetEntry. A
            // row whose table has no DataSet throws here.
            int hashValue = rowValue.Table.DataSet.GetHashCode();

            DataRowEntry entry = new DataRowEntry()
            {
                createdAt = DateTime.Now,
                dataRow = rowValue,
                id = System.Guid.NewGuid(),
                DataSetHashCode = hashValue
            };

            m_sRWLock.EnterWriteLock();
            try
            {
                if (!_entryList.ContainsKey(entry.id))
                {
                    RowCacheCount?.Increment();
                    RowCacheDelta?.Increment();
					
                }

                _entryList[entry.id] = entry;

                DataSetEntry datasetEntry;
                // The first row from a DataSet creates its group and counts one more DataSet of
                // that type in _typeCounts.
                if (!_dataSetList.TryGetValue(entry.DataSetHashCode, out datasetEntry))
                {
                    datasetEntry = new DataSetEntry();
                    _dataSetList[entry.DataSetHashCode] = datasetEntry;
                    datasetEntry.Hash = hashValue;
                    datasetEntry.Name = rowValue.Table.DataSet.GetType().Name;
                    if (_typeCounts.TryGetValue(datasetEntry.Name, out var e))
                        e.TotalValue++;
                    else
                        _typeCounts[datasetEntry.Name] = new RowStoreTelemetryEntry() { Name = datasetEntry.Name, TotalValue = 1 };
                    TraceInfo.TraceInfo("Add", "Dataset: {0}", datasetEntry.Name);
                }
                datasetEntry.DataRowList[entry.id] = entry;
                // Refreshing CreatedAt on every Add makes memory-pressure aging treat this DataSet
                // as recently used.
                datasetEntry.CreatedAt = DateTime.Now;
            }
            finally
            {
                m_sRWLock.ExitWriteLock();
            }

            return entry.id;
        }


        public bool Contains(Guid key)
        {
            m_sRWLock.EnterReadLock();
            try
            {
                return _entryList.ContainsKey(key);
            }
            finally
            {
                m_sRWLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Clear DataSet for this DataRow. The DataRows references the DataSet parent. A clear clears the whole graph.
        /// </summary>
        /// <param name="key">DataRow to clear</param>
        public void RemoveDataSet(Guid key)
        {
            // Empty or unknown keys are ignored, so a second call for the same key does nothing.
            if (key.Equals(Guid.Empty))
                return;

            m_sRWLock.EnterWriteLock();
            try
            {
                DataRowEntry dataRowEntry;
                if (!_entryList.TryGetValue(key, out dataRowEntry))
                {
                    return;
                }

                var ds = dataRowEntry.dataRow.Table.DataSet;
                // Clear empties every table of the DataSet, so all rows cached from it become
                // unusable together; this is why the whole group is dropped.
                ds.Clear();
                dataRowEntry.dataRow = null;

                DataSetEntry entry;
                // Without a group, only the given key is removed from the cache.
                if (!_dataSetList.TryGetValue(dataRowEntry.DataSetHashCode, out entry))
                {
                    if (_entryList.Remove(key))

                        RowCacheCount?.Decrement();
                    return;
                }

                // Clear DataSet
                foreach (DataRowEntry dr in entry.DataRowList.Values)
                {
                    // Counters are decremented only for rows actually removed, so rows already
                    // taken out by RemoveRow are not counted twice.
                    if (_entryList.Remove(dr.id))
                        RowCacheCount?.Decrement();
                    dr.dataRow = null;
                }
                entry.DataRowList.Clear();

                // Remove
                if (_dataSetList.Remove(dataRowEntry.DataSetHashCode))
                {
                    if (_typeCounts.TryGetValue(entry.Name, out var e))
                        e.TotalValue--;
                }

            }
            catch (Exception ex)
            {
                // Failures are traced rather than thrown, and the finally block still releases the
                // write lock.
                TraceInfo.TraceWarning(nameof(RemoveDataSet), "Clear DataSet failed: " + ex.Message);
            }
            finally
            {
                m_sRWLock.ExitWriteLock();
            }

        }

        /// <summary>
        /// Clear DataSet for this DataRow. The DataRows references the DataSet parent. A clear clears the whole graph.
        /// </summary>
        /// <param name="hashKey">DataRow to clear</param>
        /// <returns>Removed rows</returns>
        private bool RemoveDataSet(int hashKey, out int rows)
        {
            rows = 0;

            m_sRWLock.EnterWriteLock();
            try
            {
                DataSetEntry entry;
                if (!_dataSetList.TryGetValue(hashKey, out entry))
                {
                    return false;
                }

                // Gather
                rows = entry.DataRowList.Count;

                // Clear DataSet
                foreach (DataRowEntry dr in entry.DataRowList.Values)
                {
                    if (_entryList.Remove(dr.id))
                        RowCacheCount?.Decrement();
                    dr.dataRow = null;
                }
                entry.DataRowList.Clear();

                // Remove
                if (_dataSetList.Remove(hashKey))
                {
                    if (_typeCounts.TryGetValue(entry.Name, out var e))
                        e.TotalValue--;
                }

            }
            catch (Exception ex)
            {
                TraceInfo.TraceWarning(nameof(RemoveDataSet), "Clear DataSet failed: " + ex.Message);
            }
            finally
            {
                m_sRWLock.ExitWriteLock();
            }
            return true;
        }

        private void RemoveRow(Guid key)
        {
            m_sRWLock.EnterWriteLock();
            try
            {
                if (_entryList.Remove(key))
                    RowCacheCount?.Decrement();
            }
            finally
            {
                m_sRWLock.ExitWriteLock();
            }
        }


        /// <summary>
        /// Remove all entries that are older then the specified timespan in minutes
        /// </summary>
        public void RemoveOldEntries()
        {
            try
            {
                if (shutdown)
                    return;
                TraceInfo.TraceInfo(nameof(RemoveOldEntries), "invoked");
                // Aging runs first and outside the read lock, so DataSets it backdates are evicted
                // by this same pass.
                AgingOnMemoryPressure(300000, 90000); // 300 MB Memory, 90.000 Rows
                DateTime now = DateTime.Now;
                HashSet<int> oldGroups = new HashSet<int>();

                // ReaderWriterLockSlim does not allow taking the write lock while the read lock is
                // held. The scan therefore only collects work, and the removals below take the
                // write lock afterwards, one call at a time.
                m_sRWLock.EnterReadLock();
                int totalRows = 0;
                int totalDataSets = 0;
                List<Guid> removeEntries = new List<Guid>();
                try
                {
                    foreach (DataRowEntry item in _entryList.Values)
                    {
                        // A DataSet becomes a candidate once any of its attached rows is older
                        // than oldTimeSpan.
                        if (item.dataRow != null && item.dataRow.RowState != DataRowState.Detached &&  now.Subtract(item.createdAt) >= oldTimeSpan)
                            oldGroups.Add(item.DataSetHashCode);

                        // Rows whose DataRow was cleared or detached are removed one by one,
                        // without touching their group.
                        if (item.dataRow == null || item.dataRow.RowState == DataRowState.Detached)
                        {
                            item.dataRow = null;
                            removeEntries.Add(item.id);
                        }

                        if (shutdown)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    m_sRWLock.ExitReadLock();
                }
                removeEntries.ForEach(RemoveRow);

                foreach (int hash in oldGroups)
                {
                    try
                    {
                        DataSetEntry entry;
                        bool found;
                        DateTime dataSetCreatedAt = DateTime.MinValue;
                        m_sRWLock.EnterReadLock();
                        try
                        {
                            found = _dataSetList.TryGetValue(hash, out entry);
                            if (found)
                            {
                                // Finds the newest access time in the group. Example with a
                                // 30-minute timeout: rows read 45 and 10 minutes ago give a newest
                                // time of 10 minutes, so the DataSet stays.
                                foreach (DataRowEntry item in entry.DataRowList.Values)
                                {
                                    dataSetCreatedAt = dataSetCreatedAt < item.createdAt ? item.createdAt : dataSetCreatedAt;
                                }
                            }
                        }
                        finally
                        {
                            m_sRWLock.ExitReadLock();
                        }
                        if (found)
                        {

                            if (now.Subtract(dataSetCreatedAt) >= oldTimeSpan)
                            {
                                int rows;
                                // RemoveDataSet takes the write lock itself, which is why the read
                                // lock above is released first.
                                if (RemoveDataSet(entry.Hash, out rows))
                                {
                                    totalRows += rows;
                                    totalDataSets++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.TraceError(nameof(RemoveOldEntries), $"Remove on Dictionary failed:");
                        TraceInfo.TraceException(ex);
                    }
                    if (shutdown)
                    {
                        break;
                    }
                }
                // The totals in this trace line are read without taking the lock.
                TraceInfo.TraceInfo(nameof(RemoveOldEntries), $"RemoveOldEntries() done Rows: {totalRows}/{_entryList.Count} DataSets: {totalDataSets}/{_dataSetList.Count}");
                Trace.Flush();
            }
            catch (Exception ex)
            {
                TraceInfo.TraceException(ex, true);
                Trace.Flush();
            }
            finally
            {
                // Clears active even when the pass ended with an exception.
                active = false;
            }
        }

        public string GetVerbose()
        {
            StringBuilder sb = new StringBuilder();
            m_sRWLock.EnterReadLock();
            try
            {
                _dataSetList.Values.ToList().ForEach(x =>
                {
                    // The type name comes from the group's first row. A group with no rows, or
                    // whose first row was cleared, prints an empty name.
                    sb.AppendLine($"{x.DataRowList.Values.FirstOrDefault()?.dataRow?.Table.DataSet.GetType().Name} with {x.DataRowList.Count} rows");
                });

            }
            finally
            {
                m_sRWLock.ExitReadLock();
            }
            return sb.ToString();
        }

        public void Clear()
        {
            // Keys are copied first because RemoveDataSet removes entries from _dataSetList during
            // the loop.
            foreach (int hash in _dataSetList.Keys.ToList())
            {
                RemoveDataSet(hash, out _);
            }
        }

        void AgingOnMemoryPressure(int MemoryThreshold, int RowCacheThreshold)
        {
            try
            {
                // private memory, where else is the memory of the datarows
                long privateMemoryBytes = System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
                // Integer division gives whole kilobytes, so a MemoryThreshold of 300000 means
                // roughly 300 MB.
                decimal memSize = privateMemoryBytes / 1024; //64bit private (datarow) memory in KB.
                var deleteDataSets = new List<DataSetEntry>();
                if (memSize > MemoryThreshold)
                {
                    int entryCount = 0;
                    int RowsTobeDeleted = 0;
                    m_sRWLock.EnterReadLock();
                    try
                    {
                        entryCount = _entryList.Count;
                        // Example: 100000 cached rows against a threshold of 90000 leaves 10000
                        // rows to drop. DataSets are taken oldest CreatedAt first, so groups of
                        // 6000 and 5000 rows are both selected (10000, then 4000, then -1000), and
                        // the rest are left alone.
                        if(entryCount > RowCacheThreshold) // 90.000 Rows
                        {
                            RowsTobeDeleted = entryCount - RowCacheThreshold;
                            TraceInfo.Trace("RemoveOldEntries", $"Starting aging on row cache because of memory pressure. Remove {RowsTobeDeleted} rows.");
                            var orderedDataSets = _dataSetList.Values.OrderBy(x => x.CreatedAt).ToList();
                            orderedDataSets.ForEach(x =>
                            {
                                if (RowsTobeDeleted <= 0)
                                    return;
                                deleteDataSets.Add(x);
                                RowsTobeDeleted -= x.DataRowList.Count;
                            });
                        }
                        else
                        {                 
                            TraceInfo.Trace("RemoveOldEntries", $"Current Private: ({memSize} KB). Current {entryCount} rows.");
                        }
                        var now = DateTime.Now;
                        // Selected DataSets are not removed here. Backdating their timestamps by
                        // agingTimeSpan makes the scan that follows in RemoveOldEntries treat them
                        // as expired.
                        deleteDataSets.ForEach(x =>
                        {
                            x.CreatedAt = now - agingTimeSpan;
                            foreach (var row in x.DataRowList.Values)
                            {
                                // Rows are backdated from midnight of today rather than from now,
                                // which puts them at least agingTimeSpan in the past.
                                row.createdAt = now.Date - agingTimeSpan;
                            }
                            TraceInfo.Trace(nameof(AgingOnMemoryPressure), $"Age {x.Name} with {x.DataRowList.Count} rows");
                        });
                    }
                    finally
                    {
                        m_sRWLock.ExitReadLock();
                      
                    }
                }
                else
                {
                    TraceInfo.Trace("RemoveOldEntries", "Private Memory Size {0} KB", memSize);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TraceException(ex);
            }

        }

        private void timerGarbageCollection_Elapsed(object sender, ElapsedEventArgs e)
        {
            /* run synchronously to avoid multiple threads
             * running concurrently 
             */
            if (shutdown)
                return;
            // The check and set of active happen under the write lock, so two overlapping timer
            // ticks cannot both start a pass; the second one returns immediately.
            m_sRWLock.EnterWriteLock();
            try
            {
                if (active)
                    return;

                active = true;
            }
            finally
            {
                m_sRWLock.ExitWriteLock();
            }

            RemoveOldEntries();

            m_sRWLock.EnterWriteLock();
            try
            {
                active = false;
            }
            finally
            {
                m_sRWLock.ExitWriteLock();
            }
        }
    }
}

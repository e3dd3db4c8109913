/*
 * Tracks chunked file uploads by job id and stores each upload either in the database or in the
 * file system, depending on its category. CreateJob registers a job and raises a shared
 * active-upload counter. Callers fetch the job with GetJob and feed it through AddChunk until a
 * chunk marked completed, then Commit it, or Cancel it instead. A one-minute timer pass, restarted
 * only after the previous pass ends, cancels idle jobs, drops jobs that are finished and committed
 * or cancelled, and on the active master deletes stored data that nothing claims. List access
 * locks the single manager instance, while AddChunk, Cancel, CheckTimeout and CanBeRemoved lock
 * the job itself.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;

using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.File;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using System.Timers;

namespace RenviLix.Server
{
    /// <summary>
    /// Upload functionality for fileupload to database
    /// </summary>
    public class FileUploadManager
    {
        /// <summary>
        /// Holds the state shared by both storage kinds. Cancel and CheckTimeout return early when
        /// m_Finished or m_Cancelled is already set, so they decrement the manager's active counter
        /// at most once and never after completion.
        /// </summary>
        public abstract class UploadJob
        {
            protected Guid m_JobID;
            protected bool m_FirstChunk = true;
            /// <summary>
            /// Initialised at construction, so an upload that never receives a chunk still times
            /// out.
            /// </summary>
            protected System.DateTime m_LastAccess = System.DateTime.Now;
            protected bool m_Cancelled = false;
            protected bool m_Finished = false;
            protected bool m_Commited = false;
            public abstract void AddChunk(int Offset, byte[] data, bool completed);
            public abstract void DeleteFileData();
            #region Properties
            public abstract FileDataLocation FileDataLocation { get; }
            public abstract int FileSize { get; }
            #endregion

            #region Constructor
            public UploadJob(Guid JobID)
            {
                m_JobID = JobID;
            }
            #endregion

            #region Timeout Handling
            public void CheckTimeout()
            {
                lock (this)
                {
                    if (m_Finished)
                        return;
                    if (m_Cancelled)
                        return;
                    // A job last touched at time t is cancelled by the first timer pass after t
                    // plus UploadTimeout; with a 300-second setting, that is five minutes.
                    if (m_LastAccess + FileUploadManager.UploadTimeout < System.DateTime.Now)
                    {
                        try
                        {
                            FileUploadManager.ClassTrace.TraceWarning("CheckTimeout", "Job with ID {0} has timed out", m_JobID);
                            // If DeleteFileData throws, m_Cancelled stays unset and the counter
                            // unchanged, so the next timer pass tries again.
                            DeleteFileData();
                            Interlocked.Decrement(ref FileUploadManager.ms_Singleton.m_NumActiveTransactions);
                            m_Cancelled = true;
                        }
                        catch (Exception exc)
                        {
                            FileUploadManager.ClassTrace.TraceWarning("CheckTimeout", "Canceling Job Failed: {0}", exc.Message);
                            if (FileUploadManager.ClassTrace.TraceSwitch.TraceVerbose)
                                FileUploadManager.ClassTrace.TraceException(exc);
                        }
                    }
                }
            }
            #endregion

            #region Cancel
            /// <summary>
            /// Sets the flag without taking the lock; CanBeRemoved reads it.
            /// </summary>
            public void Commit()
            {
                this.m_Commited = true;
            }
            public void Cancel()
            {
                lock (this)
                {
                    if (m_Finished)
                        return;
                    if (m_Cancelled)
                        return;
                    try
                    {
                        FileUploadManager.ClassTrace.TraceInfo("Cancel", "Job with ID {0} will be canceled by user", m_JobID);
                        DeleteFileData();
                        Interlocked.Decrement(ref FileUploadManager.ms_Singleton.m_NumActiveTransactions);
                        m_Cancelled = true;
                    }
                    catch (Exception exc)
                    {
                        FileUploadManager.ClassTrace.TraceWarning("Cancel", "Canceling Job Failed: {0}", exc.Message);
                        if (FileUploadManager.ClassTrace.TraceSwitch.TraceVerbose)
                            FileUploadManager.ClassTrace.TraceException(exc);
                    }
                }
            }
            /// <summary>
            /// A job that is finished but not committed is kept, and CheckTimeout ignores finished
            /// jobs, so only Commit lets such a job leave the list.
            /// </summary>
            public bool CanBeRemoved()
            {
                lock (this)
                {
                    if (m_Finished && m_Commited)
                        return true;
                    if (m_Cancelled)
                        return true;
                    return false;
                }
            }
            #endregion
        }
        public class DatabaseUploadJob : UploadJob
        {
            private DMFiles m_dmFiles;
            /// <summary>
            /// Static and shared by all database jobs: after one failure is written to the event
            /// log, later failures are not logged until some database job adds a chunk
            /// successfully.
            /// </summary>
            private static bool ms_EventlogWritten = false;

            public DatabaseUploadJob(Guid JobID)
                : base(JobID)
            {
                this.m_dmFiles = new DMFiles();
            }

            public override void AddChunk(int Offset, byte[] data, bool completed)
            {
                try
                {
                    lock (this)
                    {
                        // A cancelled or timed-out job rejects further chunks with
                        // STimeoutException, which passes through the SqlException handler
                        // unchanged.
                        if (this.m_Cancelled)
                            throw new STimeoutException(false, SMessageResources.FileUploadCancled);

                        FileUploadManager.ClassTrace.TraceInfo("AddChunk", "{0},{1},{2}", Offset, m_JobID, completed);

                        m_LastAccess = System.DateTime.Now;

                        // The first call creates the stored record even when data is empty; later
                        // chunks are appended at Offset, and later empty chunks are ignored.
                        if (m_FirstChunk)
                        {
                            m_dmFiles.CreateFileData(m_JobID, data);
                            m_FirstChunk = false;
                        }
                        else
                            if (data.Length > 0)
                            m_dmFiles.AppendChunkToFileData(m_JobID, Offset, data);

                        m_LastAccess = System.DateTime.Now;

                        if (completed)
                        {
                            // Marking the record valid is what lets FileSize return a size; until
                            // then FileSize throws.
                            m_dmFiles.SetFileDataValidFlag(m_JobID, true);
                            m_Finished = true;
                            Interlocked.Decrement(ref FileUploadManager.ms_Singleton.m_NumActiveTransactions);
                        }
                        m_LastAccess = System.DateTime.Now;
                    }
                    ms_EventlogWritten = false;
                }
                catch (SqlException exc)
                {
                    // On a database error the stored data is deleted and the error is rethrown
                    // wrapped in UserDbException. The job is not marked cancelled, so it stays
                    // counted as active until it times out or is cancelled.
                    m_dmFiles.DeleteFileData(m_JobID);

                    if (!ms_EventlogWritten)
                        SWConfigDataSharedLib.Tracing.SEventLog.Log(SWConfigDataSharedLib.Tracing.SEventLog.IpPbxService.WSConfigDataStore,
                        System.Diagnostics.EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.FileDBUploadError, exc.Message);
                    ms_EventlogWritten = true;

                    throw new UserDbException(exc);
                }
            }

            public override void DeleteFileData()
            {
                m_dmFiles.DeleteFileData(m_JobID);
            }

            #region Properties
            public override FileDataLocation FileDataLocation
            {
                get
                {
                    return FileDataLocation.Database;
                }
            }
            public override int FileSize
            {
                get
                {
                    // Throws when the record is missing or not marked valid, which is the case
                    // until AddChunk receives a completed chunk.
                    DataSetFiles.FileDataInfoRow fdit = this.m_dmFiles.GetFileDataInfoRow(m_JobID);
                    if (fdit == null)
                        throw new SArgumentException(SMessageResources.FileDataInvalidId);
                    if (!fdit.Valid)
                        throw new SArgumentException(SMessageResources.FileUploadCancled);
                    return fdit.FileSize;
                }
            }
            #endregion
        }
        public class FileSystemUploadJob : UploadJob
        {
            private FileDataManager m_dmFiles;
            /// <summary>
            /// Static and shared by all file system jobs; only a successful non-empty chunk resets
            /// it, so empty chunks do not re-enable event logging.
            /// </summary>
            private static bool ms_EventlogWritten = false;

            public FileSystemUploadJob(Guid JobID)
                : base(JobID)
            {
                this.m_dmFiles = new FileDataManager(JobID);
            }

            public override void AddChunk(int Offset, byte[] data, bool completed)
            {
                try
                {
                    lock (this)
                    {
                        if (this.m_Cancelled)
                            throw new STimeoutException(false, SMessageResources.FileUploadCancled);

                        FileUploadManager.ClassTrace.TraceInfo("AddChunk", "{0},{1},{2}", Offset, m_JobID, completed);

                        m_LastAccess = System.DateTime.Now;

                        // Unlike the database job, this job has no first-chunk step: an empty
                        // chunk writes nothing, and each non-empty chunk is written at Offset.
                        if (data.Length > 0)
                            m_dmFiles.WriteChunk(Offset, data);

                        m_LastAccess = System.DateTime.Now;

                        if (completed)
                        {
                            // No valid flag is set here; completion is tracked only by m_Finished.
                            m_Finished = true;
                            Interlocked.Decrement(ref FileUploadManager.ms_Singleton.m_NumActiveTransactions);
                        }
                        m_LastAccess = System.DateTime.Now;
                    }
                    if (data.Length > 0)
                        ms_EventlogWritten = false;
                }
                catch (System.IO.IOException exc)
                {
                    // I/O errors delete the file data, write to the event log once until a later
                    // success, and rethrow the original exception.
                    this.DeleteFileData();
                    FileUploadManager.ClassTrace.TraceWarning("AddChunk", "Failed with:");
                    FileUploadManager.ClassTrace.TraceException(exc);

                    if (!ms_EventlogWritten)
                        SEventLog.Log(SEventLog.IpPbxService.WSConfigDataStore,
                            System.Diagnostics.EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.FileFSUploadError, exc.Message);
                    ms_EventlogWritten = true;

                    throw;
                }
                catch (System.UnauthorizedAccessException exc)
                {
                    // Access errors are handled the same way as I/O errors.
                    this.DeleteFileData();
                    FileUploadManager.ClassTrace.TraceWarning("AddChunk", "Failed with:");
                    FileUploadManager.ClassTrace.TraceException(exc);

                    if (!ms_EventlogWritten)
                        SEventLog.Log(SEventLog.IpPbxService.WSConfigDataStore,
                            System.Diagnostics.EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.FileFSUploadError, exc.Message);
                    ms_EventlogWritten = true;

                    throw;
                }
                catch (Exception exc)
                {
                    // Any other exception, including the STimeoutException raised for a cancelled
                    // job, also deletes the file data but writes no event log entry.
                    this.DeleteFileData();
                    FileUploadManager.ClassTrace.TraceWarning("AddChunk", "Failed with: (no eventlog)");
                    FileUploadManager.ClassTrace.TraceException(exc);
                    throw;
                }
            }

            public override void DeleteFileData()
            {
                m_dmFiles.DeleteFileData();
            }

            #region Properties
            public override FileDataLocation FileDataLocation
            {
                get
                {
                    return FileDataLocation.FileSystem;
                }
            }
            public override int FileSize
            {
                get
                {
                    return this.m_dmFiles.GetFileSize();
                }
            }
            #endregion
        }

        // Class Trace
        private static STraceInfo ClassTrace
            = new STraceInfo(TraceModules.FileFetcher, typeof(FileUploadManager));

        #region Members
        /// <summary>
        /// Keyed by job id; entries are added only by CreateJob and removed only by the timer pass.
        /// </summary>
        private Dictionary<Guid, UploadJob> m_JobList;

        /// <summary>
        /// Created when the class is first used; because the constructor enables the timer, passes
        /// begin then, even before Start is called.
        /// </summary>
        private static FileUploadManager ms_Singleton = new FileUploadManager();

        /// <summary>
        /// Read once from the settings in seconds, so a value of 300 gives five minutes; later
        /// changes to the setting do not affect it.
        /// </summary>
        private static TimeSpan UploadTimeout = new TimeSpan(0, 0, LoadSettingsSync.GetWSLibSettings().FileUploadTimeoutInSeconds);

        private System.Timers.Timer timerControl;
        #endregion

        /// <summary>
        /// Counts uploads that are neither completed nor cancelled; it is changed through
        /// Interlocked and read with Interlocked.Read, so the 64-bit value is read whole.
        /// </summary>
        private long m_NumActiveTransactions;

        #region Constructo
        private FileUploadManager()
        {
            m_JobList = new Dictionary<Guid, UploadJob>(100);

            timerControl = new System.Timers.Timer();
            timerControl.Interval = 60000; // one minute in milliseconds
            timerControl.Enabled = true;
            timerControl.Elapsed += new ElapsedEventHandler(timerControl_Elapsed);
            // With AutoReset off the timer fires once per Start. The handler calls Start at its
            // end, so passes never overlap and each begins a minute after the previous one ends.
            timerControl.AutoReset = false;

            m_NumActiveTransactions = 0;
        }

        private void timerControl_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                ClassTrace.TraceInfo("timerControl_Elapsed", "Start");

                Guid[] aIds;
                Guid[] aAbandonedIds;
                DMFiles dmFile = new DMFiles();
                // Snapshots the ids under the lock so the loop can run while CreateJob adds jobs;
                // the abandoned ids are read in the same step.
                lock (this)
                {
                    aIds = new Guid[m_JobList.Keys.Count];
                    m_JobList.Keys.CopyTo(aIds, 0);
                    aAbandonedIds = dmFile.GetAbandonedFileDataIds();
                }
                foreach (Guid id in aIds)
                {
                    // Job lookup and the later ContainsKey checks take the lock, as CreateJob may
                    // be changing the dictionary; the cleanup steps run outside it.
                    UploadJob job;
                    lock (this)
                    {
                        // Entries are removed only further down in this loop, so every id in the
                        // snapshot is still present here.
                        job = m_JobList[id];
                    }
                    job.CheckTimeout();
                    if (job.CanBeRemoved())
                    {
                        lock (this)
                        {
                            m_JobList.Remove(id);
                        }
                        ClassTrace.TraceInfo("timerControl_Elapsed", "Job removed: {0}", id);
                    }
                }
                // Orphaned stored data is removed only on the active master, and ids that are
                // still listed are skipped so uploads in progress keep their data.
                if (IFBManager.bIsActiveMaster)
                {
                    foreach (Guid gDataId in aAbandonedIds)
                    {
                        if (!IsJobListed(gDataId))
                        {
                            ClassTrace.TraceInfo("timerControl_Elapsed", "Abandoned FileData {0} will be removed", gDataId);
                            // Passes a cutoff twelve minutes before now (the TimeSpan arguments
                            // are hours, minutes, seconds) and traces the count that is returned.
                            int iCount = dmFile.DeleteFileData(gDataId, System.DateTime.Now.Subtract(new TimeSpan(0, 12, 0)));
                            ClassTrace.TraceVerbose("timerControl_Elapsed", "Abandoned FileData removed={0}", iCount);
                        }
                    }
                    // Deletes files on disk whose id has no database record with a file system
                    // location and no listed job.
                    Guid[] aFSIds = FileDataManager.GetAllFileDataIDs();
                    {
                        Dictionary<Guid, Guid> dAllDatabaseIds = dmFile.GetAllFileDataIDs(FileDataLocation.FileSystem);
                        foreach (Guid gDataId in aFSIds)
                        {
                            if (!dAllDatabaseIds.ContainsKey(gDataId) && !IsJobListed(gDataId))
                            {
                                ClassTrace.TraceInfo("timerControl_Elapsed", "Abandoned FileData {0} will be removed from FS", gDataId);
                                FileDataManager copy = new FileDataManager(gDataId);
                                copy.DeleteFileData();
                                ClassTrace.TraceVerbose("timerControl_Elapsed", "Abandoned FileData removed={0}", true);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceWarning("timerControl_Elapsed", "Failed: {0}", exc.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                    ClassTrace.TraceException(exc);
            }

            // Runs whether or not the pass failed, so the next pass is always scheduled.
            this.timerControl.Start();
            ClassTrace.TraceInfo("timerControl_Elapsed", "done");
        }

        private bool IsJobListed(Guid id)
        {
            lock (this)
            {
                return m_JobList.ContainsKey(id);
            }
        }
        #endregion

        #region Start Stop ...
        /// <summary>
        /// Starts the pass timer again and loads the file data manager configuration.
        /// </summary>
        public static void Start()
        {
            FileUploadManager.ms_Singleton.timerControl.Start();
            FileDataManager.LoadFileDataManagerConfig();
            ClassTrace.TraceInfo("Start", "()");
        }
        public static void Stop()
        {
            FileUploadManager.ms_Singleton.timerControl.Stop();
            ClassTrace.TraceInfo("Stop", "()");
        }
        /// <summary>
        /// True while at least one created job has not completed, been cancelled or timed out.
        /// </summary>
        public static bool HasPendingChnages()
        {
            return Interlocked.Read(ref FileUploadManager.ms_Singleton.m_NumActiveTransactions) > 0; 
        }
        #endregion

        #region Creato Jobs
        /// <summary>
        /// The category decides where the upload is stored. A duplicate JobID makes Dictionary.Add
        /// throw before the increment, so the counter stays unchanged.
        /// </summary>
        public static void CreateJob(Guid JobID, string Category)
        {
            lock (ms_Singleton)
            {
                ClassTrace.TraceInfo("CreateJob", "({0},{1})", JobID, Category);
                // The active count is incremented once the job is in the list; the jobs decrement
                // it when they end.
                if (FileDataManager.IsResponsibleForCategory(Category))
                    FileUploadManager.ms_Singleton.m_JobList.Add(JobID, new FileSystemUploadJob(JobID));
                else
                    FileUploadManager.ms_Singleton.m_JobList.Add(JobID, new DatabaseUploadJob(JobID));
                Interlocked.Increment(ref FileUploadManager.ms_Singleton.m_NumActiveTransactions);
            }
        }
        /// <summary>
        /// An unknown id, including one already removed after cancellation, timeout or commit, is
        /// reported as a cancelled upload through STimeoutException.
        /// </summary>
        public static UploadJob GetJob(Guid JobID)
        {
            lock (ms_Singleton)
            {
                if (!FileUploadManager.ms_Singleton.m_JobList.ContainsKey(JobID))
                    throw new STimeoutException(false, SMessageResources.FileUploadCancled);
                return FileUploadManager.ms_Singleton.m_JobList[JobID];
            }
        }
        #endregion
    }
}

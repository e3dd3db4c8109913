/*
 * Keeps one shared link to a single registered remote fax server, and holds the fax job state
 * machine that checks job control actions before they are sent to it. Job actions are first
 * checked against the state table and written to the database under the shared lock. Job actions
 * that remain open, channel actions and setting-change notices are then queued. One background
 * worker thread drains that queue and invokes the registered callback. If a callback call fails,
 * the registration is dropped, so later notices are discarded until the server registers again.
 * Channel status values are kept in memory only, in a dictionary guarded by a reader/writer lock.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix;
using RenviLix.Transport;
using RenviLix.WebServices.Interfaces;

using RenviLix.Transport.FaxServerConfig;


namespace RenviLix.Server
{
    /// <summary>
    /// This Class manages all connections and actions to and from a configured Fax Server.
    /// It is a singleton.
    /// </summary>
    public class FaxServerManager
    {
        /// <summary>
        /// Trace source shared by the manager and its nested notify classes, which reach it through
        /// FaxServerManager.ClassTrace.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.MOD_FAXSRVMGR, typeof(FaxServerManager));
        /// <summary>
        /// Created once when the type is initialised; every public static member works through this
        /// instance.
        /// </summary>
        private static FaxServerManager ms_Singleton = new FaxServerManager();
        /// <summary>
        /// One monitor shared by registration changes, the database job updates, lock changes,
        /// callback invocation and worker start/stop; Monitor is reentrant, so nested locking on
        /// the same thread does not deadlock.
        /// </summary>
        private static object ms_MutexObj = new object();
        private DMGlobalConfig m_DMGlobalConfig;
        private DMFaxJob m_DMFaxJob;

        /// <summary>
        /// Maps each current job status to the actions allowed in that status and the status each
        /// action leads to; it is filled once in the constructor and only read afterwards.
        /// </summary>
        private Dictionary<EFaxJobStatus, CFaxJobState> m_colFaxControlStateTable;

        private string m_sLastRegistredFaxServerHost;
        /// <summary>
        /// A null callback means no fax server is registered; notifyFaxServer then drops
        /// notifications silently.
        /// </summary>
        private IFaxFacadeCallback faxFacadeCallback;
        /// <summary>
        /// Starts from values persisted in global config, so GetServerInfo can answer before any
        /// server has registered in this process.
        /// </summary>
        private TFaxServerInfo faxServerInfo;
        /// <summary>
        /// Pending work for the worker thread; enqueue and dequeue lock on the queue object itself,
        /// not on ms_MutexObj.
        /// </summary>
        private Queue<FaxServerNotify> m_NotifyQueue;
        /// <summary>
        /// Starts as true so no worker runs until something is queued or Start is called; _Start
        /// clears it and Stop sets it.
        /// </summary>
        private bool m_Stop;
        /// <summary>
        /// Wakes the worker early when work is queued or a stop is requested; otherwise the worker
        /// times out after 100 seconds.
        /// </summary>
        protected AutoResetEvent m_WaitEvent;
        private Thread m_WorkerThread;
        /// <summary>
        /// Latest status per channel ID, as reported through SetFaxChannelStatus; it is never
        /// persisted.
        /// </summary>
        private Dictionary<int, TFaxChannelStatusEnum.TFaxChannelStatusEntry> faxChannelStatusList;
        private ReaderWriterLockSlim faxChannelStatusLock;


        private FaxServerManager()
        {
            m_DMGlobalConfig = new DMGlobalConfig();
            m_DMFaxJob = new DMFaxJob();
            m_sLastRegistredFaxServerHost = (string)m_DMGlobalConfig.ReadGlobalConfigItem(
                "Server", "FaxServer", "LastRegisteredFaxServer", "127.0.0.1", false);
            faxServerInfo = new TFaxServerInfo
            {
                Host = m_sLastRegistredFaxServerHost,
                StringVersion = (string)m_DMGlobalConfig.ReadGlobalConfigItem(
                    "Server", "FaxServer", "LastFaxServerVersionStr", "", false),
            };
            Version lastRegFaxServerVersion;
            // The stored version string is written by RegisterFaxServer as Major.Minor.0.Build;
            // e.g. build 1234 of 8.30 is stored as "8.30.0.1234". If parsing fails, the version
            // fields keep their default values.
            if (Version.TryParse((string)m_DMGlobalConfig.ReadGlobalConfigItem(
                "Server", "FaxServer", "LastFaxServerVersion", "8.30.0.0", false), out lastRegFaxServerVersion))
            {
                faxServerInfo.MajorVersion = (uint)lastRegFaxServerVersion.Major;
                faxServerInfo.MinorVersion = (uint)lastRegFaxServerVersion.Minor;
                // The fourth Version component (Revision) carries the build number; the third
                // component is written as 0 and ignored when read back, so "8.30.0.1234" gives
                // BuildNumber 1234.
                faxServerInfo.BuildNumber = (uint)lastRegFaxServerVersion.Revision;
            }

            m_NotifyQueue = new Queue<FaxServerNotify>();
            m_Stop = true;
            m_WaitEvent = new AutoResetEvent(false);

            // Every CFaxJobState already allows Resend→New, Retry→Preparing, Close→Closed and
            // Dismiss→RetryDeletePending; the AddAction calls below add only the state-specific
            // Delete, Start and Keep actions. Adding an action that a state already has throws,
            // because AddAction uses Dictionary.Add.
            m_colFaxControlStateTable = new Dictionary<EFaxJobStatus, CFaxJobState>(16);
            faxChannelStatusList = new Dictionary<int, TFaxChannelStatusEnum.TFaxChannelStatusEntry>();
            faxChannelStatusLock = new ReaderWriterLockSlim();

            // Initial Jobcreation Status is none of those defined
            // only subsequent jobstates like:

            // Job created
            CFaxJobState StatusNone = new CFaxJobState(EFaxJobStatus.none);
            // Delete in most states only moves the job to DeletePending, so the server can still
            // finish it; only Closed, Waiting, Killed and RetryDeletePending go straight to
            // Deleted, which removes the row.
            StatusNone.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.none, StatusNone);

            // Job enqueued and new
            CFaxJobState StatusNew = new CFaxJobState(EFaxJobStatus.faxjobNew);
            StatusNew.AddAction(EFaxJobControlAction.faxjobControlStart, EFaxJobStatus.faxjobRunning);
            StatusNew.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobNew, StatusNew);

            // Job's scheduled (retry)
            CFaxJobState StatusScheduled = new CFaxJobState(EFaxJobStatus.faxjobScheduled);
            StatusScheduled.AddAction(EFaxJobControlAction.faxjobControlStart, EFaxJobStatus.faxjobRunning);
            StatusScheduled.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobScheduled, StatusScheduled);

            //Job's running
            CFaxJobState StatusRunning = new CFaxJobState(EFaxJobStatus.faxjobRunning);
            // Keep on a running job sends it back to New, and this path does not reset TotalTries;
            // Keep from Preparing, Receiving, Waiting or RetryDeletePending goes to Scheduled and
            // does reset it.
            StatusRunning.AddAction(EFaxJobControlAction.faxjobControlKeep, EFaxJobStatus.faxjobNew);
            StatusRunning.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobRunning, StatusRunning);

            // Job in send state
            CFaxJobState StatusSending = new CFaxJobState(EFaxJobStatus.faxjobSending);
            StatusSending.AddAction(EFaxJobControlAction.faxjobControlStart, EFaxJobStatus.faxjobRunning);
            StatusSending.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobSending, StatusSending);

            // Job's completed
            CFaxJobState StatusDone = new CFaxJobState(EFaxJobStatus.faxjobDone);
            StatusDone.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobDone, StatusDone);

            // Job's failed
            CFaxJobState StatusFailed = new CFaxJobState(EFaxJobStatus.faxjobFailed);
            StatusFailed.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobFailed, StatusFailed);

            // Job's closed
            CFaxJobState StatusClosed = new CFaxJobState(EFaxJobStatus.faxjobClosed);
            StatusClosed.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeleted);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobClosed, StatusClosed);

            // Job's partialy failed
            CFaxJobState StatusPartialyFailed = new CFaxJobState(EFaxJobStatus.faxjobPartiallydone);
            StatusPartialyFailed.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobPartiallydone, StatusPartialyFailed);

            // Job in preparation state
            CFaxJobState StatusPrep = new CFaxJobState(EFaxJobStatus.faxjobPreparing);
            StatusPrep.AddAction(EFaxJobControlAction.faxjobControlKeep, EFaxJobStatus.faxjobScheduled);
            StatusPrep.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobPreparing, StatusPrep);

            // Job in receive state
            CFaxJobState StatusReceiving = new CFaxJobState(EFaxJobStatus.faxjobReceiving);
            StatusReceiving.AddAction(EFaxJobControlAction.faxjobControlKeep, EFaxJobStatus.faxjobScheduled);
            StatusReceiving.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeletePending);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobReceiving, StatusReceiving);

            // Job's waiting for manual retry
            CFaxJobState StatusWaiting = new CFaxJobState(EFaxJobStatus.faxjobWaiting);
            StatusWaiting.AddAction(EFaxJobControlAction.faxjobControlKeep, EFaxJobStatus.faxjobScheduled);
            StatusWaiting.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeleted);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobWaiting, StatusWaiting);

            // Job's killed
            CFaxJobState StatusKilled = new CFaxJobState(EFaxJobStatus.faxjobKilled);
            StatusKilled.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeleted);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobKilled, StatusKilled);

            //Job's still running, but cancel pending
            CFaxJobState StatusDeletionPending = new CFaxJobState(EFaxJobStatus.faxjobDeletePending);
            // DeletePending gets no extra actions, so a second Delete on it is rejected, while the
            // four base actions still apply.
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobDeletePending, StatusDeletionPending);

            //Job's retry schedule or waiting, but cancel pending
            CFaxJobState StatusRetryDeletionPending = new CFaxJobState(EFaxJobStatus.faxjobRetryDeletePending);
            StatusRetryDeletionPending.AddAction(EFaxJobControlAction.faxjobControlDelete, EFaxJobStatus.faxjobDeleted);
            StatusRetryDeletionPending.AddAction(EFaxJobControlAction.faxjobControlKeep, EFaxJobStatus.faxjobScheduled);
            m_colFaxControlStateTable.Add(EFaxJobStatus.faxjobRetryDeletePending, StatusRetryDeletionPending);
        }

        /// <summary>
        /// Resets the registered FaxServer.This is called in case
        /// of timeout or communicationexception due to comerror
        /// of if the client has closed the channel which happens
        /// when the CFAX Server crashes without unregistering.
        /// </summary>
        private void resetRegistration()
        {
            // Clears the in-memory host and callback and persists an empty host; faxServerInfo is
            // left as it was, so GetServerInfo still returns the last server's data.
            lock (ms_MutexObj)
            {
                ms_Singleton.m_sLastRegistredFaxServerHost = null;
                ms_Singleton.faxFacadeCallback = null;
                ms_Singleton.m_DMGlobalConfig.WriteGlobalConfigItem(
                    "Server", "FaxServer", "LastRegisteredFaxServer", "");
            }
        }

        /// <summary>
        /// Runs one callback call under ms_MutexObj, so calls are serialised with registration
        /// changes. Without a registered callback it does nothing. Any exception is swallowed after
        /// the registration is reset, so callers and the worker never see it; every later notify is
        /// dropped until RegisterFaxServer runs again.
        /// </summary>
        private void notifyFaxServer(Action<IFaxFacadeCallback> action)
        {
            lock (ms_MutexObj)
            {
                if (faxFacadeCallback == null)
                {
                    return;
                }
                try
                {
                    action(faxFacadeCallback);
                }
                catch (CommunicationObjectAbortedException )
                {
                    ClassTrace.TraceInfo("notifyFaxServer",
                        "Notify on FaxServer registration.Registration will be removed");
                    // Aborted channels are logged only at info level, because this is the expected
                    // result of the server going away without unregistering.
                    resetRegistration();
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceWarning("notifyFaxServer",
                        "Notify on FaxServer registration.Registration will be removed");
                    resetRegistration();
                    if (ClassTrace.TraceSwitch.TraceInfo)
                    {
                        ClassTrace.TraceException(ex);
                    }
                }
            }
        }

        #region CFAX Server Specific
        /// <summary>
        /// Registered a CFAX Server Instance running at host.
        /// </summary>
        /// <param name="szHost">FQDN or IP of the host running cfax serrver.</param>
        /// <param name="faxServerInfo">CFAX servr information</param>
        internal static void RegisterFaxServer(string szHost, TFaxServerInfo faxServerInfo, IFaxFacadeCallback callback)
        {
            // Replaces any earlier registration without notifying it; only the version information
            // is persisted here, and then the worker is started.
            ClassTrace.Trace("RegisterFaxServer", "({0})", szHost);
            lock (ms_MutexObj)
            {
                ms_Singleton.m_sLastRegistredFaxServerHost = szHost;
                ms_Singleton.faxFacadeCallback = callback;
                ms_Singleton.faxServerInfo = faxServerInfo;
                ms_Singleton.m_DMGlobalConfig.WriteGlobalConfigItem(
                    "Server", "FaxServer", "LastFaxServerVersionStr", faxServerInfo.StringVersion);
                ms_Singleton.m_DMGlobalConfig.WriteGlobalConfigItem(
                    "Server", "FaxServer", "LastFaxServerVersion",
                    new Version((int)faxServerInfo.MajorVersion, (int)faxServerInfo.MinorVersion, 0, (int)faxServerInfo.BuildNumber).ToString());
            }
            // Called outside the lock, but _Start takes ms_MutexObj itself.
            Start();
        }

        /// <summary>
        /// Unregister a cfax server instance running at host szHost.
        /// </summary>
        /// <param name="szHost"></param>
        /// <returns></returns>
        public static bool UnregisterFaxServer(string szHost)
        {
            // The worker is stopped even when szHost does not match the registered host; in that
            // case the registration stays and false is returned. The comparison is ordinal and
            // case-sensitive.
            ClassTrace.Trace("UnregisterFaxServer", "({0})", szHost);
            Stop();
            if (string.Equals(ms_Singleton.m_sLastRegistredFaxServerHost, szHost))
            {
                ms_Singleton.resetRegistration();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the network name of the last registered FaxServer.
        /// </summary>
        public static string LastRegistredFaxServerHost
        {
            get {
                lock (ms_MutexObj)
                {
                    return ms_Singleton.m_sLastRegistredFaxServerHost;
                }
            }
        }

        /// <summary>
        /// Return the Server Running Status.
        /// Is used to check whether service is up
        /// </summary>
        public static string ServerStatusString
        {
            // Returns "Running" only if a live ping to the registered server succeeds, and "" if
            // none is registered or the ping throws; a failed ping also drops the registration.
            get
            {
                if (ms_Singleton.faxFacadeCallback == null)
                {
                    return "";
                }
                try
                {
                    ms_Singleton.faxFacadeCallback.PingCallback();
                    return "Running";
                }
                catch (Exception)
                {
                    ms_Singleton.resetRegistration();
                }
                return "";
            }
        }
        #endregion // CFAX Server Specific

        #region Interface towards RemoteFaxServer

        /// <summary>
        /// Returns the information of the last registered FaxServer.
        /// This method as access without lock on the singleton for compatibility to old versions.
        /// </summary>
        public static TFaxServerInfo GetServerInfo()
        {
            // Read without ms_MutexObj, so a concurrent RegisterFaxServer may or may not be seen
            // yet.
            return ms_Singleton.faxServerInfo;
        }

        /// <summary>
        /// Start or Stop Job or Channel process in CFAX Server. State and Action are enforced in DB first.
        /// Reason is in case of a failed Job the Reason is put in front of Jobinfo.
        /// </summary>
        /// <param name="jobID">Job to be controlled.</param>
        /// <param name="action">What to do with Job.</param>
        /// <param name="reason">Description a failed Job.</param>
        public static void ControlFaxJob(int jobID, EFaxJobControlAction action, string reason)
        {
            // The database update happens first and throws on an invalid job or action, so nothing
            // is queued in that case.
            EFaxJobStatus newFaxJobState = ms_Singleton._ControlFaxJobDB(jobID, action, reason);
            // Deleted and Closed jobs are not sent to the fax server; e.g. Delete on a Closed job
            // gives Deleted and queues nothing, while Delete on a Running job gives DeletePending
            // and is queued.
            if ((newFaxJobState != EFaxJobStatus.faxjobDeleted)
                && (newFaxJobState != EFaxJobStatus.faxjobClosed))
            {
                ms_Singleton.addFaxServerNotify(new ControlFaxJobAction(ms_Singleton, jobID, action, reason));
            }
        }

        /// <summary>
        /// Sets a new job state in fields of table FaxJobs used for extra status processing
        /// </summary>
        /// <param name="JobID"></param>
        /// <param name="Action"></param>
        /// <param name="Reason"></param>
        private EFaxJobStatus _ControlFaxJobDB(int JobID, EFaxJobControlAction Action, string Reason)
        {
            // Reads the job row, validates it, applies the state-table transition and writes the
            // result, all under ms_MutexObj, so two control calls on the same job cannot
            // interleave their read and write.
            lock (ms_MutexObj)
            {
                ClassTrace.TraceInfo("ControlFaxJobDB", "({0},{1},{2})", JobID, Action, Reason);
                try
                {
                    DataSetFaxServer dsFaxServerJob = new DataSetFaxServer();
                    m_DMFaxJob.fillDataSetByJobID(dsFaxServerJob, JobID);
                    // A missing job, a locked job, a status absent from the table and an action
                    // that the status does not allow each raise SArgumentException before anything
                    // is written.
                    if (dsFaxServerJob.FaxJobs.Rows.Count == 0)
                    {
                        throw new SArgumentException(SMessageResources.NO_SUCH_FAXJOB);
                    }

                    if (dsFaxServerJob.FaxJobs[0].IsLocked)
                    {
                        throw new SArgumentException(SMessageResources.FAXJOB_IS_LOCKED);
                    }

                    EFaxJobStatus faxJobCurrentState = (EFaxJobStatus)dsFaxServerJob.FaxJobs[0].Status;
                    if (!m_colFaxControlStateTable.ContainsKey(faxJobCurrentState))
                    {
                        throw new SArgumentException(string.Format("Old Job State {0} not known", faxJobCurrentState.ToString()));
                    }

                    if (!m_colFaxControlStateTable[faxJobCurrentState].SupportsAction(Action))
                    {
                        throw new SArgumentException(SMessageResources.CHANGE_FAXJOB_NOT_POSSIBLE);
                    }

                    //Special Actions needed: Retry Job => Reset Retry Count to Zero
                    if (Action == EFaxJobControlAction.faxjobControlKeep)
                    {
                        // Only these four states reset the retry counter on Keep, which the table
                        // maps to Scheduled; e.g. a Waiting job with TotalTries 3 becomes
                        // Scheduled with TotalTries 0.
                        if (faxJobCurrentState == EFaxJobStatus.faxjobWaiting ||
                            faxJobCurrentState == EFaxJobStatus.faxjobPreparing ||
                            faxJobCurrentState == EFaxJobStatus.faxjobReceiving ||
                            faxJobCurrentState == EFaxJobStatus.faxjobRetryDeletePending)
                        {
                            dsFaxServerJob.FaxJobs[0].TotalTries = 0;
                            ClassTrace.TraceInfo("ControlFaxJob", "FaxJob setting TotalTries = 0");
                        }
                    }

                    // SupportsAction was checked above, so this lookup cannot miss.
                    EFaxJobStatus faxJobNewState = m_colFaxControlStateTable[faxJobCurrentState].GetNewState(Action);
                    dsFaxServerJob.FaxJobs[0].Status = (int)faxJobNewState;
                    // A non-empty reason always overwrites StatusString; an empty or null reason
                    // clears it, except when entering RetryDeletePending, where the old text is
                    // kept for later history.
                    if (!string.IsNullOrEmpty(Reason))
                    {
                        dsFaxServerJob.FaxJobs[0].StatusString = Reason;
                    }
                    else if (faxJobNewState != EFaxJobStatus.faxjobRetryDeletePending)
                    {
                        // in retry delete pending stat reas is used as reason for delete 
                        // so it is kept for completing history later on
                        // otherwise reason of new faxjob is cleared.
                        dsFaxServerJob.FaxJobs[0].StatusString = "";
                    }

                    // A Deleted result removes the job row instead of saving the edited dataset,
                    // so the status and string set above are not stored.
                    if (faxJobNewState == EFaxJobStatus.faxjobDeleted)
                    {
                        m_DMFaxJob.DeleteFaxJob(ClassTrace, JobID);
                    }
                    else
                    {
                        m_DMFaxJob.updateDataSet(dsFaxServerJob);
                    }
                    dsFaxServerJob.Clear();
                    ClassTrace.TraceInfo("ControlFaxJobDB", "FaxJob updated old state was '{0}', new state is '{1}'", faxJobCurrentState.ToString(), faxJobNewState.ToString());
                    return faxJobNewState;
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("ControlFaxJobDB", "Failed JobId {0},{1},{2} with {3}", JobID, Action, Reason, ex.Message);
                    // Logs and rethrows the original exception unchanged, so ControlFaxJob's
                    // callers receive the SArgumentException or database error.
                    throw;
                }
            }

        }

        /// <summary>
        /// Lock or unlock a job accordingly
        /// </summary>
        /// <param name="JobID">Job Id in concern.</param>
        /// <param name="value">If true, Job will be locked, if false Job will be unlocked.</param>
        public static void SetLockFaxJob(int JobID, bool value)
        {
            ms_Singleton._SetLockFaxJob(JobID, value);
        }

        /// <summary>
        /// Here the execution will happen.
        /// </summary>
        /// <param name="JobID"></param>
        private void _SetLockFaxJob(int JobID, bool value)
        {
            DataSetFaxServer dsFaxServerJob = new DataSetFaxServer();
            lock (ms_MutexObj)
            {
                m_DMFaxJob.fillDataSetByJobID(dsFaxServerJob, JobID);
                // Exactly one row is required; zero rows, or any other count, is reported as
                // NO_SUCH_FAXJOB.
                if (dsFaxServerJob.FaxJobs.Rows.Count == 1)
                {
                    DataSetFaxServer.FaxJobsRow job = dsFaxServerJob.FaxJobs[0];
                    // Locking an already locked job is rejected, while unlocking an unlocked job
                    // just writes false again without an error.
                    if (job.IsLocked && value)
                    {
                        ClassTrace.TraceInfo("_SetLockFaxJob", "JobID: {0}, Locked: {1} but Job is already locked", JobID, value);
                        throw new SArgumentException(SMessageResources.FAXJOB_ALREADY_LOCKED);
                    }
                    job.IsLocked = value;
                    m_DMFaxJob.updateDataSet(dsFaxServerJob);
                    ClassTrace.TraceInfo("_SetLockFaxJob", "JobID: {0}, Locked: {1}", JobID, value);
                }
                else
                {
                    throw new SArgumentException(SMessageResources.NO_SUCH_FAXJOB);
                }
            }
        }
        /// <summary>
        /// Unlocks all locked Fax Jobs
        /// </summary>
        /// <returns>The number of locked Jobs</returns>
        public static int UnlockAllFaxJobs()
        {
            return ms_Singleton._UnlockAllFaxJobs();
        }

        /// <summary>
        /// Executes the unlocking of all locked Fax Jobs
        /// </summary>
        /// <returns></returns>
        private int _UnlockAllFaxJobs()
        {
            DataSetFaxServer dsFaxServerJob = new DataSetFaxServer();
            lock (ms_MutexObj)
            {
                // The count comes straight from the data layer's unlockAllJobs; the lock only
                // serialises it with the other job updates.
                int LockedJobsCount = m_DMFaxJob.unlockAllJobs();
                ClassTrace.TraceInfo("UnlockAllFaxJobs", "{0} jobs unlocked",  LockedJobsCount);
                return LockedJobsCount;
            }
        }

        /// <summary>
        /// Executes an action for a fax server.
        /// </summary>
        /// <param name="channelID">ID of channel.</param>
        /// <param name="action">The action to execute.</param>
        /// <param name="reason">A reason to decribe this action.</param>
        public static void ControlFaxChannel(int channelID, uint action, string reason)
        {
            // Channel actions skip the database and the state table and are queued for the fax
            // server directly.
            ms_Singleton.addFaxServerNotify(new ControlFaxChannelAction(ms_Singleton, channelID, action, reason));
        }

        /// <summary>
        /// Adds a notification to the queue.
        /// </summary>
        /// <param name="notify">The notification to add.</param>
        private void addFaxServerNotify(FaxServerNotify notify)
        {
            // Lock order is queue first, then ms_MutexObj inside _Start; the queue lock is
            // released before _Start is called.
            lock (m_NotifyQueue)
                m_NotifyQueue.Enqueue(notify);
            // A dead or missing worker is restarted, which also clears m_Stop; a live worker is
            // only signalled, so it picks the item up on its next pass.
            if (m_WorkerThread == null || !m_WorkerThread.IsAlive)
                _Start();
            else
                m_WaitEvent.Set();
        }

        public static void AddFaxServerNotify(DMFaxServer.FaxServerNotify notify)
        {
            ms_Singleton._EnqueueFaxNotify(new DMFaxServer.FaxServerNotify[] { notify });
        }

        public static void AddFaxServerNotify(ICollection<DMFaxServer.FaxServerNotify> notifyList)
        {
            ms_Singleton._EnqueueFaxNotify(notifyList);
        }

        /// <summary>
        /// Sends notification to all fax servers , that e.g. a given number was deleted.
        /// </summary>
        /// <param name="notifyList"></param>
        private void _EnqueueFaxNotify(ICollection<DMFaxServer.FaxServerNotify> notifyList)
        {
            ClassTrace.TraceVerbose(nameof(_EnqueueFaxNotify), "()");
            foreach (DMFaxServer.FaxServerNotify notify in notifyList)
            {
                // Only SettingChange entries are queued; any other notify type in the list is
                // ignored. The action type is passed as the setting ID.
                if (notify.eNotifyType == DMFaxServer.FaxServerNotify.NotifyTypeID.SettingChange)
                    lock (m_NotifyQueue)
                        m_NotifyQueue.Enqueue(new ChangeNotificationAction(this, notify.ItemID, (uint)notify.eActionType));
            }
            // The worker is started or signalled even when no entry was queued, e.g. for an empty
            // list.
            if (m_WorkerThread == null || !m_WorkerThread.IsAlive)
                _Start();
            else
                m_WaitEvent.Set();
        }

        /// <summary>
        /// Starts the worker thread.
        /// </summary>
        private void _Start()
        {
            lock (ms_MutexObj)
            {
                ClassTrace.Trace(nameof(_Start), "()");
                // A thread that has finished is discarded so a new one can be created below.
                if (m_WorkerThread != null && !m_WorkerThread.IsAlive)
                    m_WorkerThread = null;
                // Cleared before the alive check, so calling Start while a
                // stopped-but-still-running worker is still looping keeps that worker running
                // instead of creating a second one.
                m_Stop = false;
                if (m_WorkerThread != null)
                    return;
                m_WorkerThread = new Thread(new ThreadStart(worker));
                m_WorkerThread.Name = "FaxServerManager.Worker";
                m_WorkerThread.Start();
            }
        }

        /// <summary>
        /// Starts the worker thread.
        /// </summary>
        public static void Start()
        {
            ms_Singleton._Start();
        }
        /// <summary>
        /// Stops the worker thread.
        /// </summary>
        public static void Stop()
        {
            // Only requests the stop and wakes the worker; it does not wait for the thread to end,
            // and queued items stay queued for the next start.
            lock (ms_MutexObj)
            {
                ClassTrace.TraceInfo("Stop", "()");
                if (ms_Singleton == null)
                    return;
                ms_Singleton.m_Stop = true;
                ms_Singleton.m_WaitEvent.Set();
            }
        }

        /// <summary>
        /// This is a worker thread, making sure that all notifications are sent to the FaxServer.
        /// </summary>
        private void worker()
        {
            ClassTrace.TraceInfo("loop", "starting");
            do
            {
                try
                {
                    // Waits only when idle; the 100000 ms timeout rechecks the queue about every
                    // 100 seconds even without a signal.
                    if (m_NotifyQueue.Count == 0 && !m_Stop)
                    {
                        ClassTrace.TraceVerbose("loop", "Start Waiting");
                        m_WaitEvent.Reset();
                        m_WaitEvent.WaitOne(100000, false);
                        ClassTrace.TraceVerbose("loop", "Stop Waiting");
                    }
                    // Drains items one at a time, taking the queue lock only around each Dequeue,
                    // so producers can add items while an action runs; a stop request ends the
                    // drain after the current item.
                    while (m_NotifyQueue.Count > 0 && !m_Stop)
                    {
                        FaxServerNotify notify;
                        lock (m_NotifyQueue)
                            notify = this.m_NotifyQueue.Dequeue();
                        try
                        {
                            // Catches the failure of each single notification so the remaining
                            // items are still processed.
                            notify.ProcessAction();
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceError("loop", "action failed: {0}, {1}", notify.GetType().Name, ex.Message);
                        }
                        int count = m_NotifyQueue.Count;
                        // A backlog above 100 items is logged as a warning; otherwise the size is
                        // traced only at verbose level.
                        if (count > 100)
                            ClassTrace.TraceWarning("loop", "Queue Size: {0}", count);
                        else
                            ClassTrace.TraceVerbose("loop", "Queue Size: {0}", count);
                    }
                }
                catch (Exception ex)
                {
                    // Any error outside a single action is logged, and the do/while loop continues
                    // unless a stop was requested.
                    ClassTrace.TraceError("loop", "Error in Queue management: {0}", ex.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                        ClassTrace.TraceException(ex);
                }
            }
            while (!m_Stop);
            ClassTrace.TraceInfo("loop", "stopped");
        }

        public static void SetFaxChannelStatus(int channelID, TFaxChannelStatusEnum.TFaxChannelStatusEntry status)
        {
            ms_Singleton.faxChannelStatusLock.EnterWriteLock();
            try
            {
                // Overwrites any earlier status for the channel under the write lock; readers
                // block only while this runs.
                ms_Singleton.faxChannelStatusList[channelID] = status;
                ClassTrace.TraceInfo("SetFaxChannelStatus", "({0},{1},{2})", channelID, status.m_Status, status.m_StatusString);
            }
            finally
            {
                ms_Singleton.faxChannelStatusLock.ExitWriteLock();
            }
        }

        public static TFaxChannelStatusEnum.TFaxChannelStatusEntry GetFaxChannelStatus(int channelID)
        {
            ms_Singleton.faxChannelStatusLock.EnterReadLock();
            try
            {
                TFaxChannelStatusEnum.TFaxChannelStatusEntry status;
                // An unknown channel gets a fresh entry with status 10 and "Stopped"; it is
                // returned, not stored, so each call for that channel builds a new one.
                if (ms_Singleton.faxChannelStatusList.TryGetValue(channelID, out status))
                {
                    ClassTrace.TraceInfo("GetFaxChannelStatus", "({0}) => {1},{2}", channelID, status.m_Status, status.m_StatusString);
                    return status;
                }
                ClassTrace.TraceInfo("GetFaxChannelStatus", "({0}) => stopped initial status", channelID);
                return new TFaxChannelStatusEnum.TFaxChannelStatusEntry()
                {
                    m_ChannelID = channelID,
                    m_ChannelID_Is_Null = false,
                    m_Status = 10,
                    m_StatusString = "Stopped",
                    m_StatusString_Is_Null = false
                };
            }
            finally
            {
                ms_Singleton.faxChannelStatusLock.ExitReadLock();
            }
        }

        #endregion Interface towards RemoteFaxServer

        #region internal State Action tables
        /// <summary>
        /// Represents one job state with actions resultinag in a new job state defined in internal structure
        /// error, reading messages and result in database.
        /// </summary>
        private class CFaxJobState
        {
            /// <summary>
            /// Action → resulting status for this one job state; state-specific actions are added
            /// by AddAction after the four defaults.
            /// </summary>
            private Dictionary<EFaxJobControlAction, EFaxJobStatus> m_Actions;
            /// <summary>
            /// Initial actions of all job states always supported by server.
            /// More actions have to be added if supported.
            /// </summary>
            /// <param name="State">Job state this object represents. New state will be resultn of actions.</param>
            internal CFaxJobState(EFaxJobStatus State)
            {
                m_Actions = new Dictionary<EFaxJobControlAction, EFaxJobStatus>(20);
                m_Actions.Add(EFaxJobControlAction.faxjobControlResend, EFaxJobStatus.faxjobNew);
                m_Actions.Add(EFaxJobControlAction.faxjobControlRetry, EFaxJobStatus.faxjobPreparing);
                m_Actions.Add(EFaxJobControlAction.faxjobControlClose, EFaxJobStatus.faxjobClosed);
                m_Actions.Add(EFaxJobControlAction.faxjobControlDismiss, EFaxJobStatus.faxjobRetryDeletePending);
            }

            /// <summary>
            /// Add another action supported by server.
            /// </summary>
            /// <param name="action">Action to be added.</param>
            /// <param name="state">Property state to be resulting from action.</param>
            public void AddAction(EFaxJobControlAction action, EFaxJobStatus state)
            {
                // Dictionary.Add throws if the action is already present, including any of the
                // four default actions.
                m_Actions.Add(action, state);
            }

            /// <summary>
            /// Check whether a given action is supported
            /// </summary>
            /// <param name="action">Action to be checked.</param>
            /// <returns>True if action is supported, otherwise false.</returns>
            public bool SupportsAction(EFaxJobControlAction action)
            {
                return (m_Actions.ContainsKey(action));
            }

            /// <summary>
            /// Result of an action based on actions and this job state.
            /// </summary>
            /// <param name="action">Which action to be applied on this job object.</param>
            /// <returns>The resulting new job state of the given action on this job state represented by this object.</returns>
            public EFaxJobStatus GetNewState(EFaxJobControlAction action)
            {
                // Throws KeyNotFoundException for an unsupported action, so callers check
                // SupportsAction first.
                return m_Actions[action];
            }
        }
        #endregion // internal State Action tables

        #region Notify classes copied fom IpPbx Manager Server
        /// <summary>
        /// Base of every queued work item; ProcessAction runs on the worker thread, and each
        /// subclass sends its call through notifyFaxServer, so with no server registered the item
        /// is silently dropped.
        /// </summary>
        internal abstract class FaxServerNotify
        {
            /// <summary>
            /// Points at the singleton; it is used to reach notifyFaxServer, which is private to
            /// the outer class.
            /// </summary>
            protected FaxServerManager faxServerManager;

            public abstract void ProcessAction();

            public FaxServerNotify(FaxServerManager manager)
            {
                faxServerManager = manager;
            }
        }
        internal class ControlFaxJobAction : FaxServerNotify
        {
            private int faxJobID;
            private EFaxJobControlAction action;
            private string reason;

            public ControlFaxJobAction(FaxServerManager manager, int faxJobID, EFaxJobControlAction action, string reason) : base(manager)
            {
                this.reason = reason;
                this.faxJobID = faxJobID;
                this.action = action;
            }

            public override void ProcessAction()
            {
                // The lambda parameter named action is the callback proxy, while this.action is
                // the job control action being forwarded as a uint.
                faxServerManager.notifyFaxServer((action) =>
                {
                    action.ControlFaxJob(faxJobID, (uint)this.action, reason);
                    // Traced only if the remote call returns normally; a failure is handled in
                    // notifyFaxServer, which resets the registration.
                    FaxServerManager.ClassTrace.TraceVerbose("ControlFaxJobAction", "Succeeded: (FaxJobID:{0} , Action: {1}, Reason: {2})", faxJobID, this.action.ToString(), reason);
                });
            }
        }
        internal class ControlFaxChannelAction : FaxServerNotify
        {
            private int faxChannelID;
            private uint action;
            private string reason;

            public ControlFaxChannelAction(FaxServerManager manager, int faxChannelID, uint action, string reason) : base(manager)
            {
                this.reason = reason;
                this.faxChannelID = faxChannelID;
                this.action = action;
            } 

            public override void ProcessAction()
            {
                // Forwards the raw channel action and reason unchanged; no local check or state
                // change is done for channels.
                faxServerManager.notifyFaxServer((action) =>
                {
                    action.ControlFaxChannel(faxChannelID, this.action, reason);
                    FaxServerManager.ClassTrace.TraceVerbose("ControlFaxChannelAction", "Succeeded: (FaxChannel:{0} , Action: {1}, Reason: {2})", faxChannelID, this.action, reason);
                });
            }
        }
        internal class ChangeNotificationAction : FaxServerNotify
        {
            private int itemID;
            private uint settingID;

            public ChangeNotificationAction(FaxServerManager manager, int itemID, uint settingID) : base(manager)
            {
                this.itemID = itemID;
                this.settingID = settingID;
            }

            public override void ProcessAction()
            {
                // Sends the changed item and setting ID; on failure the registration is dropped
                // and this notice is lost, not retried.
                faxServerManager.notifyFaxServer((action) =>
                {
                    action.SettingChangeNotification(itemID, settingID);
                    FaxServerManager.ClassTrace.TraceVerbose("ChangeNotificationAction", "Succeeded: {0},{1}", itemID, settingID);
                });
            }
        }
        #endregion // Notify classes taken from IpPbx Manager Server
    }
}

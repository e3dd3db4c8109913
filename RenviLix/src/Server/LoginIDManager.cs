/*
 * Issues short-lived login IDs for users and stable login IDs for ports, and keeps an encrypted
 * pre-shared key for each user and port. All in-memory maps sit behind one process-wide instance
 * whose constructor loads the stored keys. Every map access runs under lock(this). Each key change
 * puts an action on a synchronized queue, which a background thread writes to the database after
 * Start is called and drains one last time after Stop. A non-repeating timer deletes expired user
 * login IDs and is restarted after each pass.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Model.Info;

namespace RenviLix.Server
{
    /// <summary>
    /// Static facade: each public static member forwards to the private instance held in singleton,
    /// so all callers share one set of maps, one queue and one writer thread.
    /// </summary>
    public class LoginIDManager
    {
        /// <summary>
        /// Returns a fresh Guid on every call, even for the same user, so one user can hold several
        /// valid IDs at once.
        /// </summary>
        public static Guid GetUserLoginID(int UserID, LoginIdType type)
        {
            return singleton._GetUserLoginID(UserID, type);
        }
        /// <summary>
        /// Single-use lookup: a matching ID is removed as it is read, so a second call with the
        /// same Guid returns 0, as does an unknown ID or one registered under the other type.
        /// </summary>
        public static int GetUserIDAndInvalidateLoginID(Guid LoginID, LoginIdType type)
        {
            return singleton._GetUserIDAndInvalidateLoginID(LoginID, type);
        }
        /// <summary>
        /// Unlike user IDs, a port keeps the same login ID on every call until ReplacePortLoginID
        /// swaps it; port IDs never expire.
        /// </summary>
        public static Guid GetPortLoginID(int PortID)
        {
            return singleton._GetPortLoginID(PortID);
        }
        public static int GetPortID(Guid LoginID)
        {
            return singleton._GetPortID(LoginID);
        }
        /// <summary>
        /// The new Guid is created outside the lock and then stored by _SetPortLoginID, which also
        /// drops the port's previous Guid from the reverse map so the old ID stops resolving.
        /// </summary>
        public static Guid ReplacePortLoginID(int PortID)
        {
            Guid LoginID = Guid.NewGuid();
            singleton._SetPortLoginID(PortID, LoginID);
            return LoginID;
        }

        /// <summary>
        /// GetUserPSK creates a key for any user that has none, so filling a data set can also
        /// create keys and queue database writes for those users.
        /// </summary>
        public static void SetDynamicValuesToDataSet(DataSetUserView ds)
        {
            foreach (DataSetUserView.UsersRow r in ds.Users)
            {
                r.PSK_D = GetUserPSK(r.UserID);
            }
        }

        public static void SetDynamicValuesToDataSet(DataSetIppbxServer ds)
        {
            foreach (DataSetIppbxServer.PortRow r in ds.Port)
            {
                r.PSK_D = GetPortPSK(r.PortID);
            }
        }

        public static void SetDynamicValuesToDataSet(DataSetPortManager ds)
        {
            foreach (DataSetPortManager.PortRow r in ds.Port)
            {
                r.PSK_D = GetPortPSK(r.PortID);
            }
        }

        /// <summary>
        /// The returned bytes are the DES-encrypted form that is held in the cache and written to
        /// the database, not the plain key.
        /// </summary>
        public static byte[] GetUserPSK(int UserID)
        {
            return singleton._GetUserPSK(UserID);
        }

        /// <summary>
        /// Turns a stored encrypted key back into its plain text and returns that text as ASCII
        /// bytes; any non-ASCII character becomes '?' under Encoding.ASCII.
        /// </summary>
        internal static byte[] ConvertPskFromEncryptedToAscii(byte[] encryptedPsk)
        {
            string pskAsDecryptedString = singleton.m_crypt.DecryptDES(encryptedPsk);
            return System.Text.Encoding.ASCII.GetBytes(pskAsDecryptedString);
        }
        /// <summary>
        /// Drops the cached key and also queues a database delete, even when nothing was cached for
        /// this user.
        /// </summary>
        public static void DeleteUserPSK(int UserID)
        {
            singleton._DeleteUserPSK(UserID);
        }

        /// <summary>
        /// Always generates a new key, whether or not the user had one, and queues it to replace
        /// the stored one.
        /// </summary>
        public static byte[] ReplaceUserPSK(int UserID)
        {
            return singleton._ResetUserPSK(UserID);
        }

        public static byte[] GetPortPSK(int PortID)
        {
            return singleton._GetPortPSK(PortID);
        }

        public static void DeletePortPSK(int PortID)
        {
            singleton._DeletePortPSK(PortID);
        }

        public static byte[] ReplacePortPSK(int PortID)
        {
            return singleton._ResetPortPSK(PortID);
        }

        /// <summary>
        /// Starts the writer thread. Until it runs, queued key changes stay in the queue and are
        /// not written.
        /// </summary>
        public static void Start()
        {
            singleton._StartPSKWriter();
        }

        /// <summary>
        /// Only sets the stop flag and wakes the worker; it does not wait for the thread. The
        /// worker drains whatever is queued at that moment and then exits.
        /// </summary>
        public static void Stop()
        {
            singleton._StopPSKWriter();
        }

        /// <summary>
        /// Length passed to the random password generator; the encrypted bytes that are stored are
        /// a different length.
        /// </summary>
        private static int ms_PSKLength = 50;
        /// <summary>
        /// Runs once, from the static singleton initializer, which runs after ClassTrace because
        /// static field initializers run in textual order. By this point the instance field
        /// initializers, including the 600000 ms expiration time, have already run.
        /// </summary>
        LoginIDManager()
        {
            ClassTrace.TraceInfo("LoginIDManager", "()");
            m_LoginIDUserIDMappings = new Dictionary<Guid, LoginData>(100);
            m_LoginIDUserIDMappingsUaCsta = new Dictionary<Guid, LoginData>(100);
            m_LoginIDPortIDMappings = new Dictionary<Guid, int>(20);
            m_PortIDLoginIDMappings = new Dictionary<int, Guid>(20);
            m_UserIDPSKMappings = new Dictionary<int, byte[]>(100);
            m_PortIDPSKMappings = new Dictionary<int, byte[]>(30);
            m_crypt = new SCrypt();

        // The data managers and data sets are used here for the initial load and afterwards only
        // by the worker thread through PSKAction.PerformAction.
        m_dmUser = new DMUser();
        m_dsUser = new DataSetUser();
        m_dmPortBundle= new DMPortBundle();
        m_dsPortBundle = new DataSetPortBundle();

        try
        {
            // Loads all stored user keys with item ID 0. If this throws partway, entries added
            // before the failure remain, and users without an entry get a new key on first
            // request.
            m_dmUser.FillDataSetWithPSK(m_dsUser, 0, PSKType.SystemManagerUser );
            // Only pre-sizes the map: with 200 rows the dictionary is rebuilt with capacity 300,
            // which avoids regrowth while adding.
            if (m_dsUser.PSK.Count > 80)
                m_UserIDPSKMappings = new Dictionary<int, byte[]>(m_dsUser.PSK.Count + 100);

            // Dictionary.Add throws on a repeated UserID, so a duplicate row ends the load at that
            // row through the catch below.
            foreach (DataSetUser.PSKRow r in m_dsUser.PSK)
                m_UserIDPSKMappings.Add(r.UserID, r.PSK);

            ClassTrace.TraceInfo("LoginIDManager", "Read {0} dynmaic User PSKs from DB.", m_UserIDPSKMappings.Keys.Count);
        }
        catch (Exception e)
        {
            ClassTrace.TraceWarning("LoginIDManager", "Reading dynmaic User PSKs from DB failed with {0}", e.Message);
            if (ClassTrace.TraceSwitch.TraceVerbose)
                ClassTrace.TraceException(e, true);
        }
        // Cleared so the worker's first PerformAction starts from an empty user data set.
        m_dsUser.Clear();

        try
        {
            // Same load-and-cache sequence for port keys; a large result adds room for only 10
            // more entries.
            m_dmPortBundle.FillDataSetWithPSK(m_dsPortBundle, 0, PSKType.SystemManagerUser );
            if (m_dsPortBundle.PortPSK.Count > 80)
                m_PortIDPSKMappings = new Dictionary<int, byte[]>(m_dsPortBundle.PortPSK.Count + 10);

            foreach (DataSetPortBundle.PortPSKRow r in m_dsPortBundle.PortPSK)
                m_PortIDPSKMappings.Add(r.PortID, r.PSK);

            ClassTrace.TraceInfo("LoginIDManager", "Read {0} dynmaic Port PSKs from DB.", m_PortIDPSKMappings.Keys.Count);
        }
        catch (Exception e)
        {
            ClassTrace.TraceWarning("LoginIDManager", "Reading dynmaic Port PSKs from DB failed with {0}", e.Message);
            if (ClassTrace.TraceSwitch.TraceVerbose)
                ClassTrace.TraceException(e, true);
        }
        // Cleared for the same reason as the user data set above.
        m_dsPortBundle.Clear();

        // Queue.Synchronized wraps each queue call in a lock, so request threads can enqueue while
        // the worker dequeues without taking lock(this).
        m_Queue = System.Collections.Queue.Synchronized (new System.Collections.Queue(500));
        m_Stop = false;
        m_WaitEvent = new System.Threading.AutoResetEvent(false);
        m_WorkerThread = null;

        // Runs every 600000 ms and cleans up login IDs. AutoReset is false and the handler
        // restarts the timer after cleanup, so two cleanup passes never overlap.
        m_UserLoginIdTimer = new System.Timers.Timer();
        m_UserLoginIdTimer.Interval = m_UserLoginIdExpirationTime;
        m_UserLoginIdTimer.AutoReset = false;
        m_UserLoginIdTimer.Elapsed += new System.Timers.ElapsedEventHandler(UserLoginIdTimer_Elapsed);
        m_UserLoginIdTimer.Start();
        } 

        /// <summary>
        /// Both types get a stored mapping. For any other LoginIdType the Guid is still returned
        /// but stored nowhere, so redeeming it later yields 0.
        /// </summary>
        private Guid _GetUserLoginID(int UserID, LoginIdType type)
        {
            ClassTrace.TraceInfo("_GetUserLoginID", "UserID {0}, {1}", UserID, type);
            lock(this)
            {
                LoginData data = new LoginData(Guid.NewGuid(), UserID);
                if (type == LoginIdType.SystemManager)
                {
                    m_LoginIDUserIDMappings.Add(data.Guid, data);
                }
                else if (type == LoginIdType.UcApplicationService)
                {
                    m_LoginIDUserIDMappingsUaCsta.Add(data.Guid, data);
                }

                ClassTrace.TraceVerbose("_GetUserLoginID", "New ID {0} / UserID {1}", data.Guid, UserID);
                ClassTrace.TraceVerbose("_GetUserLoginID", "LoginIDUserIDMappings Count: {0}", m_LoginIDUserIDMappings.Count);
                return data.Guid;
            }
        }

        /// <summary>
        /// Returns 0 on every failure path, so callers must treat 0 as "not valid". Expiry is not
        /// checked here; an expired ID still works until the timer pass removes it.
        /// </summary>
        private int _GetUserIDAndInvalidateLoginID(Guid LoginID, LoginIdType type)
        {
            ClassTrace.TraceInfo("_GetUserIDAndInvalidateLoginID", "{0}, {1}", LoginID, type);
            lock(this)
            {
                int userID = 0;
                if (type == LoginIdType.SystemManager && m_LoginIDUserIDMappings.ContainsKey(LoginID))
                {
                    userID = m_LoginIDUserIDMappings[LoginID].UserId;
                    m_LoginIDUserIDMappings.Remove(LoginID);
                    ClassTrace.TraceVerbose("_GetUserIDAndInvalidateLoginID", "Success {1} / Type: {2}", LoginID, userID, LoginIdType.SystemManager);
                }
                else if (type == LoginIdType.UcApplicationService && m_LoginIDUserIDMappingsUaCsta.ContainsKey(LoginID))
                {
                    userID = m_LoginIDUserIDMappingsUaCsta[LoginID].UserId;
                    m_LoginIDUserIDMappingsUaCsta.Remove(LoginID);
                    ClassTrace.TraceVerbose("_GetUserIDAndInvalidateLoginID", "Success {0} / User {1} / Type {2}", LoginID, userID, LoginIdType.UcApplicationService);
                }
                else
                {
                    ClassTrace.TraceInfo("_GetUserIDAndInvalidateLoginID", "Unknown ID {0}", LoginID);
                } 
                ClassTrace.TraceVerbose("_GetUserIDAndInvalidateLoginID", "LoginIDUserIDMappings Count: {0}", m_LoginIDUserIDMappings.Count);
                ClassTrace.TraceVerbose("_GetUserIDAndInvalidateLoginID", "LoginIDUserIDMappingsUaCsta Count: {0}", m_LoginIDUserIDMappingsUaCsta.Count);
                return userID;
            }
        }

        /// <summary>
        /// Entries are first collected and then removed, because removing from a Dictionary while
        /// enumerating its Values throws InvalidOperationException.
        /// </summary>
        private void _RemoveExpiredUserLoginIDs()
        {
            ClassTrace.TraceInfo("_RemoveExpiredUserLoginIDs", "()");

            lock(this)
            {
                // Example: an ID created 1 minute after the timer starts expires at minute 11,
                // survives the minute-10 pass, and is removed at the next pass about ten minutes
                // later. So an ID can stay redeemable for up to about 20 minutes.
                List<Guid> idsToRemove = new List<Guid>();
                foreach (LoginData data in m_LoginIDUserIDMappings.Values)
                {
                    if (data.ExpireDate < DateTime.UtcNow)
                        idsToRemove.Add(data.Guid);
                }
                foreach (Guid id in idsToRemove)
                {
                    ClassTrace.TraceVerbose("_RemoveExpiredUserLoginIDs", m_LoginIDUserIDMappings.Count.ToString());
                    m_LoginIDUserIDMappings.Remove(id);
                }
                ClassTrace.TraceVerbose("_RemoveExpiredUserLoginIDs", "LoginIDUserIDMappings Count: {0}", m_LoginIDUserIDMappings.Count);


                idsToRemove.Clear();
                foreach (LoginData data in m_LoginIDUserIDMappingsUaCsta.Values)
                {
                    if (data.ExpireDate < DateTime.UtcNow)
                        idsToRemove.Add(data.Guid);
                }
                foreach (Guid id in idsToRemove)
                {
                    ClassTrace.TraceVerbose("m_LoginIDUserIDMappingsUaCsta", m_LoginIDUserIDMappingsUaCsta.Count.ToString());
                    m_LoginIDUserIDMappingsUaCsta.Remove(id);
                }
                ClassTrace.TraceVerbose("_RemoveExpiredUserLoginIDs", "m_LoginIDUserIDMappingsUaCsta Count: {0}", m_LoginIDUserIDMappingsUaCsta.Count);
                idsToRemove.Clear();
                idsToRemove = null;
            }
        }

        /// <summary>
        /// System.Timers raises Elapsed on a thread-pool thread, which is why the cleanup takes
        /// lock(this) like the request paths.
        /// </summary>
        private void UserLoginIdTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _RemoveExpiredUserLoginIDs();
            // Restarting only after the cleanup finishes keeps the interval measured from the end
            // of each pass.
            this.m_UserLoginIdTimer.Start();
        }

        /// <summary>
        /// Keeps two inverse maps in step: each port ID has exactly one Guid and that Guid resolves
        /// back to the port.
        /// </summary>
        private Guid _GetPortLoginID(int PortID)
        {
            ClassTrace.TraceInfo("_GetPortLoginID", "({0})", PortID);
            lock(this)
            {
                if (m_PortIDLoginIDMappings.ContainsKey(PortID))
                    return m_PortIDLoginIDMappings[PortID];

                Guid guid = Guid.NewGuid();
                m_PortIDLoginIDMappings.Add(PortID,guid);
                m_LoginIDPortIDMappings.Add(guid,PortID);
                ClassTrace.TraceVerbose("_GetPortLoginID", "() New LoginID: {0}", guid);
                return guid;
            }
        }

        /// <summary>
        /// Returns 0 for a Guid that was never issued or has been replaced.
        /// </summary>
        private int _GetPortID(Guid LoginID)
        {
            ClassTrace.TraceInfo("_GetPortID", "({0})", LoginID);
            lock(this)
            {
                int portID;
                if (m_LoginIDPortIDMappings.ContainsKey(LoginID))
                    portID = m_LoginIDPortIDMappings[LoginID];
                else
                    portID = 0;

                ClassTrace.TraceInfo("_GetPortID", "({0}):{1}", LoginID, portID);
                return portID;
            }
        }

        /// <summary>
        /// The old Guid is removed from the reverse map first, then the forward entry is
        /// overwritten. Add throws ArgumentException if LoginID already maps to some port.
        /// </summary>
        private void _SetPortLoginID(int PortID, Guid LoginID)
        {
            ClassTrace.TraceInfo("_SetPortLoginID", "({0},{1})", PortID, LoginID);
            lock(this)
            {
                if (m_PortIDLoginIDMappings.ContainsKey (PortID))
                {
                    Guid oldGuid = m_PortIDLoginIDMappings[PortID];
                    if (m_LoginIDPortIDMappings.ContainsKey(oldGuid))
                        m_LoginIDPortIDMappings.Remove(oldGuid);
                }
                m_PortIDLoginIDMappings[PortID] = LoginID;
                m_LoginIDPortIDMappings.Add(LoginID, PortID);
            }
        }

        /// <summary>
        /// Lazily creates a key: the first request generates a 50-character random password,
        /// encrypts it, caches it and queues a database insert or update. Later requests return the
        /// cached array itself.
        /// </summary>
        private byte[] _GetUserPSK(int UserID)
        {
            ClassTrace.TraceInfo("_GetUserPSK", "({0})", UserID);

            lock(this)
            {
                if (m_UserIDPSKMappings.ContainsKey(UserID))
                    return m_UserIDPSKMappings[UserID];

                // _AddPSKAction is called while lock(this) is held, so actions reach the queue in
                // the same order as the cache changes.
                byte[] PSK = m_crypt.EncryptDES( SWConfigDataSharedLib.Security.SRandomPassword.Generate(ms_PSKLength));
                m_UserIDPSKMappings.Add(UserID, PSK);
                ClassTrace.TraceVerbose("_GetPSK", "() New PSK");
                _AddPSKAction(new SetUserPSKAction(UserID, PSK));

                return PSK;
            }
        }

        /// <summary>
        /// Unlike _GetUserPSK this never reuses the cached key; the indexer overwrite and the Add
        /// branch give the same result.
        /// </summary>
        private byte[] _ResetUserPSK(int UserID)
        {
            ClassTrace.TraceInfo("_ResetUserPSK", "({0})", UserID);
            lock(this)
            {
                byte[] PSK = m_crypt.EncryptDES( SWConfigDataSharedLib.Security.SRandomPassword.Generate(ms_PSKLength));
                if (m_UserIDPSKMappings.ContainsKey(UserID))
                    m_UserIDPSKMappings[UserID] = PSK;
                else
                    m_UserIDPSKMappings.Add(UserID, PSK);

                _AddPSKAction(new SetUserPSKAction(UserID, PSK));

                return PSK;
            }
        }

        private void _DeleteUserPSK(int UserID)
        {
            ClassTrace.TraceInfo("_DeleteUserPSK", "({0})", UserID);
            lock(this)
            {
                if (m_UserIDPSKMappings.ContainsKey(UserID))
                    m_UserIDPSKMappings.Remove(UserID);
                // The delete action is queued regardless of the cache state, so a stored row is
                // removed even if it was never loaded.
                _AddPSKAction(new DeleteUserPSKAction(UserID));
            }
        }
        /// <summary>
        /// Same lazy creation and queued write as _GetUserPSK, but against the port key map.
        /// </summary>
        private byte[] _GetPortPSK(int PortID)
        {
            ClassTrace.TraceInfo("_GetPortPSK", "({0})", PortID);
            lock(this)
            {
                if (m_PortIDPSKMappings.ContainsKey(PortID))
                    return m_PortIDPSKMappings[PortID];

                byte[] PSK = m_crypt.EncryptDES( SWConfigDataSharedLib.Security.SRandomPassword.Generate(ms_PSKLength));
                m_PortIDPSKMappings.Add(PortID, PSK);
                ClassTrace.TraceVerbose("_GetPostPSK", "() New PSK");
                _AddPSKAction(new SetPortPSKAction(PortID, PSK));
                return PSK;
            }
        }

        private byte[] _ResetPortPSK(int PortID)
        {
            ClassTrace.TraceInfo("_ResetPortPSK", "({0})", PortID);
            lock(this)
            {
                byte[] PSK = m_crypt.EncryptDES( SWConfigDataSharedLib.Security.SRandomPassword.Generate(ms_PSKLength));
                if (m_PortIDPSKMappings.ContainsKey(PortID))
                    m_PortIDPSKMappings[PortID] = PSK;
                else
                    m_PortIDPSKMappings.Add(PortID, PSK);

                _AddPSKAction(new SetPortPSKAction(PortID, PSK));

                return PSK;
            }
        }

        /// <summary>
        /// Unlike _DeleteUserPSK, only the cached entry is dropped and nothing is queued for the
        /// database.
        /// </summary>
        private void _DeletePortPSK(int PortID)
        {
            ClassTrace.TraceInfo("_DeletePortPSK", "({0})", PortID);
            lock(this)
            {
                if (m_PortIDPSKMappings.ContainsKey(PortID))
                    m_PortIDPSKMappings.Remove(PortID);
            }

        }

        /// <summary>
        /// Called by the key methods while they hold lock(this); the Set wakes the worker if it is
        /// waiting.
        /// </summary>
        private void _AddPSKAction(PSKAction action)
        {
            //Add PSK action to a queue holding information for later DB writes
            m_Queue.Enqueue(action);
            m_WaitEvent.Set();
        }
        /// <summary>
        /// Resets the stop flag and starts a new named thread on workerPSK.
        /// </summary>
        private void _StartPSKWriter()
        {
            ClassTrace.TraceInfo("_StartPSKWriter", "()");
            m_Stop = false;
            m_WorkerThread = new System.Threading.Thread(new System.Threading.ThreadStart(workerPSK ) );
            m_WorkerThread.Name = "LoginIDManager.WorkerPSK";
            m_WorkerThread.Start();
        }
        /// <summary>
        /// Setting the event after the flag makes a waiting worker see m_Stop at once instead of
        /// after its 100-second timeout.
        /// </summary>
        private void _StopPSKWriter()
        {
            ClassTrace.TraceInfo("_StopPSKWriter", "()");
            m_Stop = true;
            m_WaitEvent.Set();
        }

        /// <summary>
        /// Loop: wait while the queue is empty, then dequeue and perform actions until the queue is
        /// empty, and repeat until m_Stop is seen at the bottom. A stop request therefore still
        /// drains the queue once.
        /// </summary>
        private void workerPSK()
        {
            ClassTrace.TraceInfo("workerPSK", "starting");
            do
            {
                try
                {
                    ClassTrace.TraceVerbose("worker", "outerloop");
                    // The wait is skipped once stopping, so the queue is emptied and the loop ends
                    // without another wait.
                    if (m_Queue.Count == 0 && !m_Stop)
                    {
                        //nothing to do
                        ClassTrace.TraceVerbose("workerPSK", "Start Waiting");
                        this.m_WaitEvent.Reset();
                        // The 100000 ms timeout makes the loop check the queue again at least
                        // every 100 seconds even without a signal.
                        this.m_WaitEvent.WaitOne(100000, false);
                        ClassTrace.TraceVerbose("workerPSK", "Stop Waiting");
                    }
                    // A re-enqueued action lands at the back and is picked up again in this same
                    // pass, so retries follow each other without a delay.
                    while (m_Queue.Count > 0)
                    {
                        ClassTrace.TraceVerbose("workerPSK", "innerloop: Queue size {0}", m_Queue.Count);
                        PSKAction act = (PSKAction)m_Queue.Dequeue();

                        try
                        {
                            try
                            {
                                // Write data via datamanager
                                act.PerformAction(m_dmUser, m_dsUser, m_dmPortBundle , m_dsPortBundle );
                            }
                            catch (SWConfigDataSharedLib.Exceptions.UserDbException xcptDB)
                            {
                                if(xcptDB.ErrorCode == SWConfigDataSharedLib.Exceptions.UserDbException.Err.SqlServerTimeout)
                                {
                                    ClassTrace.TraceWarning("workerPSK", "action failed with timeout: {0}, {1}", act.ToString(), xcptDB.Message);

                                    // Retry count: after the first timeout the counter is 1 and
                                    // the action is requeued. Timeouts up to a counter of 5 are
                                    // requeued, so there are six attempts in all, and the sixth
                                    // timeout is rethrown.
                                    act.IncreaseRetryCounter();
                                    // re-enqueue only, if retry counter is <= 5
                                    if(act.RetryCounter <= 5)
                                    {
                                        ClassTrace.TraceWarning("workerPSK", "action enqueued for retry");
                                        m_Queue.Enqueue( act );
                                    }
                                    else
                                    {
                                        ClassTrace.TraceWarning("workerPSK", "action will not be enqueued again because of retry limit" );
                                        // The rethrow reaches the catch below, which logs the
                                        // action; the action is then dropped and the in-memory key
                                        // stays as it is.
                                        throw;
                                    }
                                }
                                else
                                {
                                    // Any database error other than a timeout is not retried; it
                                    // is logged below and the action is dropped.
                                    throw;
                                }
                            }
                        }
                        catch (Exception xcpt)
                        {
                            // Catching per action keeps one failed write from stopping the rest of
                            // the queue.
                            ClassTrace.TraceError("workerPSK", "action failed: {0}, {1}", act.ToString(), xcpt.Message);
                        }
                    }
                }
                catch (Exception xcpt)
                {
                    ClassTrace.TraceError("workerPSK", "Error in Queue management: {0}", xcpt.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                        ClassTrace.TraceException(xcpt, true);
                }


            }
            while (!m_Stop);
            ClassTrace.TraceInfo("workerPSK", "stopped");

        }

        /// <summary>
        /// Declared before singleton so it already exists when the constructor traces.
        /// </summary>
        protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.CDSWebServices, typeof(LoginIDManager));
        /// <summary>
        /// Built when the class is first used; every static member goes through this one instance.
        /// </summary>
        private static LoginIDManager singleton = new LoginIDManager();

        /// <summary>
        /// Value type stored in the user login maps; the copy in the map is what the expiry cleanup
        /// reads.
        /// </summary>
        public struct LoginData
        {
            public DateTime CreationDate;
            public int UserId;
            public Guid Guid;

            public LoginData(Guid guid, int userId)
            {
                this.Guid = guid;
                this.UserId = userId;
                this.CreationDate = DateTime.UtcNow;
            }

            /// <summary>
            /// Computed from CreationDate in UTC, matching the DateTime.UtcNow comparison in the
            /// cleanup; the 10 minutes here is fixed and separate from the timer interval field.
            /// </summary>
            public DateTime ExpireDate
            {
                get
                {
                    return this.CreationDate.AddMinutes(10);
                }
            }
        }

        // Member Fields for Login Ids and their Mappings to User IDs and Port IDs
        public int m_UserLoginIdExpirationTime = 600000; // ms = 10 minutes
        /// <summary>
        /// Login ID to user mapping for LoginIdType.SystemManager; m_LoginIDUserIDMappingsUaCsta
        /// holds the LoginIdType.UcApplicationService IDs.
        /// </summary>
        System.Collections.Generic.Dictionary <Guid, LoginData > m_LoginIDUserIDMappings;
        System.Collections.Generic.Dictionary <Guid, LoginData > m_LoginIDUserIDMappingsUaCsta;
        /// <summary>
        /// Cache of encrypted keys by user and port ID. The cache is updated first and the database
        /// later through the queue, so the two can differ until the worker catches up.
        /// </summary>
        System.Collections.Generic.Dictionary <int, byte[] >    m_UserIDPSKMappings;
        System.Collections.Generic.Dictionary <int, byte[] >    m_PortIDPSKMappings;
        /// <summary>
        /// Inverse of m_PortIDLoginIDMappings; both must change together under the lock.
        /// </summary>
        System.Collections.Generic.Dictionary <Guid, int > m_LoginIDPortIDMappings;
        System.Collections.Generic.Dictionary <int, Guid > m_PortIDLoginIDMappings;
        /// <summary>
        /// Used from the worker thread without lock(this), so other code should not touch these
        /// after construction.
        /// </summary>
        private DMUser m_dmUser;
        private DataSetUser m_dsUser;
        private DMPortBundle m_dmPortBundle;
        private DataSetPortBundle m_dsPortBundle;
        private SCrypt m_crypt;
        /// <summary>
        /// Signalled by _AddPSKAction and _StopPSKWriter; the worker resets it before each wait.
        /// </summary>
        protected System.Threading.AutoResetEvent m_WaitEvent;
        private System.Threading.Thread m_WorkerThread;
        private bool m_Stop = false;
        private System.Collections.Queue m_Queue = null;

        private System.Timers.Timer m_UserLoginIdTimer;

        // PSKAction class contains m_ItemID which is interpreted differently by the subclasses depending on what it refers to
        internal abstract class PSKAction
        {
            /// <summary>
            /// Set once in the constructor; RetryCounter is read by the worker's timeout handling.
            /// </summary>
            protected int m_ItemID;
            protected int m_RetryCounter;

            /// <summary>
            /// Runs on the worker thread with the manager's shared data managers and data sets;
            /// exceptions are handled by the worker loop.
            /// </summary>
            abstract internal void PerformAction(DMUser dmUser, DataSetUser dsUser, DMPortBundle dmPortBundle, DataSetPortBundle dsPortBundle);
            internal PSKAction(int ItemID)
            { 
                m_ItemID = ItemID;
                m_RetryCounter = 0; 
            }
            public void IncreaseRetryCounter()
            {
                m_RetryCounter++;
            }
            public int RetryCounter
            {
                get
                {
                    return m_RetryCounter;
                }
            }
	
        }
        /// <summary>
        /// Writes a user key: updates the stored row if exactly one exists, otherwise adds a new
        /// row.
        /// </summary>
        class SetUserPSKAction : PSKAction
        {
            protected internal byte[] m_PSK;
            
            internal SetUserPSKAction(int UserID, byte[] PSK)
                : base(UserID)
            {
                this.m_PSK = PSK;
            }
            internal override void PerformAction(DMUser dmUser, DataSetUser dsUser, DMPortBundle dmPortBundle, DataSetPortBundle dsPortBundle)
            {
                dmUser.FillDataSetWithPSK(dsUser, m_ItemID, PSKType.SystemManagerUser);
                // A result of zero rows, or more than one, takes the add branch.
                if (dsUser.PSK.Rows.Count == 1)
                {
                    dsUser.PSK[0].PSK = m_PSK;
                }
                else
                {
                    dsUser.PSK.AddPSKRow(m_ItemID, 0, m_PSK);
                }
                dmUser.UpdateDataSetWithPSK(dsUser);
            }
            public override string ToString()
            {
                return string.Format("SetPSKAction: {0}", m_ItemID);
            }
        }

        /// <summary>
        /// Removes a user's stored row; nothing is written when the fill does not return exactly
        /// one row.
        /// </summary>
        class DeleteUserPSKAction : PSKAction
        {
            internal DeleteUserPSKAction(int UserID)
                : base(UserID)
            {

            }
            internal override void PerformAction(DMUser dmUser, DataSetUser dsUser, DMPortBundle dmPortBundle, DataSetPortBundle dsPortBundle)
            {
                dmUser.FillDataSetWithPSK(dsUser, m_ItemID, PSKType.SystemManagerUser);
                if (dsUser.PSK.Rows.Count == 1)
                {
                    dsUser.PSK[0].Delete();
                    dmUser.UpdateDataSetWithPSK(dsUser);
                }
            }
            public override string ToString()
            {
                return string.Format("DeletePSKAction: {0}", m_ItemID);
            }
        }

        /// <summary>
        /// Port counterpart of SetUserPSKAction, working on the port bundle data set.
        /// </summary>
        class SetPortPSKAction : PSKAction
        {
            protected internal byte[] m_PSK;

            internal SetPortPSKAction(int PortID,byte[] PSK)
                : base(PortID)
            {
                this.m_PSK = PSK;
            }
            internal override void PerformAction(DMUser dmUser, DataSetUser dsUser, DMPortBundle dmPortBundle, DataSetPortBundle dsPortBundle)
            {
                dmPortBundle.FillDataSetWithPSK(dsPortBundle, m_ItemID, PSKType.SystemManagerUser);
                if (dsPortBundle.PortPSK.Rows.Count == 1)
                {
                    dsPortBundle.PortPSK[0].PSK = m_PSK;
                }
                else
                {
                    dsPortBundle.PortPSK.AddPortPSKRow(m_ItemID, 0, m_PSK);
                }
                dmPortBundle.UpdateDataSetWithPSK(dsPortBundle);
            }
            public override string ToString()
            {
                return string.Format("SetPortPSKAction: {0}", m_ItemID);
            }
        }

        /// <summary>
        /// Port counterpart of DeleteUserPSKAction; performs no write unless exactly one stored row
        /// is found.
        /// </summary>
        class DeletePortPSKAction : PSKAction
        {
            internal DeletePortPSKAction(int PortID)
                : base(PortID)
            {

            }
            internal override void PerformAction(DMUser dmUser, DataSetUser dsUser, DMPortBundle dmPortBundle, DataSetPortBundle dsPortBundle)
            {
                dmPortBundle.FillDataSetWithPSK(dsPortBundle, m_ItemID, PSKType.SystemManagerUser);
                if (dsPortBundle.PortPSK.Rows.Count == 1)
                {
                    dsPortBundle.PortPSK[0].Delete();
                    dmPortBundle.UpdateDataSetWithPSK(dsPortBundle);
                }
            }
            public override string ToString()
            {
                return string.Format("DeletePortPSKAction: {0}", m_ItemID);
            }
        }
    }
}

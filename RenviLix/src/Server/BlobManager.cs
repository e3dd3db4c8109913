/*
 * Keeps an in-memory cache of per-user binary blobs and profile elements, keyed by user ID, and
 * writes changes back through one background worker thread. The static entry points forward to one
 * eagerly created instance, whose dictionary of BlobHandler objects is guarded by a
 * ReaderWriterLockSlim. Setters update the cached handler under the write lock. Only if something
 * changed do they enqueue an action, which the worker dequeues and runs, retrying once after
 * resetting handler state on failure. Readers fill the cache on a miss by double-checked locking.
 * Start launches the worker that processes queued actions, and Stop ends its loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ClientUserData;
using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.Transport;
using IpPbx.Web.Model;

namespace RenviLix.Server
{
    public class BlobManager
    {
        /// <summary>
        /// Shared trace source for every static and instance method here, tied to the Db module.
        /// </summary>
        internal static STraceInfo ClassTrace = new STraceInfo(TraceModules.Db, typeof(BlobManager));

        /// <summary>
        /// Created during static initialization, and every static entry point reads it; nothing
        /// shown reassigns it.
        /// </summary>
        private static BlobManager m_sSingleton = new BlobManager();
        /// <summary>
        /// Guards m_BlobList. A ReaderWriterLockSlim built with the default constructor does not
        /// allow recursion, so a thread already holding the write lock must not enter it again;
        /// _OnDBError checks IsWriteLockHeld for this reason.
        /// </summary>
        ReaderWriterLockSlim m_rwLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Cache of one BlobHandler per user ID. Entries are added on first read or write and
        /// removed only by the parameterless Clear.
        /// </summary>
        private Dictionary<int, BlobHandler> m_BlobList;
        /// <summary>
        /// Set by Stop and read by the worker loop; once true, the worker stops dequeuing and
        /// leaves its outer loop.
        /// </summary>
        bool m_Stop;
        /// <summary>
        /// Pending save and reload actions. Producers on any thread enqueue through AddAction, and
        /// only the worker thread dequeues.
        /// </summary>
        ConcurrentQueue<BlobAction> m_Queue = new ConcurrentQueue<BlobAction>();
        /// <summary>
        /// Signalled by AddAction and Stop to wake the worker early from its timed wait.
        /// </summary>
        protected AutoResetEvent m_WaitEvent = new AutoResetEvent(false);
        Thread m_WorkerThread;
        /// <summary>
        /// Tracks the queue length for monitoring: incremented per enqueued action and decremented
        /// per dequeued entry. May be null, so every use is guarded.
        /// </summary>
        private PerformanceCounter pendingActionCount;

        /// <summary>
        /// Runs once for the singleton; the worker thread is not started here but in _Start.
        /// </summary>
        public BlobManager()
        {
            m_BlobList = new Dictionary<int, BlobHandler>();

            /*
             * Performance counter to check if all actions are processed
             */
            pendingActionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.SWCDPPendingBlobActions);
        }


        /// <summary>
        /// Drops the whole cache under the write lock, as done in _Clear().
        /// </summary>
        public static void Clear()
        {
            ClassTrace.Trace("Clear", "()");

            if (m_sSingleton != null)
            {
                m_sSingleton._Clear();
            }
        }

        /// <summary>
        /// Clears one user's handler but keeps its dictionary entry, so later calls reuse that same
        /// handler.
        /// </summary>
        public static void Clear(int userID)
        {
            ClassTrace.TraceInfo("Clear", "({0})", userID);

            if (m_sSingleton != null)
            {
                m_sSingleton._Clear(userID);
            }
        }

        /// <summary>
        /// Runs on the worker in queue order, after any actions already queued.
        /// </summary>
        public static void EnqueueReloadDefaultNameKeyList(int UserID)
        {
            ClassTrace.TraceInfo("EnqueueReloadDefaultNameKeyList", "({0})", UserID);

            AddAction(new ReloadNameKeyListAction(UserID));
        }

        /// <summary>
        /// Runs on the worker thread via ReloadNameKeyListAction and takes only the read lock; a
        /// user who is not cached is not loaded here.
        /// </summary>
        private void _ReloadDefaultNameKeyList(int UserID)
        {
            m_rwLock.EnterReadLock();
            try
            {
                if (m_BlobList.ContainsKey(UserID))
                {
                    BlobHandler h = m_BlobList[UserID];
                }
            }
            finally
            {
                m_rwLock.ExitReadLock();
            }

            ClassTrace.TraceInfo("ReloadDefaultNameKeyList", "Done ({0})", UserID);
        }

        /// <summary>
        /// Unit of work for the worker thread. When ProcessAction throws, the worker calls
        /// OnDBError and then ProcessAction once more, and calls OnDBError again if that retry also
        /// throws.
        /// </summary>
        internal abstract class BlobAction
        {
            public abstract void ProcessAction();
            public abstract void OnDBError();
        }

        /// <summary>
        /// Queued by SetBlob when the cached blob changed; the blob array is held by reference
        /// until the worker runs.
        /// </summary>
        class SaveBlobAction : BlobAction
        {
            int UserID;
            byte[] blobData;

            public SaveBlobAction(int UserID, byte[] blobData)
            {
                this.UserID = UserID;
                this.blobData = blobData;
            }

            public override void ProcessAction()
            {
                // Saves first, then notifies UserData subscribers; if SaveBlob throws, no
                // notification is sent for that attempt.
                m_sSingleton.SaveBlob(UserID, blobData);
                ChangeManager.NotifyChanged(SubscriptionType.UserData, UserID);
            }

            public override void OnDBError()
            {
                // Clears every cached handler and the shared static data before the worker's
                // retry.
                m_sSingleton._OnDBError();
            }
        }

        /// <summary>
        /// Queued by SetBlob with elements when the blob changed; the elements are applied to the
        /// cached entries before the blob is saved.
        /// </summary>
        class SaveBlobAndElementsAction : BlobAction
        {
            int UserID;
            byte[] blobData;
            TUserProfileElement[] elements;

            public SaveBlobAndElementsAction(int UserID, byte[] blobData, TUserProfileElement[] elements)
            {
                this.UserID = UserID;
                this.blobData = blobData;
                this.elements = elements;
            }

            public override void ProcessAction()
            {
                m_sSingleton.SaveBlob(UserID, blobData, elements);
                ChangeManager.NotifyChanged(SubscriptionType.UserData, UserID);
            }

            public override void OnDBError()
            {
                m_sSingleton._OnDBError();
            }
        }

        /// <summary>
        /// Queued when only profile elements need writing, either from SetUserProfileElements or
        /// from SetBlob when the blob itself is unchanged.
        /// </summary>
        class SaveElementsAction : BlobAction
        {
            int UserID;
            TUserProfileElement[] elements;

            public SaveElementsAction(int UserID, TUserProfileElement[] elements)
            {
                this.UserID = UserID;
                this.elements = elements;
            }

            public override void ProcessAction()
            {
                // Subscribers are notified only when _setUserProfileElements reports a change.
                if (m_sSingleton._setUserProfileElements(UserID, elements))
                {
                    ChangeManager.NotifyChanged(SubscriptionType.UserData, UserID);
                }
            }

            /// <summary>
            /// Has no reset step, so on failure the worker retries ProcessAction against the same
            /// cached handler.
            /// </summary>
            public override void OnDBError()
            {
            }
        }

        /// <summary>
        /// Queued by EnqueueReloadDefaultNameKeyList; processing sends no change notification.
        /// </summary>
        class ReloadNameKeyListAction : BlobAction
        {
            int UserID;

            public ReloadNameKeyListAction(int UserID)
            {
                this.UserID = UserID;
            }

            public override void ProcessAction()
            {
                m_sSingleton._ReloadDefaultNameKeyList(UserID);
            }

            public override void OnDBError()
            {
                m_sSingleton._OnDBError();
            }
        }

        /// <summary>
        /// Updates the cache synchronously and leaves the database write to the worker. A user not
        /// yet cached gets a new handler, and BlobHandler.SetBlob decides whether the data counts
        /// as changed. Null or zero-length data throws before any lock is taken.
        /// </summary>
        public static void SetBlob(int userID, byte[] blobData)
        {

            if (blobData==null || blobData.Length == 0)
            {
                throw new ArgumentException("SetBlobSync, Data can not be empty");
            }

            m_sSingleton.m_rwLock.EnterWriteLock();
            // Declared outside the try so its value is still readable after the finally block.
            bool changed = false;
            try
            {
                // Exists in Cache?
                if (m_sSingleton.m_BlobList.ContainsKey(userID))
                {
                    changed = m_sSingleton.m_BlobList[userID].SetBlob(blobData);

                }
                else
                {
                    // Not found, add to Cache
                    BlobHandler handler = new BlobHandler(userID);
                    m_sSingleton.m_BlobList.Add(userID, handler);
                    changed = handler.SetBlob(blobData);
                }

            }
            finally
            {
                m_sSingleton.m_rwLock.ExitWriteLock();
            }

            // The action is queued only after the write lock is released, so the worker, which
            // takes the lock itself in SaveBlob, is not held up by this caller. When unchanged,
            // nothing is queued and only a warning is traced.
            if (changed)
            {
                ClassTrace.TraceInfo("SetBlob", "Blob of user {0} changed", userID);
                AddAction(new SaveBlobAction(userID, blobData));
            }
            else
            {
                ClassTrace.TraceWarning("SetBlob", "Blob of user {0} set but not changed", userID);
            }
        }

        /// <summary>
        /// Same cache update as the two-argument overload; the elements only decide which action is
        /// queued afterwards.
        /// </summary>
        public static void SetBlob(int userID, byte[] blobData, TUserProfileElement[] elements)
        {

            if (blobData == null || blobData.Length == 0)
            {
                throw new ArgumentException("SetBlobSync, Data can not be empty");
            }

            m_sSingleton.m_rwLock.EnterWriteLock();
            bool changed = false;
            try
            {
                // Exists in Cache?
                if (m_sSingleton.m_BlobList.ContainsKey(userID))
                {
                    changed = m_sSingleton.m_BlobList[userID].SetBlob(blobData);

                }
                else
                {
                    // Not found, add to Cache
                    BlobHandler handler = new BlobHandler(userID);
                    m_sSingleton.m_BlobList.Add(userID, handler);
                    changed = handler.SetBlob(blobData);
                }

            }
            finally
            {
                m_sSingleton.m_rwLock.ExitWriteLock();
            }

            // Three outcomes: a changed blob saves blob and elements together; an unchanged blob
            // with at least one element saves only the elements; otherwise nothing is queued.
            // E.g., an identical blob with two elements queues a SaveElementsAction for those two.
            if (changed)
            {
                ClassTrace.TraceInfo("SetBlob", "Blob of user {0} changed", userID);
                AddAction(new SaveBlobAndElementsAction(userID, blobData, elements));
            }
            else
            {
                if (elements != null && elements.Length > 0)
                {
                    ClassTrace.TraceInfo("SetBlob", "Blob of user {0} set but not changed but elements will be written", userID);
                    AddAction(new SaveElementsAction(userID, elements));
                }
                else
                {
                    ClassTrace.TraceWarning("SetBlob", "Blob of user {0} set but not changed", userID);
                }
            }
        }


        /// <summary>
        /// Synchronous variant: the database write runs on the calling thread while the write lock
        /// is held, so readers of every user wait until it completes. Failures are not rethrown;
        /// after a failed retry the caller returns normally, with the error only traced.
        /// </summary>
        public static void SetBlobSync(int UserID, byte[] Data)
        {
            ClassTrace.TraceWarning("SetBlobSync", "({0})", UserID);

            if (Data == null || Data.Length == 0)
            {
                throw new ArgumentException("SetBlobSync, Data can not be empty");
            }

            bool changed = false;
            m_sSingleton.m_rwLock.EnterWriteLock();
            try
            {
                BlobHandler handler;
                if (m_sSingleton.m_BlobList.ContainsKey(UserID))
                {
                    handler = m_sSingleton.m_BlobList[UserID];
                    changed = handler.SetBlob(Data);
                }
                else
                {
                    // Not found, add to list ( = Cache)
                    handler = new BlobHandler(UserID);
                    m_sSingleton.m_BlobList.Add(UserID, handler);
                    changed = handler.SetBlob(Data);
                }

                try
                {
                    if (changed)
                    {
                        // Identical data makes SetBlob report no change, so no database write
                        // happens.
                        handler.SaveBlob(Data, null, true);
                    }
                }
                catch (Exception e)
                {
                    ClassTrace.TraceError("SetBlobSync", "failed: {0}", e.Message);
                    ClassTrace.TraceException(e);

                    try
                    {
                        // Retry
                        m_sSingleton._OnDBError();
                        handler.SaveBlob(Data, null, true);
                    }
                    catch (Exception e2)
                    {
                        // Second failure: state is cleared again, any exception from that is
                        // swallowed, and the error is traced.
                        try
                        {
                            m_sSingleton._OnDBError();
                        }
                        catch { }

                        ClassTrace.TraceError("SetBlobSync", "failed: {0}", e.Message);
                        ClassTrace.TraceException(e2);

                    }
                }
            }
            finally
            {
                m_sSingleton.m_rwLock.ExitWriteLock();
            }
        }

        public static byte[] GetBlob(int UserID)
        {
            // Enumerable.ToArray returns a new array, so callers can modify the result without
            // touching the cached blob.
            return m_sSingleton._GetBlob(UserID).ToArray();
        }

        public static TUserProfileElement[] GetUserProfileElements(int UserID, string[] keyList)
        {
            // On a cache miss this creates and caches a handler for the user.
            return m_sSingleton._GetUserProfileElements(UserID, keyList);
        }

        public static int GetUserProfileElementIntValue(int userID, string key, int defaultValue)
        {
            // Asks for a single key. An empty or null result returns the default, otherwise the
            // first element's integer value; e.g., a missing key with default 5 returns 5.
            var elements = GetUserProfileElements(userID, new[] { key });
            if (elements == null || elements.Length == 0)
            {
                return defaultValue;
            }

            return elements[0].ValueInt;
        }

        public static void SetUserProfileElements(int UserID, TUserProfileElement[] elements)
        {
            // Asynchronous: the write and any UserData notification happen later on the worker.
            AddAction(new SaveElementsAction(UserID, elements));
        }

        /// <summary>
        /// Runs on the worker thread. An exception inside the lock is traced and rethrown, so the
        /// worker's retry path sees failures raised here. A user who is not in the
        /// cache is skipped without a save.
        /// </summary>
        private void SaveBlob(int userID, byte[] blobData, TUserProfileElement[] elements = null)
        {
            if(elements!=null)
            {
                ClassTrace.TraceVerbose("SaveBlob", "(UserId: {0}, BobSize {1}, Elements: {2})", userID, blobData.Length, elements.Length);
            }
            else
            {
                ClassTrace.TraceVerbose("SaveBlob", "(UserId: {0}, BobSize {1})", userID, blobData.Length);
            }

            // An upgradeable read lock admits concurrent plain readers but excludes writers and
            // other upgradeable readers while values are copied and the blob is saved.
            m_rwLock.EnterUpgradeableReadLock();
            try
            {
                if (m_BlobList.ContainsKey(userID))
                {
                    if (elements != null)
                    {
                        foreach (TUserProfileElement element in elements)
                        {
                            bool changed = false;
                            // The out flag is not used here; the returned entry is updated in
                            // place.
                            ClientUserDataListEntry profileData = m_BlobList[userID].GetUserProfileElement(element.Key, out changed);
                            profileData.ValueInt = element.ValueInt;
                            profileData.ValueString = element.ValueString;
                        }
                    }
                    // The blob is saved after all element values are copied into the cached
                    // entries.
                    m_BlobList[userID].SaveBlob(blobData, null, true);                    
                }

            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SaveBlob", e.Message);
                throw;
            }
            finally
            {
                m_rwLock.ExitUpgradeableReadLock();
            }

            ClassTrace.TraceVerbose("SaveBlob", "done");
        }

        /// <summary>
        /// Clears under the write lock; an unknown user ID is ignored.
        /// </summary>
        void _Clear(int userId)
        {
            m_rwLock.EnterWriteLock();
            try
            {
                if (m_BlobList.ContainsKey(userId))
                {
                    m_BlobList[userId].Clear(true);
                }
             }
            finally
            {
                m_rwLock.ExitWriteLock();
            }
      }


        /// <summary>
        /// Double-checked lookup: a hit under the shared read lock returns at once, and a miss
        /// repeats the check under the exclusive write lock, where the dictionary may be changed.
        /// </summary>
        private byte[] _GetBlob(int UserID)
        {
            m_rwLock.EnterReadLock();
            try
            {
                ClassTrace.TraceVerbose("_GetBlob", "({0}) Checking blob list (ReadLock)", UserID);

                // Exists in Cache?
                if (m_BlobList.ContainsKey(UserID))
                {
                    ClassTrace.TraceInfo("_GetBlob", "({0}) Blob found in list", UserID);
                    // Returns the handler's own array; GetBlob copies it before handing it out.
                    return m_BlobList[UserID].Blob;
                }
            }
            finally
            {
                m_rwLock.ExitReadLock();
            }


            // Not found, read from DB
            // Write lock as we need to change the Blob List (Cache). First check again whether another thread has added it

            m_rwLock.EnterWriteLock();
            try
            {
                ClassTrace.TraceVerbose("_GetBlob", "({0}) Searching for handler in list (WriteLock)", UserID );
                // If another thread added a handler in the gap between the two locks, it is
                // reused rather than replaced.
                BlobHandler handler;
                if (m_BlobList.ContainsKey(UserID))
                {
                    ClassTrace.TraceWarning("_GetBlob", "({0}) Using existing handler in list", UserID);

                    handler = m_BlobList[UserID];
                }
                else
                {
                    ClassTrace.TraceVerbose("_GetBlob", "({0}) Adding new handler to list", UserID);
                    // Not found, add to Cache
                    handler = new BlobHandler(UserID);
                    m_BlobList.Add(UserID, handler);
                }

                ClassTrace.TraceInfo("_GetBlob", "({0}) done. Read from DB. New list size {1}", UserID, m_BlobList.Count);

                // The blob is read while the write lock is still held, so other threads wait
                // during the first load of this user.
                return handler.Blob;
            }
            finally
            {
                m_rwLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Finds or creates the handler the same way as _GetBlob, then converts the handler's
        /// entries for the requested keys into transport elements.
        /// </summary>
        private TUserProfileElement[] _GetUserProfileElements(int UserID, string[] keyList)
        {
            BlobHandler handler = null;
            m_rwLock.EnterReadLock();
            try
            {
                ClassTrace.TraceVerbose("_GetUserProfileElements", "({0}) Searching for handler in list (ReadLock)", UserID);

                // Exists in Cache?
                if (m_BlobList.ContainsKey(UserID))
                {
                    ClassTrace.TraceInfo("_GetUserProfileElements", "({0}) done. Handler found in list", UserID);
                    handler = m_BlobList[UserID];
                }
            }
            finally
            {
                m_rwLock.ExitReadLock();
            }

            // handler is still null only when the read-locked lookup missed.
            if (handler == null)
            {
                // Not found, read from DB
                // Write lock as we need to change the Blob List (Cache). First check again whether another thread has added it
                m_rwLock.EnterWriteLock();
                try
                {
                    // A handler added by another thread between the two locks is reused, not
                    // replaced.
                    ClassTrace.TraceVerbose("_GetUserProfileElements", "({0}) Searching for handler in list (WriteLock)", UserID);
                    if (m_BlobList.ContainsKey(UserID))
                    {
                        ClassTrace.TraceWarning("_GetUserProfileElements", "({0}) Using existing handler in list", UserID);
                        handler = m_BlobList[UserID];
                    }
                    else
                    {
                        ClassTrace.TraceVerbose("_GetUserProfileElements", "({0}) Adding new handler to list", UserID);
                        // Not found, add to Cache
                        handler = new BlobHandler(UserID);
                        m_BlobList.Add(UserID, handler);
                    }

                    ClassTrace.TraceInfo("_GetUserProfileElements", "({0}) done. Read from DB. New list size {1}", UserID, m_BlobList.Count);
                }
                finally
                {
                    m_rwLock.ExitWriteLock();
                }
            }



            ClassTrace.TraceInfo("_GetUserProfileElements", "({0}) done. Read from DB. New list size {1}", UserID, m_BlobList.Count);

            // i indexes the output array in step with the foreach over the list.
            int i = 0;
            List<ClientUserDataListEntry> profileElements = handler.GetUserProfileElements(keyList);
            // Sized to the number of entries returned, not to keyList; e.g., three keys of which
            // the handler returns two give a two-element array.
            TUserProfileElement[] elements = new TUserProfileElement[profileElements.Count];
            
            ClassTrace.TraceVerbose("_GetUserProfileElements", "({0}) Updating UserProfileElements", UserID);
            foreach (ClientUserDataListEntry pe in profileElements)
            {
                
                elements[i] = new TUserProfileElement();
                // The stored entry carries a key identifier; GetKeyName maps it back to the key
                // name callers use.
                elements[i].Key = ClientDataKeyList.GetKeyName(pe.UserDataKey);
                elements[i].ValueInt = pe.ValueInt;
                elements[i].ValueString = pe.ValueString;
                ClassTrace.TraceInfo("_GetUserProfileElements", "Element: {0}, ValueInt: {1} ValueString:{2} done.", elements[i].Key, elements[i].ValueInt, elements[i].ValueString);

                i++;
            }

            return elements;
        }



        /// <summary>
        /// Runs on the worker via SaveElementsAction. Copies each element's values into the cached
        /// entry, then calls SubmitChanges once for the user. A user not in the cache is skipped
        /// and false is returned.
        /// </summary>
        private bool _setUserProfileElements(int UserID, TUserProfileElement[] elements)
        {
            var changed = false;
            ClassTrace.TraceInfo("_setUserProfileElements", "({0})", UserID);

            m_rwLock.EnterWriteLock();
            try
            {
                if (m_BlobList.ContainsKey(UserID))
                {
                    foreach (TUserProfileElement element in elements)
                    {
                        // changed is assigned from each lookup's out argument, and the
                        // PropertyChanged handler sets it to true when a copied value raises that
                        // event; the final value decides whether the action notifies subscribers.
                        var profileData = m_BlobList[UserID].GetUserProfileElement(element.Key, out changed);
                        profileData.PropertyChanged += (o, e) => { changed = true; };
                        profileData.ValueInt = element.ValueInt;
                        profileData.ValueString = element.ValueString;
                    }
                    
                    // One submit per call, after all elements are applied.
                    m_BlobList[UserID].SubmitChanges();
                }                
            }
            finally
            {
                m_rwLock.ExitWriteLock();
            }
            ClassTrace.TraceInfo("_setUserProfileElements", "done (data changed = {0})", changed);
            return changed;
        }

        /// <summary>
        /// Clears each handler, empties the dictionary, then resets BlobHandler's shared static
        /// data, all under one write lock so no reader sees a partial state.
        /// </summary>
        private void _Clear()
        {
            m_rwLock.EnterWriteLock();
            try
            {
                foreach (BlobHandler handler in m_BlobList.Values)
                {
                    handler.Clear(true);
                }

                m_BlobList.Clear();

                BlobHandler.ResetStatic();
            }
            finally
            {
                m_rwLock.ExitWriteLock();
            }

            ClassTrace.TraceVerbose("_Clear", "done");
        }

        /// <summary>
        /// Resets cached state after a failed database operation. Handlers stay in the dictionary
        /// and are cleared with false, not true as in _Clear; the static data is reset as well.
        /// </summary>
        private void _OnDBError()
        {
            ClassTrace.TraceVerbose("_OnDBError", "start");

            // Called both from worker actions, which hold no lock, and from SetBlobSync, which
            // already holds the write lock; lockTaken records whether this call must enter and
            // later exit the lock.
            bool lockTaken = !m_rwLock.IsWriteLockHeld;
            if (lockTaken)
            {
                m_rwLock.EnterWriteLock();
            }
            try
            {
                foreach (BlobHandler handler in m_BlobList.Values)
                {
                    handler.Clear(false);
                }

                BlobHandler.ResetStatic();
            }
            finally
            {
                if (lockTaken)
                {
                    m_rwLock.ExitWriteLock();
                }
            }

            ClassTrace.TraceVerbose("_OnDBError", "done");
        }

        /// <summary>
        /// Starts the BlogList Manager
        /// Called by the persistency layer 
        /// </summary>
        /// <param name="blobMigrationActive">Indicates whether Blob Migration is activated</param>
        public static void Start(bool blobMigrationActive)
        {
            // Static handler configuration is set before the worker starts, so queued actions see
            // it.
            BlobHandler.BlobMigrationActive = blobMigrationActive;
            BlobHandler.UserNumbers = NumberList.Instance();
            m_sSingleton._Start();
        }

        /// <summary>
        /// Stops the BlogList Manager
        /// Called by the persistency layer 
        /// </summary>
        public static void Stop()
        {
            // Only signals the worker; it does not wait for the thread, which may still be
            // finishing an action when Stop returns.
            ClassTrace.TraceInfo("Stop", "()");

            if (m_sSingleton != null)
            {
                m_sSingleton.m_Stop = true;
                m_sSingleton.m_WaitEvent.Set();
            }
        }


        /// <summary>
        /// With migration active, going active loads the static data and every user's blob into the
        /// cache, and going passive clears it. Unlike OnServiceStart, there is no retry: a failing
        /// user ends the loop and the exception reaches the caller.
        /// </summary>
        public static void SetActiveState(bool active)
        {
            ClassTrace.Trace("SetActiveState", "({0})", active);

            // If Blob processing is not active, only clear the cache
            if (!BlobHandler.BlobMigrationActive)
            {
                Clear();
                return;
            }

            if (active)
            {
                BlobHandler.LoadStatic();

                DMClientUserData dm = new DMClientUserData();
                int i = 0;
                foreach (int userId in dm.GetAllUserIDs())
                {
                    // The result is discarded; the call only fills the cache.
                    GetBlob(userId);
                    i++;
                }

                ClassTrace.Trace("SetActiveState", "{0} binary blobs loaded", i);
            }
            else
            {
                // Server has become passive
                Clear();
            }

            ClassTrace.Trace("SetActiveState", "({0}) done", active);
        }

        /// <summary>
        /// Used at service start
        /// All Ip-Dialer Blobs need to be in memory at startup. This is especially required
        /// for changes in the shared policies. All changes to Shared Policies need to be applied
        /// to all Ip-Dialer Profiles
        /// </summary>
        public static void OnServiceStart()
        {
            ClassTrace.TraceVerbose("OnServiceStart", "()");

            if (!BlobHandler.BlobMigrationActive)
            {
                return;
            }

            // Up to three passes. Each failure increments retries, and the third failure makes
            // retries 3, which is above 2, so the method returns without the final trace. A
            // successful pass ends the loop.
            bool success = false;
            int retries = 0;

            do
            {
                try
                {
                    ClassTrace.TraceVerbose("OnServiceStart", "LoadStatic");
                    BlobHandler.LoadStatic();

                    DMClientUserData dm = new DMClientUserData();
                    ClassTrace.TraceVerbose("OnServiceStart", "Loading all blobs");

                    int i = 0;
                    foreach (int userId in dm.GetAllUserIDs())
                    {
                        try
                        {
                            GetBlob(userId);
                        }
                        catch (Exception ex)
                        {
                            // Wraps the error so the trace names the failing user. It aborts the
                            // whole pass, which then restarts from the beginning, reloading static
                            // data.
                            throw new Exception(String.Format("GetBlob failed for user {0} with exception: '{1}'",
                                userId, ex.Message));
                        }

                        i++;
                    }

                    ClassTrace.TraceVerbose("OnServiceStart", "{0} binary blobs loaded", i);

                    success = true;
                }
                catch (Exception e)
                {
                    ClassTrace.TraceWarning("OnServiceStart",
                        "Loading all blobs during service start failed. Exception message: {0}", e.Message);

                    retries++;
                    success = false;

                    if (retries > 2)
                    {
                        ClassTrace.TraceWarning("OnServiceStart", "No retry");
                        return;
                    }
                }
            } while (!success);

            ClassTrace.Trace("OnServiceStart", "() done");
        }


        /// <summary>
        /// Returns the permissions whose profile element for this user has an integer value above
        /// zero; e.g., 1 grants, while 0, a negative value or a missing element does not.
        /// </summary>
        public static ICollection<Permission> GetFunctionalPermissions(int userId)
        {         
            var permissions = new List<Permission>();
            var permissionKeys = new List<string>();
            foreach (Permission permission in Enum.GetValues(typeof(Permission)))
            {
                // Permission.Grr is left out of the requested keys.
                if (permission != Permission.Grr)
                    permissionKeys.Add(permission.ToString());
            }

            // ToDictionary throws if the returned elements contain the same key twice.
            var userProfileElements = GetUserProfileElements(userId, permissionKeys.ToArray()).ToDictionary(x => x.Key);

            foreach (var permission in Enum.GetValues(typeof(Permission)))
            {
                if (userProfileElements.ContainsKey(permission.ToString()) && userProfileElements[permission.ToString()].ValueInt>0)
                {
                    permissions.Add((Permission)permission);
                }
            }

            return permissions;
        }

        /// <summary>
        /// Null actions are ignored. The enqueue comes before the signal, so a worker woken by the
        /// signal finds the action.
        /// </summary>
        private static void AddAction(BlobAction action)
        {
            if (action != null)
            {
                m_sSingleton.m_Queue.Enqueue(action);
                if (m_sSingleton.pendingActionCount != null)
                {
                    m_sSingleton.pendingActionCount.Increment();
                }
                m_sSingleton.m_WaitEvent.Set();
            }
        }

        /// <summary>
        /// Resets m_Stop so a stopped manager can run again, then starts a new worker thread.
        /// </summary>
        private void _Start()
        {
            ClassTrace.TraceVerbose("_Start", "()");

            m_Stop = false;
            m_WorkerThread = new Thread(worker);
            m_WorkerThread.Name = "BlobManager.Worker";
            m_WorkerThread.Start();

            // Init default Key List
            ClientDataKeyList.GetKeys();
        }


        /// <summary>
        /// Each pass waits, when the queue is empty and no stop is requested, until signalled or
        /// for up to 100000 ms, then drains the queue. The timeout makes the loop recheck m_Stop
        /// and the queue even without a signal.
        /// </summary>
        void worker()
        {
            ClassTrace.TraceVerbose("worker", "starting");

            do
            {

                try
                {
                    // If list is empty wait until event. This is to avoid an infinite loop
                    if (m_Queue.Count == 0 && !m_Stop)
                    {
                        m_WaitEvent.Reset();
                        m_WaitEvent.WaitOne(100000, false);
                    }

                    
                    BlobAction action = null;

                    // Draining ends as soon as m_Stop is set or the queue is empty.
                    while (m_Queue.TryDequeue(out action) && !m_Stop)
                    {
                        ClassTrace.TraceVerbose("BlobWorker", "Queue size {0}", m_Queue.Count);

                        // Process Action

                        if (action == null)
                        {
                            // Null entries are traced and skipped; the counter is still
                            // decremented for them.
                            ClassTrace.TraceError("BlobWorker", "null action in queue");
                        }
                        else
                        {
                            try
                            {
                                action.ProcessAction();

                            }
                            catch (Exception e1)
                            {
                                ClassTrace.TraceWarning("BlobWorker", "action failed: {0}, {1}",
                                    action.ToString(), e1.Message);
                                ClassTrace.TraceException(e1);

                                // Possible DB connection problem. Retry once
                                try
                                {
                                    // OnDBError resets state, then ProcessAction runs exactly once
                                    // more. A second failure calls OnDBError again, ignores errors
                                    // from it, traces, and moves on to the next entry without
                                    // requeuing the action.
                                    action.OnDBError();
                                    action.ProcessAction();
                                }
                                catch (Exception e2)
                                {
                                    try
                                    {
                                        action.OnDBError();
                                    }
                                    catch { }

                                    ClassTrace.TraceError("BlobWorker", "retry action failed: {0}, {1}",
                                        action.ToString(), e2.Message);
                                    ClassTrace.TraceException(e2);

                                }
                            }
                        }
                        // Decremented once per dequeued entry, whether it succeeded, failed or was
                        // null.
                        if (m_sSingleton.pendingActionCount != null)
                        {
                            m_sSingleton.pendingActionCount.Decrement();   
                        }                       
                    }

                }
                catch (Exception e)
                {
                    // Errors outside individual actions are traced and the outer loop continues
                    // unless stopped; the full exception is traced only at verbose level.
                    ClassTrace.TraceError("BlobWorker", "Error in Queue management: {0}", e.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(e);
                    }
                }
            } while (!m_Stop);  // Run until Stop signaled

            ClassTrace.TraceInfo("BlobWorker", "stopped");
        }
    }
}

/*
 * Compares parallel call entries against a snapshot and reports each one as changed, removed or
 * added through ChangeManager. Removals and additions are also logged to a UserChangeLog supplied
 * by the caller. Each constructor snapshots rows into OriginalsMap keyed by EntryID, taken from a
 * whole user data set, a phone client data set or a single user row. The user-based constructors
 * also queue removals taken from TUserEnum deleted entries. A matching DetectChanges overload then
 * compares current rows with the snapshot and notifies changes first, then removals, then
 * additions, clearing the queues as it goes.
 */
using System;
using System.Collections.Generic;

using LanvaNex.Datamanager;

using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Users;


namespace RenviLix.ChangeManagement.Detection
{
    public class ParallelCallChangeDetection
    {
        private List<TParallelCall> RemovedList ;
        private List<TParallelCall> NewList ;
        /// <summary>
        /// Snapshot keyed by EntryID. The whole-set and phone-client DetectChanges overloads add
        /// newly found entries to it, so an entry reported as new once is treated as existing on
        /// the next call.
        /// </summary>
        private Dictionary <int,TParallelCall> OriginalsMap ;
        /// <summary>
        /// Supplied by the caller. This class adds user names and entries to it but never calls
        /// WriteChangeLog.
        /// </summary>
        private UserChangeLog changeLog ;
        
        #region Constructors Users
        public ParallelCallChangeDetection(DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            
            this.OriginalsMap = new Dictionary<int, TParallelCall>(ds.Users.Count);
            foreach (DataSetUser.UsersRow userRow in ds.Users)
            {
                // Each user's name is registered with the log, including users that have no
                // parallel calls.
                this.changeLog.AddUserName(userRow.UserID, userRow.Name);
                foreach (DataSetUser.ParallelCallsRow callRow in userRow.GetParallelCallsRows())
                {
                    // Dictionary.Add throws on a duplicate EntryID, even across different users.
                    this.OriginalsMap.Add (callRow.EntryID, getConfig (callRow) );
                }
            }

            // The capacity is only a hint, since one deleted user can contribute several entries.
            RemovedList = new List<TParallelCall>(tUserEnum.UsersDeletedEntries.Length);
            // For a deleted user, both its remaining and its deleted parallel call entries are
            // queued as removed, so every call of that user is reported gone.
            foreach (TUserEnum.TUserEntry userEntry in tUserEnum.UsersDeletedEntries)
            {
                foreach (TParallelCallEnum.TParallelCallEntry tPCEntry in userEntry.m_TParallelCallEnum.ParallelCallsEntries)
                {
                    // Ids not in the snapshot are skipped, so an entry unknown to the data set
                    // produces no removal.
                    if (this.OriginalsMap.ContainsKey(tPCEntry.m_EntryID))
                    {
                        RemovedList.Add(this.OriginalsMap[tPCEntry.m_EntryID]);
                    }
                }
             
                foreach (TParallelCallEnum.TParallelCallEntry tPCEntry in userEntry.m_TParallelCallEnum.ParallelCallsDeletedEntries)
                {
                    if (this.OriginalsMap.ContainsKey(tPCEntry.m_EntryID))
                    {
                        RemovedList.Add(this.OriginalsMap[tPCEntry.m_EntryID]);
                    }
                }
            }
            // For a kept user, only the entries listed as deleted are queued as removed.
            foreach (TUserEnum.TUserEntry userEntry in tUserEnum.UsersEntries)
            {
                foreach (TParallelCallEnum.TParallelCallEntry tPCEntry in userEntry.m_TParallelCallEnum.ParallelCallsDeletedEntries)
                {
                    if (this.OriginalsMap.ContainsKey(tPCEntry.m_EntryID))
                    {
                        RemovedList.Add(this.OriginalsMap[tPCEntry.m_EntryID]);
                    }
                }
            }


            NewList = new List<TParallelCall>();
        }
        /// <summary>
        /// This constructor only builds the snapshot and leaves RemovedList null.
        /// DetectChanges(DataSetPhoneClient, List&lt;int&gt;) creates that list, so that overload
        /// is the one to use with this instance; the others iterate RemovedList.
        /// </summary>
        public ParallelCallChangeDetection(DataSetPhoneClient ds, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            
            this.OriginalsMap = new Dictionary<int, TParallelCall>(ds.Users.Count);
            foreach (DataSetPhoneClient.ParallelCallsRow callRow in ds.ParallelCalls)
            {
                this.OriginalsMap.Add (callRow.EntryID, getConfig (callRow) );
            }


            NewList = new List<TParallelCall>();
        }
        /// <summary>
        /// Single-user variant: it snapshots only this user's calls and queues that user's
        /// explicitly deleted entries.
        /// </summary>
        public ParallelCallChangeDetection(DataSetUser.UsersRow userRow, TUserEnum.TUserEntry entry, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            
            this.OriginalsMap = new Dictionary<int, TParallelCall>(userRow.GetParallelCallsRows().Length);
            this.changeLog.AddUserName(userRow.UserID, userRow.Name);
            foreach (DataSetUser.ParallelCallsRow callRow in userRow.GetParallelCallsRows())
            {
                this.OriginalsMap.Add (callRow.EntryID, getConfig (callRow) );
            }

            RemovedList = new List<TParallelCall>();
       
            // Only entries explicitly listed as deleted are queued here, as for a kept user in the
            // whole-set constructor.
            foreach (TParallelCallEnum.TParallelCallEntry tPCEntry in entry.m_TParallelCallEnum.ParallelCallsDeletedEntries)
            {
                if (this.OriginalsMap.ContainsKey(tPCEntry.m_EntryID))
                {
                    RemovedList.Add(this.OriginalsMap[tPCEntry.m_EntryID]);
                }
            }

            NewList = new List<TParallelCall>();
        }

        #endregion
        
        #region DetectChanges Users
        /// <summary>
        /// Compares one user's rows with the snapshot. New entries are queued here but not added to
        /// OriginalsMap.
        /// </summary>
        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            List<TParallelCall> changedList = new List<TParallelCall>();
            foreach (DataSetUser.ParallelCallsRow callRow in userRow.GetParallelCallsRows())
            {
                // A row is new when its EntryID is absent from the snapshot. Otherwise
                // changedParallelCallConfig both compares the row and copies its values into the
                // stored object.
                if (!this.OriginalsMap.ContainsKey(callRow.EntryID))
                {
                    NewList.Add(getConfig(callRow));
                }
                else if (changedParallelCallConfig(this.OriginalsMap[callRow.EntryID], callRow))
                {
                    // The stored object, which now holds the row's current values, is the one
                    // passed to the notification.
                    changedList.Add(this.OriginalsMap[callRow.EntryID]);
                }
            }

            foreach (TParallelCall call in changedList)
            {
                // The flags (false, false) mark a change. Changes are notified but not written to
                // the log.
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, false, false);
            }
            changedList.Clear();


            foreach (TParallelCall call in RemovedList)
            {
                // In this overload the log entry is written before the notification; the other two
                // overloads notify first.
                changeLog.LogParallelCallRemoved(call);
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, true, false);
            }
            RemovedList.Clear();

            foreach (TParallelCall call in NewList)
            {
                changeLog.LogParallelCallAdded(call);
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, false, true);
            }
            NewList.Clear();
        }
        public void DetectChanges(DataSetUser ds)
        {
            List<TParallelCall> changedList = new List<TParallelCall>();
            foreach (DataSetUser.UsersRow userRow in ds.Users)
            {
                foreach (DataSetUser.ParallelCallsRow callRow in userRow.GetParallelCallsRows())
                {
                    if (!this.OriginalsMap.ContainsKey(callRow.EntryID))
                    {
                        TParallelCall newCall = getConfig(callRow);
                        NewList.Add(newCall);
                        // The new entry is stored in the snapshot, so the next call finds it and
                        // only checks it for changes.
                        this.OriginalsMap.Add(callRow.EntryID, newCall);
                    }
                    else if (changedParallelCallConfig(this.OriginalsMap[callRow.EntryID], callRow))
                    {
                        changedList.Add(this.OriginalsMap[callRow.EntryID]);
                    }
                }
            }
            foreach (TParallelCall call in changedList)
            {
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, false, false);
            }
            changedList.Clear();

            foreach (TParallelCall call in RemovedList)
            {
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, true, false);
                changeLog.LogParallelCallRemoved(call);
            }
            RemovedList.Clear();
            foreach (TParallelCall call in NewList)
            {
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, false, true);
                changeLog.LogParallelCallAdded(call);
            }
            NewList.Clear();
        }
        #endregion

        #region DetectChanges Phone Client
        public void DetectChanges(DataSetPhoneClient ds, List<int> removedEntries)
        {
            // Any previously queued removals are replaced by those for the given ids. Ids missing
            // from the snapshot are ignored, and removed entries stay in OriginalsMap.
            RemovedList = new List<TParallelCall>();
            List<TParallelCall> changedList = new List<TParallelCall>();

            foreach (int id in removedEntries)
            {
                if (this.OriginalsMap.ContainsKey(id))
                {
                    RemovedList.Add(this.OriginalsMap[id]);
                }
            }
        
            foreach (DataSetPhoneClient.ParallelCallsRow callRow in ds.ParallelCalls)
            {
                if (!this.OriginalsMap.ContainsKey(callRow.EntryID))
                {
                    TParallelCall newCall = getConfig(callRow);
                    NewList.Add(newCall);
                    // As in the whole-set overload, the new entry joins the snapshot so that a
                    // later call does not report it again.
                    this.OriginalsMap.Add(callRow.EntryID, newCall);
                }
                else if (changedParallelCallConfig(this.OriginalsMap[callRow.EntryID], callRow))
                {
                    changedList.Add(this.OriginalsMap[callRow.EntryID]);
                }
            }
            foreach (TParallelCall call in changedList)
            {
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, false, false);
            }
            changedList.Clear();

            foreach (TParallelCall call in RemovedList)
            {
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, true, false);
                changeLog.LogParallelCallRemoved(call);
            }
            RemovedList.Clear();
            foreach (TParallelCall call in NewList)
            {
                ChangeManager.NotifyParallelCallChanged(call.EntryID, call, false, true);
                changeLog.LogParallelCallAdded(call);
            }
            NewList.Clear();
        }
        #endregion

        #region Helpers

        // retrieve the parallel call configuration from a data row; by value, not reference.
        internal static TParallelCall getConfig(DataSetUser.ParallelCallsRow callRow)
        {
            // A fresh object is filled from the row, so the snapshot holds values rather than a
            // reference to the DataRow.
            TParallelCall p = new TParallelCall();
            applyParallelCall(p, callRow);
            return p;
        }
        internal static TParallelCall getConfig(DataSetPhoneClient.ParallelCallsRow callRow)
        {
            TParallelCall p = new TParallelCall();
            applyParallelCall(p, callRow);
            return p;
        }

        // set the configuration properties of the given parallel call instance from the data row values.
        private static void applyParallelCall(TParallelCall config, DataSetUser.ParallelCallsRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }
        private static void applyParallelCall(TParallelCall config, DataSetPhoneClient.ParallelCallsRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }
        

        // return true if any field of the row differs from the respective property of the configuration object.
        internal bool changedParallelCallConfig(TParallelCall config, DataSetUser.ParallelCallsRow row)
        {
            // The tracker is subscribed only while the row's values are applied. HasBeenChanged
            // therefore reflects only PropertyChanged events raised on config by that apply, and
            // config keeps the applied values afterwards.
            ChangeTracker tc = new ChangeTracker (false);
            config.PropertyChanged += tc.PropertyChangedEventHandler;
            applyParallelCall(config, row);
            // Unsubscribing stops this short-lived tracker from receiving events from later
            // updates to the same snapshot object.
            config.PropertyChanged -= tc.PropertyChangedEventHandler;
            return tc.HasBeenChanged;
        }

        internal bool changedParallelCallConfig(TParallelCall config, DataSetPhoneClient.ParallelCallsRow row)
        {
            // Same comparison as the DataSetUser overload, here for phone client rows.
            ChangeTracker tc = new ChangeTracker (false);
            config.PropertyChanged += tc.PropertyChangedEventHandler;
            applyParallelCall(config, row);
            config.PropertyChanged -= tc.PropertyChangedEventHandler;
            return tc.HasBeenChanged;
        }


        #endregion
    }
}

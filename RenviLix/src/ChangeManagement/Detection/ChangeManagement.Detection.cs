/*
 * Four detector classes snapshot configuration objects built from data set rows, then compare them
 * with the rows passed later and raise ChangeManager notifications for changed, removed and added
 * ports or users. Each keeps an OriginalsMap keyed by ID, a RemovedList filled in the constructor
 * from the deleted-entry enumeration, and a NewList filled while detecting. A change is found by
 * attaching a ChangeTracker to the snapshot's events, re-applying the row's values with
 * Helper.ApplyPropertyValues, and reading HasBeenChanged; this also updates the snapshot in place.
 * The constructor must run while the data set still holds the old values, and a detect method runs
 * afterwards.
 */
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Groups;
using RenviLix.Transport.PortBundle;
using RenviLix.Transport.Users;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// This class detects the attribute TPort::HostEmulationEnabled, that has changed 
    /// and propagates this change to all connected client (for privacy it does not 
    /// notify the client that has initiated the change).
    /// </summary>
    public class PortHostEnabledChangeDetection
    {
        /// <summary>
        /// The list of removed port id´s
        /// </summary>
        private List<TPortHostEnabled> RemovedList;        

        /// <summary>
        /// The list of new ports.
        /// </summary>
        private List<TPortHostEnabled> NewList;

        /// <summary>
        /// Mapping TPortHostEnabled configuration to PortID.
        /// </summary>
        private Dictionary<int, TPortHostEnabled> OriginalsMap;

        /// <summary>
        /// Encapsulates logging transparently.
        /// </summary> 
        private PortChangeLog changeLog;



        /// <summary>
        /// Snapshots every port in the data set, then puts into RemovedList the snapshots of all
        /// ports of deleted bundles plus the ports deleted inside bundles that remain. Deleted
        /// entries whose PortID is not in the snapshot are skipped, so they never produce a removal
        /// notification.
        /// </summary>
        public PortHostEnabledChangeDetection(DataSetPortBundle ds, TPortBundleEnum tEnum, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // The capacity is only a size hint. The map holds one snapshot per PortID.
            OriginalsMap = new Dictionary<int, TPortHostEnabled>(ds.Port.Count);
            // create clones and map to respective PortID
            foreach (var p in ds.Port)
            {
                // Dictionary.Add throws ArgumentException if two port rows share a PortID, so IDs
                // in ds.Port must be unique.
                OriginalsMap.Add(p.PortID, getConfig(p));
            }

            // prepare the lists            
            RemovedList = new List<TPortHostEnabled>();
            // When a whole bundle is deleted, each of its ports counts as removed.
            foreach (TPortBundleEnum.TPortBundleEntry bEntry in tEnum.PortBundleDeletedEntries)
            {
                foreach (TPortEnum.TPortEntry cpEntry in bEntry.m_TPortEnum.PortEntries)
                {
                    if (OriginalsMap.ContainsKey(cpEntry.m_PortID))
                        RemovedList.Add(OriginalsMap[cpEntry.m_PortID]);
                }
            }
            // In bundles that remain, only the ports listed as individually deleted count as
            // removed.
            foreach (TPortBundleEnum.TPortBundleEntry bEntry in tEnum.PortBundleEntries)
            {
                foreach (TPortEnum.TPortEntry cpEntry in bEntry.m_TPortEnum.PortDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(cpEntry.m_PortID))
                        RemovedList.Add(OriginalsMap[cpEntry.m_PortID]);
                }
            }
            // This constructor leaves NewList empty. Only detectChanges(DataSetPortBundle) fills
            // it.
            NewList = new List<TPortHostEnabled>();
        }

        /// <summary>
        /// Constructor for partial update.
        /// </summary>
        public PortHostEnabledChangeDetection(DataSetPortBundle.PortBundleRow bundleRow, TPortBundleEnum.TPortBundleEntry tEnumEntry, PortChangeLog changeLog)
        {
            // Like the full constructor, but scoped to one bundle: it snapshots only that bundle's
            // ports and reads only that entry's deleted ports.
            this.changeLog = changeLog;
            // GetPortRows returns a fresh set of child rows. Count() here only sizes the map.
            OriginalsMap = new Dictionary<int, TPortHostEnabled>(bundleRow.GetPortRows().Count());
            // create clones and map to respective PortID
            foreach (var p in bundleRow.GetPortRows())
            {
                OriginalsMap.Add(p.PortID, getConfig(p));
            }

            // prepare the lists            
            RemovedList = new List<TPortHostEnabled>();
            // in this case we only have deleted entries
            foreach (TPortEnum.TPortEntry cpEntry in tEnumEntry.m_TPortEnum.PortDeletedEntries)
            {
                // A deleted port that was not among this bundle's rows at construction is ignored.
                if (OriginalsMap.ContainsKey(cpEntry.m_PortID))
                    RemovedList.Add(OriginalsMap[cpEntry.m_PortID]);
            }
            // NewList stays empty. detectChanges(PortBundleRow) reports new ports directly instead
            // of through this list.
            NewList = new List<TPortHostEnabled>();
        }



        /// <summary>
        /// Notifies as it goes instead of collecting first. It updates neither OriginalsMap with
        /// new ports nor RemovedList, so each call reports against the constructor's snapshot and
        /// repeats the removal notifications.
        /// </summary>
        public void detectChanges(DataSetPortBundle.PortBundleRow bundleRow)
        {
            // detect changed or new ports ... prepare object for port
            foreach (var p in bundleRow.GetPortRows())
            {
                // A PortID missing from the snapshot means the port was added. A fresh config is
                // built and reported with the flags (false, true), the pattern used for additions
                // throughout this file.
                if (!OriginalsMap.ContainsKey(p.PortID))
                {
                    TPortHostEnabled config = getConfig(p);
                    ChangeManager.NotifyPortChanged(p.PortID, config, false, true);
                    changeLog.LogPortAdded(config);

                }
                else if (changedPort(OriginalsMap[p.PortID], p))
                {
                    // changedPort has already written the row's current values into the snapshot,
                    // so the object passed here holds the new values.
                    ChangeManager.NotifyPortChanged(p.PortID, OriginalsMap[p.PortID], false, false);
                }
            }

            // detect removed ports  

            foreach (TPortHostEnabled con in RemovedList)
            {
                // Removals use the flags (true, false) and pass the snapshot taken before the
                // change, since the row no longer exists.
                ChangeManager.NotifyPortChanged(con.PortID, con, true, false);
                changeLog.LogPortRemoved(con, null);
            }

        }

        /// <summary>
        /// Walks every port of every bundle, then sends notifications in a fixed order: changed,
        /// then removed, then new. RemovedList and NewList are cleared, and new ports are added to
        /// OriginalsMap, so a second call with unchanged data reports nothing.
        /// </summary>
        public void detectChanges(DataSetPortBundle ds)
        {

            // detect changed ports
            List<TPortHostEnabled> changedList = new List<TPortHostEnabled>();
            // detect changed or new Port  
            foreach (var bundleRow in ds.PortBundle)
            {
                foreach (var row in bundleRow.GetPortRows())
                {
                
                    // Unknown PortID: build a snapshot now. It is only queued here; its
                    // notification is sent after the changed and removed ones.
                    if (!OriginalsMap.ContainsKey(row.PortID))
                    {
                        var newConfig = getConfig(row);
                        NewList.Add(newConfig);
                        // Storing the new snapshot makes the port count as existing on later
                        // calls, where it is compared instead of reported again as added.
                        OriginalsMap.Add(row.PortID, newConfig);
                    }
                    else if (changedPort(OriginalsMap[row.PortID], row))
                    {
                        // The snapshot has already been updated by changedPort, so queuing it here
                        // queues the new values.
                        changedList.Add(OriginalsMap[row.PortID]);
                    }
                }
            }
            // Changed ports are not written to changeLog here; only additions and removals are
            // logged in this overload.
            foreach (TPortHostEnabled con in changedList)
            {
                ChangeManager.NotifyPortChanged(con.PortID, con, false, false);
            }
            changedList.Clear();


            // detect removed ports  

            foreach (TPortHostEnabled con in RemovedList)
            {
                ChangeManager.NotifyPortChanged(con.PortID, con, true, false);
                changeLog.LogPortRemoved(con, null);
            }
            // Clearing keeps a later call from repeating removal notifications for ports already
            // reported.
            RemovedList.Clear();


            // detect new ports  
            foreach (TPortHostEnabled con in NewList)
            {
                ChangeManager.NotifyPortChanged(con.PortID, con, false, true);
                changeLog.LogPortAdded(con);
            }
            // Clearing NewList after notifying ensures each addition is reported once, because the
            // same snapshots now live in OriginalsMap.
            NewList.Clear();
        }




        /// <summary>
        /// Builds a new TPortHostEnabled from a port row and sets its max call info from the
        /// codecs. The first value is MaxCalls if any of G711, G711 A-law, G722 or G729 is enabled,
        /// else 0. The second is MaxCalls only if T38 is enabled. For example, MaxCalls 8 with only
        /// G722 and T38 on gives (8, 8); with only G729 on, it gives (8, 0).
        /// </summary>
        internal static TPortHostEnabled getConfig(DataSetPortBundle.PortRow portRow)
        {
            TPortHostEnabled config = new TPortHostEnabled();
            applyPortConfig(config, portRow);
            config.SetMaxCallInfo(
                (portRow.CodecG711 || portRow.CodecG711_A_law || portRow.CodecG722 || portRow.CodecG729) ? portRow.MaxCalls : 0,
                (portRow.CodecT38) ? portRow.MaxCalls : 0);
            return config;
        }

        private static void applyPortConfig(TPortHostEnabled config, DataSetPortBundle.PortRow portRow)
        {
            Helper.ApplyPropertyValues(config, portRow);
            // PortBundleType comes from the parent bundle row, so the port row must have a parent
            // PortBundleRow.
            config.PortBundleType = portRow.PortBundleRow.PortBundleType;
        }


        /// <summary>
        /// Returns whether re-applying the row changed the snapshot, writing the row's values into
        /// config as it goes. The tracker only listens while applyPortConfig runs. SetMaxCallInfo
        /// runs after the handler is detached, so any event it raises does not affect the returned
        /// value.
        /// </summary>
        internal bool changedPort(TPortHostEnabled config, DataSetPortBundle.PortRow portRow)
        {
            ChangeTracker changeTracker = new ChangeTracker(false);
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            applyPortConfig(config, portRow);
            // Detaching the handler stops this short-lived tracker from recording later edits to
            // the long-lived snapshot.
            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.SetMaxCallInfo(
                (portRow.CodecG711 || portRow.CodecG711_A_law || portRow.CodecG722 || portRow.CodecG729) ? portRow.MaxCalls : 0,
                (portRow.CodecT38) ? portRow.MaxCalls : 0);
            return changeTracker.HasBeenChanged;
        }
   
    }

    /// <summary>
    /// This class detects the attribute TUser::RemoteInquiry, that has changed 
    /// and propagates this change to all connected client (for privacy it does not 
    /// notify the client that has initiated the change).
    /// </summary>
    public class RemoteInquiryChangeDetection
    {
        /// <summary>
        /// The list of removed user id´s
        /// </summary>
        private List<TRemoteInquiry> RemovedList;

        /// <summary>
        /// The list of new users.
        /// </summary>
        private List<TRemoteInquiry> NewList;

        /// <summary>
        /// Mapping TRemoteInquiry configuration to UserID.
        /// </summary>
        private Dictionary<int, TRemoteInquiry> OriginalsMap;

        /// <summary>
        /// Encapsulates logging transparently.
        /// </summary> 
        private UserChangeLog changeLog;
       


        /// <summary>
        /// Snapshots every user as a TRemoteInquiry and queues for removal the snapshots of deleted
        /// users that were present. Deleted IDs unknown to the snapshot are ignored.
        /// </summary>
        public RemoteInquiryChangeDetection(DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TRemoteInquiry>(ds.Users.Count);
            // create clones and map to respective UserID
            foreach (var u in ds.Users)
            {
                OriginalsMap.Add(u.UserID, getConfig(u));
            }

            // The list is sized to the number of deleted entries, which is an upper bound because
            // unknown IDs are skipped.
            RemovedList = new List<TRemoteInquiry>(tUserEnum.UsersDeletedEntries.Length);
            foreach (TUserEnum.TUserEntry ent in tUserEnum.UsersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(ent.m_UserID))
                    RemovedList.Add(OriginalsMap[ent.m_UserID]);
            }
            NewList = new List<TRemoteInquiry>();
        }

        /// <summary>
        /// Constructor for partial update.
        /// </summary>
        public RemoteInquiryChangeDetection(DataSetUser.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TRemoteInquiry>(1);
            // The map holds just this user, so DetectChanges with any other UserID throws
            // KeyNotFoundException from the indexer.
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            RemovedList = new List<TRemoteInquiry> (0);
            NewList = new List<TRemoteInquiry> (0);
        }

        /// <summary>
        /// Constructor for partial update.
        /// </summary>
        public RemoteInquiryChangeDetection(DataSetPhoneClient.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TRemoteInquiry>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            RemovedList = new List<TRemoteInquiry>(0);
            NewList = new List<TRemoteInquiry>(0);
        }


        /// <summary>
        /// Compares one user against its snapshot and sends a change notification only if something
        /// differed. There are no removal or addition paths here.
        /// </summary>
        public void DetectChanges (DataSetUser.UsersRow userRow)
        {
            // detect changed User (only single changed user is passed to us by GetUsers)
            if (changedMediaConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserRemoteInquiryChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }

        /// <summary>
        /// Phone-client variant. It uses the changedMediaConfig overload that does not set
        /// CurrentName on the log.
        /// </summary>
        public void DetectChanges(DataSetPhoneClient.UsersRow userRow)
        {
            if (changedMediaConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserRemoteInquiryChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }
        private void changedMediaConfig(DataSetPhoneClient.UsersRow userRow)
        {

            if (changedMediaConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserRemoteInquiryChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }




        /// <summary>
        /// Same three-phase pattern as the port detector: changed, then removed, then new, with
        /// both lists cleared and new users added to OriginalsMap. No add or remove entries are
        /// written to changeLog here; logging happens only through config.Log while
        /// changedMediaConfig runs.
        /// </summary>
        public void DetectChanges(DataSetUser ds)
        {

            // detect changed users
            List<TRemoteInquiry> changedList = new List<TRemoteInquiry>();
            // detect changed or new users  
            foreach (var u in ds.Users)
            {
                // An unknown UserID is treated as a new user and queued; it is not compared.
                if (!OriginalsMap.ContainsKey(u.UserID))
                {
                    var newConfig = getConfig(u);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(u.UserID, newConfig);
                }
                else if (changedMediaConfig(OriginalsMap[u.UserID], u))
                {
                    changedList.Add(OriginalsMap[u.UserID]);
                }
            }
            foreach (TRemoteInquiry con in changedList)
            {
                ChangeManager.NotifyUserRemoteInquiryChanged(con.UserID, con, false, false);
            }
            changedList.Clear();


            // detect removed users  

            foreach (TRemoteInquiry con in RemovedList)
            {
                ChangeManager.NotifyUserRemoteInquiryChanged(con.UserID, con, true, false);
            }
            // Clearing keeps removed users from being reported again on another call.
            RemovedList.Clear();

            // detect new users  
            foreach (TRemoteInquiry con in NewList)
            {
                ChangeManager.NotifyUserRemoteInquiryChanged(con.UserID, con, false, true);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Builds a fresh TRemoteInquiry by copying matching property values from the row.
        /// </summary>
        internal static TRemoteInquiry getConfig(DataSetUser.UsersRow userRow)
        {
            TRemoteInquiry config = new TRemoteInquiry();           

            applyMediaConfig(config, userRow);
            return config;
        }

        internal static TRemoteInquiry getConfig(DataSetPhoneClient.UsersRow userRow)
        {
            TRemoteInquiry config = new TRemoteInquiry();

            applyMediaConfig(config, userRow);
            return config;
        }

        private static void applyMediaConfig(TRemoteInquiry config, DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }

        private static void applyMediaConfig(TRemoteInquiry config, DataSetPhoneClient.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);

        }


        /// <summary>
        /// Points the shared changeLog at this user (ID and name) and hands it to the config before
        /// applying the row, so property changes made during the apply can be logged under this
        /// user. StopLog then ends logging for this config. Because changeLog is shared, CurrentID
        /// and CurrentName carry over to the next call.
        /// </summary>
        internal bool changedMediaConfig(TRemoteInquiry config, DataSetUser.UsersRow userRow)
        {
            ChangeTracker changeTracker = new ChangeTracker(false);
            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = userRow.Name;
            config.Log = changeLog;

            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            applyMediaConfig(config, userRow);
            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();
            return changeTracker.HasBeenChanged;
        }
        /// <summary>
        /// Unlike the UsersRow overload, this one does not set changeLog.CurrentName, which keeps
        /// whatever value was last assigned.
        /// </summary>
        internal bool changedMediaConfig(TRemoteInquiry config, DataSetPhoneClient.UsersRow userRow)
        {
            ChangeTracker changeTracker = new ChangeTracker(false);
            changeLog.CurrentID = config.UserID;
            config.Log = changeLog;
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            applyMediaConfig(config, userRow);
            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();
            return changeTracker.HasBeenChanged;
        }



    }

    /// <summary>
    /// Tracks each user's basic properties together with its list of internal numbers, and notifies
    /// through NotifyChanged with SubscriptionType.UserAndInternal, passing only the UserID instead
    /// of a config object. It has no change log.
    /// </summary>
    public class UserInternalsChangeDetection
    {
        /// <summary>
        /// The list of removed user id´s
        /// </summary>
        private List<TUserName> RemovedList;

        /// <summary>
        /// The list of new users.
        /// </summary>
        private List<TUserName> NewList;

        /// <summary>
        /// Mapping TUserName configuration to UserID.
        /// </summary>
        private Dictionary<int, TUserName> OriginalsMap;


        /// <summary>
        /// Snapshots every user, including its internal numbers, and queues the snapshots of
        /// deleted users that were present for removal.
        /// </summary>
        public UserInternalsChangeDetection(DataSetUser ds, TUserEnum tUserEnum)
        {
            OriginalsMap = new Dictionary<int, TUserName>(ds.Users.Count);
            // create clones and map to respective UserID
            foreach (var u in ds.Users)
            {
                OriginalsMap.Add(u.UserID, getConfig(u));
            }

            RemovedList = new List<TUserName>(tUserEnum.UsersDeletedEntries.Length);
            foreach (TUserEnum.TUserEntry ent in tUserEnum.UsersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(ent.m_UserID))
                    RemovedList.Add(OriginalsMap[ent.m_UserID]);
            }
            NewList = new List<TUserName>();
        }

        /// <summary>
        /// Constructor for partial update.
        /// </summary>
        public UserInternalsChangeDetection(DataSetUser.UsersRow userRow)
        {

            // Partial-update form: only this user is snapshotted, so DetectChanges must be called
            // with the same UserID.
            OriginalsMap = new Dictionary<int, TUserName>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            RemovedList = new List<TUserName>(0);
            NewList = new List<TUserName>(0);
        }


        /// <summary>
        /// Same order as the other detectors: changed, removed, new. Here a change also includes
        /// internal numbers being added, removed or edited.
        /// </summary>
        public void DetectChanges(DataSetUser ds)
        {

            // detect changed users
            List<TUserName> changedList = new List<TUserName>();
            // detect changed or new users  
            foreach (var u in ds.Users)
            {
                if (!OriginalsMap.ContainsKey(u.UserID))
                {
                    var newConfig = getConfig(u);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(u.UserID, newConfig);
                }
                else if (changedUserStatic(OriginalsMap[u.UserID], u))
                {
                    changedList.Add(OriginalsMap[u.UserID]);
                }
            }
            foreach (TUserName con in changedList)
            {
                // Only the ID is sent. Receivers read the current data themselves; the flags
                // follow the same (removed, added) pattern.
                ChangeManager.NotifyChanged(SubscriptionType.UserAndInternal, con.UserID, false, false);
            }
            changedList.Clear();


            // detect removed users  

            foreach (TUserName con in RemovedList)
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserAndInternal, con.UserID, true, false);
            }
            RemovedList.Clear();

            // detect new users  
            foreach (TUserName con in NewList)
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserAndInternal, con.UserID, false, true);
            }
            NewList.Clear();
        }

        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            // detect changed User (only single changed user is passed to us by GetUsers)
            if (changedUserStatic(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserAndInternal, userRow.UserID, false, false);
            }
        }



        /// <summary>
        /// Starts from a new TUserName and lets applyUserStatic fill both the scalar properties and
        /// the internal number list from the row.
        /// </summary>
        private static TUserName getConfig(DataSetUser.UsersRow userRow)
        {
            TUserName config = new TUserName();
            applyUserStatic(config, userRow);
            return config;
        }

        /// <summary>
        /// Merges the row's internal number rows into the config's list by InternalNumberID. For
        /// example, if the config holds IDs {1, 2} and the rows hold {2, 3}, then 2 is updated in
        /// place, 3 is created and added, and 1 is removed. The untouched copy is taken before the
        /// loop, so numbers added during the loop are never in it and cannot be removed.
        /// </summary>
        private static void applyUserStatic(TUserName config, DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);

            //keep all TUserInternalNumber in a separate list, so at the end we know which were removed
            List<TUserInternalNumber> untouchedInternals = new List<TUserInternalNumber>(config.TUserInternalNumbers.ToList());

            // Each child row is matched by InternalNumberID with a linear search of the config
            // list.
            foreach (var internalNumberRow in userRow.GetInternalNumbersRows())
            {
                // look for the config object                
                TUserInternalNumber tInternalNumber = config.TUserInternalNumbers.Where(x => x.InternalNumberID == internalNumberRow.InternalNumberID).FirstOrDefault();
                if (tInternalNumber == null)
                {
                    //if not found we create one and add it to the user config
                    tInternalNumber = new TUserInternalNumber();
                    // Properties are set before the item joins the list. Its properties carry no
                    // tracker handler, so this change is counted only through the list's
                    // ListChanged event on adding.
                    Helper.ApplyPropertyValues(tInternalNumber, internalNumberRow);
                    config.TUserInternalNumbers.Add(tInternalNumber);
                }
                else
                {
                    //otherwise we apply the changes to the existing one (triggers the PropertyChanged event)
                    Helper.ApplyPropertyValues(tInternalNumber, internalNumberRow);

                    //no longer a stale internal number
                    untouchedInternals.Remove(tInternalNumber);
                }
            }

            // remove all remaining stale internal numbers (causes ListChanged event) 
            foreach (TUserInternalNumber tui in untouchedInternals)
            {
                // Removing through the config list raises ListChanged, which is how a dropped
                // internal number counts as a change.
                config.TUserInternalNumbers.Remove(tui);
            }
        }


        /// <summary>
        /// Subscribes the tracker to the user's properties, to the list's ListChanged event, and to
        /// every internal number present before the apply, so any edit, addition or removal sets
        /// HasBeenChanged. The detach loop runs over the list after the apply. For items added
        /// during the apply, -= is a no-op because they were never subscribed.
        /// </summary>
        private bool changedUserStatic(TUserName config, DataSetUser.UsersRow userRow)
        {
            ChangeTracker changeTracker = new ChangeTracker(false);
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            config.TUserInternalNumbers.ListChanged += changeTracker.ListChangedEventHandler;
            foreach (var item in config.TUserInternalNumbers)
            {
                item.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            }

            applyUserStatic(config, userRow);

            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.TUserInternalNumbers.ListChanged -= changeTracker.ListChangedEventHandler;
            foreach (var item in config.TUserInternalNumbers)
            {
                item.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            }
            return changeTracker.HasBeenChanged;
        }
    }


    /// <summary>
    /// This class detects the attribute TUser::MediaEncryptionRequired (and TUser::MediaEncryptionConfigured), that has changed 
    /// and propagates this change to all connected client (for privacy it does not 
    /// notify the client that has initiated the change).
    /// </summary>
    public class UserMediaChangeDetection
    {
        /// <summary>
        /// The list of removed user id´s
        /// </summary>
        private List<TUserMediaConfig> RemovedList;

        /// <summary>
        /// The list of new users.
        /// </summary>
        private List<TUserMediaConfig> NewList;

        /// <summary>
        /// Mapping TUserMediaConfig configuration to UserID.
        /// </summary>
        private Dictionary<int, TUserMediaConfig> OriginalsMap;

        /// <summary>
        /// Encapsulates logging transparently.
        /// </summary> 
        private UserChangeLog changeLog;
       


        /// <summary>
        /// Snapshots every user's media settings and queues the snapshots of deleted users that
        /// were present for removal. This mirrors RemoteInquiryChangeDetection but with
        /// TUserMediaConfig and NotifyUserMediaChanged.
        /// </summary>
        public UserMediaChangeDetection(DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TUserMediaConfig>(ds.Users.Count);
            // create clones and map to respective UserID
            foreach (var u in ds.Users)
            {
                OriginalsMap.Add(u.UserID, getConfig(u));
            }

            RemovedList = new List<TUserMediaConfig>(tUserEnum.UsersDeletedEntries.Length);
            foreach (TUserEnum.TUserEntry ent in tUserEnum.UsersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(ent.m_UserID))
                    RemovedList.Add(OriginalsMap[ent.m_UserID]);
            }
            NewList = new List<TUserMediaConfig>();
        }

        /// <summary>
        /// Constructor for partial update.
        /// </summary>
        public UserMediaChangeDetection(DataSetUser.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TUserMediaConfig>(1);
            // Single-user snapshot. A later DetectChanges must use the same UserID, or the indexer
            // throws.
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            RemovedList = new List<TUserMediaConfig> (0);
            NewList = new List<TUserMediaConfig> (0);
        }

        /// <summary>
        /// Constructor for partial update.
        /// </summary>
        public UserMediaChangeDetection(DataSetPhoneClient.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TUserMediaConfig>(1);
            // Phone-client form. Its getConfig also copies UserMediaEncryptionType into
            // MediaEncryptionType.
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            RemovedList = new List<TUserMediaConfig>(0);
            NewList = new List<TUserMediaConfig>(0);
        }


        /// <summary>
        /// Sends one change notification when the re-applied row altered the snapshot. It never
        /// reports removals or additions.
        /// </summary>
        public void DetectChanges (DataSetUser.UsersRow userRow)
        {
            // detect changed User (only single changed user is passed to us by GetUsers)
            if (changedMediaConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserMediaChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }

        public void DetectChanges(DataSetPhoneClient.UsersRow userRow)
        {
            if (changedMediaConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserMediaChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }
        private void changedMediaConfig (DataSetPhoneClient.UsersRow userRow)
        {
    
      
            if (changedMediaConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserMediaChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }




        /// <summary>
        /// Full pass: unknown users are queued as new and stored, known users are compared, and
        /// notifications go out in the order changed, removed, new before both lists are cleared.
        /// </summary>
        public void DetectChanges(DataSetUser ds)
        {

            // detect changed users
            List<TUserMediaConfig> changedList = new List<TUserMediaConfig>();
            // detect changed or new users  
            foreach (var u in ds.Users)
            {
                if (!OriginalsMap.ContainsKey(u.UserID))
                {
                    var newConfig = getConfig(u);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(u.UserID, newConfig);
                }
                else if (changedMediaConfig(OriginalsMap[u.UserID], u))
                {
                    changedList.Add(OriginalsMap[u.UserID]);
                }
            }
            foreach (TUserMediaConfig con in changedList)
            {
                ChangeManager.NotifyUserMediaChanged(con.UserID, con, false, false);
            }
            changedList.Clear();


            // detect removed users  

            foreach (TUserMediaConfig con in RemovedList)
            {
                ChangeManager.NotifyUserMediaChanged(con.UserID, con, true, false);
            }
            RemovedList.Clear();

            // detect new users  
            foreach (TUserMediaConfig con in NewList)
            {
                ChangeManager.NotifyUserMediaChanged(con.UserID, con, false, true);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Builds the media snapshot by copying matching properties from a UsersRow. No explicit
        /// encryption-type assignment is made in this overload.
        /// </summary>
        internal static TUserMediaConfig getConfig(DataSetUser.UsersRow userRow)
        {
            TUserMediaConfig config = new TUserMediaConfig();           

            applyMediaConfig(config, userRow);
            return config;
        }

        internal static TUserMediaConfig getConfig(DataSetPhoneClient.UsersRow userRow)
        {
            TUserMediaConfig config = new TUserMediaConfig();

            applyMediaConfig(config, userRow);
            return config;
        }

        private static void applyMediaConfig(TUserMediaConfig config, DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }

        /// <summary>
        /// MediaEncryptionType is set explicitly from UserMediaEncryptionType. Because this happens
        /// inside applyMediaConfig, the tracker counts a change to it.
        /// </summary>
        private static void applyMediaConfig(TUserMediaConfig config, DataSetPhoneClient.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
            config.MediaEncryptionType = userRow.UserMediaEncryptionType;
        }


        /// <summary>
        /// Sets the shared changeLog to this user's ID and name and attaches it to the config, so
        /// per-property changes during the apply are logged. It stops logging afterwards and
        /// returns whether any PropertyChanged fired.
        /// </summary>
        internal bool changedMediaConfig(TUserMediaConfig config, DataSetUser.UsersRow userRow)
        {
            ChangeTracker changeTracker = new ChangeTracker(false);
            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = userRow.Name;
            config.Log = changeLog;

            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            applyMediaConfig(config, userRow);
            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();
            return changeTracker.HasBeenChanged;
        }
        /// <summary>
        /// Phone-client overload. It leaves changeLog.CurrentName unchanged, and the tracked apply
        /// includes the explicit MediaEncryptionType assignment.
        /// </summary>
        internal bool changedMediaConfig(TUserMediaConfig config, DataSetPhoneClient.UsersRow userRow)
        {
            ChangeTracker changeTracker = new ChangeTracker(false);
            changeLog.CurrentID = config.UserID;
            config.Log = changeLog;
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
            applyMediaConfig(config, userRow);
            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();
            return changeTracker.HasBeenChanged;
        }



    }
}

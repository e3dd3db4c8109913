using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Users;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviLix.ChangeManagement.Detection.Partials;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Change detection for User Static Config
    /// Detects changes in the DataSet and initiate change events for the WebService endpoint
    /// </summary>
    public class UserStaticConfigChangeDetection
    {
        //Helper to keep track of new and removed user (because the corresponding tables are not part of this enumeration)
        private List<TUserStatic> RemovedList;
        /// <summary>
        /// Filled only by DetectChanges(DataSetUser) for IDs missing from OriginalsMap, so the
        /// single-row constructor never reports new users.
        /// </summary>
        private List<TUserStatic> NewList;

        //Map from UserID to original config for change detection
        private Dictionary<int, TUserStatic> OriginalsMap;

        //ChangeLogging
        UserChangeLog changeLog;

        //Additional information
        private HashSet<Int32> usersWithChangedName = new HashSet<Int32>();
        private HashSet<Int32> usersWithChangedLocation = new HashSet<Int32>();
        private HashSet<Int32> usersWithChangedFeatureProfile = new HashSet<Int32>();
        private HashSet<Int32> usersWithChangedCallConfiguration = new HashSet<Int32>();

        /// <summary>
        /// Each read returns a fresh copy of the set, in no defined order, so callers can hold it
        /// while detection continues.
        /// </summary>
        public IReadOnlyList<int> UsersWithChangedName { get { return usersWithChangedName.ToList(); } }
        public IReadOnlyList<int> UsersWithChangedLocation { get { return usersWithChangedLocation.ToList(); } }
        public IReadOnlyList<int> UsersWithChangedFeatureProfile { get { return usersWithChangedFeatureProfile.ToList(); } }
        public IReadOnlyList<int> UsersWithChangedCallConfiguration { get { return usersWithChangedCallConfiguration.ToList(); } }

        /// <summary>
        /// CTOR initialize for detection on whole enum
        /// - detects all users deleted in current enum 
        /// - we need all users for the Config Enum because they are not in an extra table within the Enumeration (e.g. Group config contaians extra tables for limits, pickupgroup, etc.)
        /// </summary>
        /// <param name="ds">DataSet (with changes)</param>
        /// <param name="tUserEnum">wsEnumeration for original map</param>
        public UserStaticConfigChangeDetection(DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;

            //Create map from ID to original config
            OriginalsMap = new Dictionary<int, TUserStatic>(ds.Users.Count);
            // Snapshots must be taken before the edits are applied to the rows, because getConfig
            // copies the current row values. A duplicate UserID makes Add throw.
            foreach (var userRow in ds.Users) {
                OriginalsMap.Add(userRow.UserID, getConfig(userRow));
                this.changeLog.AddUserName(userRow.UserID, userRow.Name);
            }

            //Find deleted entries
            RemovedList = new List<TUserStatic>(tUserEnum.UsersDeletedEntries.Length);
            // Deleted IDs that were not in the DataSet at construction have no original, so they
            // are skipped and never reported as removed.
            foreach (var user in tUserEnum.UsersDeletedEntries) {
                //find original for this ID
                if (OriginalsMap.ContainsKey(user.m_UserID)) {
                    RemovedList.Add(OriginalsMap[user.m_UserID]);
                }
            }
            NewList = new List<TUserStatic>();
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="userRow">User included in the DataSet (with changes)</param>
        public UserStaticConfigChangeDetection(DataSetUser.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;

            //Create map from ID to original config
            OriginalsMap = new Dictionary<int, TUserStatic>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            //RemovedList
            RemovedList = new List<TUserStatic>(0);
            NewList = new List<TUserStatic>(0);
        }

        /// <summary>
        /// Detection on a single Changed Row (identified by primary key)
        /// </summary>
        /// <param name="userRow">row that might be changed</param>
        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            //Send change event if values have changed
            if (changedUserStaticConfig(OriginalsMap[userRow.UserID], userRow)) {
                // Throws KeyNotFoundException if the row's UserID was not captured at
                // construction. The original in the map has already been updated to the row values
                // when it is sent.
                bool SendNotify = changeLog.IsNotifyPhoneRequiredForUser(userRow.UserID);
                ChangeManager.NotifyUserStaticChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false, SendNotify);
            }
        }

        /// <summary>
        /// Detect the actual changes by comparing the dataset and the original values (from the WSEnumeration)
        /// </summary>
        /// <param name="ds">EnumerationDataset with changes</param>
        public void DetectChanges(DataSetUser ds)
        {
            var hasChanged = new List<TUserStatic>();

            //detect changes, removed and new ids
            foreach (var user in ds.Users) {
                // Any ID not yet in the map counts as new. Its name is registered so later
                // log entries can resolve it.
                if (!OriginalsMap.ContainsKey(user.UserID)) {
                    //ah - it's a new id
                    var newConfig = getConfig(user);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(user.UserID, newConfig);
                    changeLog.AddUserName(user.UserID, user.Name);
                } else {
                    // This call overwrites the stored original with the row values. The list
                    // therefore holds the updated objects, and a second pass over the same data
                    // reports nothing.
                    if (changedUserStaticConfig(OriginalsMap[user.UserID], user)) {
                        //remember
                        hasChanged.Add(OriginalsMap[user.UserID]);
                    }
                }
            }

            //send changed ones
            foreach (var config in hasChanged) {
                bool SendNotify = changeLog.IsNotifyPhoneRequiredForUser(config.UserID);
                ChangeManager.NotifyUserStaticChanged(config.UserID, config, false, false, SendNotify);
            }
            hasChanged.Clear();

            //send removed ones
            foreach (var config in RemovedList) {
                // Removal is logged before clients are notified. The flags mark the entry as
                // removed and suppress the phone notification.
                changeLog.LogUserRemoved(config);
                ChangeManager.NotifyUserStaticChanged(config.UserID, config, true, false, false);
            }
            RemovedList.Clear();

            //send new ones
            foreach (var config in NewList) {
                // Added users are logged, then sent with the "new" flag set and no phone
                // notification.
                changeLog.LogUserAdded(config);
                ChangeManager.NotifyUserStaticChanged(config.UserID, config, false, true, false);
            }
            NewList.Clear();
        }

        #region Tools
        #region Config Comparison with change tracking

        /// <summary>
        /// create an image of the user.
        /// Do not add Forwardings since they are not part of the websideService export
        /// </summary>
        /// <param name="userRow">user row that contains the data</param>
        /// <returns>new transfer object</returns>
        internal static TUserStatic getConfig(DataSetUser.UsersRow userRow)
        {
            var result = new TUserStatic();
            applyUserStatic(result, userRow);
            return result;
        }
        /// <summary>
        /// Apply the given user data to the transfer object - ignore forwardings,...
        /// </summary>
        /// <param name="config">transfer object</param>
        /// <param name="userRow">user row that is newly set</param>
        private static void applyUserStatic(TUserStatic config, DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }
        /// <summary>
        /// apply the changes to the given transfer object and track the property changes.
        /// Do not add Forwardings since they are not part of the websideService export
        /// </summary>
        /// <param name="config">transfer object</param>
        /// <param name="userRow">user row that is newly set</param>
        /// <returns>true, if any property change was recognized</returns>
        internal bool changedUserStaticConfig(TUserStatic config, DataSetUser.UsersRow userRow)
        {
            // The per-entry log state is reset and keyed to this user before applying.
            // Property-level log entries written during applyUserStatic are then attributed to the
            // right ID and name.
            ChangeTracker isChanged = new ChangeTracker();
            //Track values with primitive change log
            changeLog.ClearCurrent();
            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = config.Name;

            //Track imporant values
            if (String.Compare(config.Name, userRow.Name) != 0) {
                usersWithChangedName.Add(config.UserID);
            }
            if (config.LocationID != userRow.LocationID) {
                usersWithChangedLocation.Add(config.UserID);
            }
            if(config.FeatureProfileID != userRow.FeatureProfileID) {
                usersWithChangedFeatureProfile.Add(config.UserID);
            }
            if((userRow.IsRedialImmediatelyNull() ? null : (short?)userRow.RedialImmediately) != config.RedialImmediately) {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }

            // The tracker only sees events raised by this single apply. Detaching afterwards keeps
            // handlers from piling up on the stored original across calls. StopLog ends logging so
            // later property sets are not recorded.
            config.PropertyChanged += isChanged.PropertyChangedEventHandler;
            config.Log = changeLog;
            applyUserStatic(config, userRow);
            config.PropertyChanged -= isChanged.PropertyChangedEventHandler;
            config.StopLog();
            return isChanged.HasBeenChanged;
        }
        #endregion
        #endregion
    }
}

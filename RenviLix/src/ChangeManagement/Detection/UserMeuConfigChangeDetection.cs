/*
 * Takes a snapshot of per-user settings keyed by user ID and reports differences to ChangeManager,
 * with a UserChangeLog attached to each config during comparison. The dataset constructor
 * snapshots every user and queues those the transport enumeration marks as deleted. The single-row
 * constructor snapshots one user for the row overload of DetectChanges. The dataset overload
 * notifies changed, then removed, then new users, and clears the pending lists afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager;
using RenviLix.Transport.Users;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement.Detection
{
    public class UserMeuConfigChangeDetection
    {
        List<TUserMeuConfig> RemovedList;
        List<TUserMeuConfig> NewList;
        Dictionary<int, TUserMeuConfig> OriginalsMap;
        UserChangeLog changeLog;

        public UserMeuConfigChangeDetection(DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // Dictionary.Add throws ArgumentException if two rows share a UserID. Deleted user IDs
            // that are not in the snapshot are skipped.
            OriginalsMap = new Dictionary<int, TUserMeuConfig>(ds.Users.Count);
            foreach (var userRow in ds.Users)
            {
                OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            }

            RemovedList = new List<TUserMeuConfig>(tUserEnum.UsersDeletedEntries.Length);
            foreach (var entry in tUserEnum.UsersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(entry.m_UserID)) RemovedList.Add(OriginalsMap[entry.m_UserID]);
            }

            NewList = new List<TUserMeuConfig>();
        }

        public UserMeuConfigChangeDetection(DataSetUser.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TUserMeuConfig>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            RemovedList = new List<TUserMeuConfig>(0);
            NewList = new List<TUserMeuConfig>(0);
        }

        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            // Throws KeyNotFoundException if the user was not snapshotted. This overload reports
            // only edits.
            if (changedUserMeuConfig(OriginalsMap[userRow.UserID], userRow))
            { 
                ChangeManager.NotifyUserMeuChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }    

        public void DetectChanges(DataSetUser ds)
        {
            List<TUserMeuConfig> changedUserMeu = new List<TUserMeuConfig>();
            foreach (var userRow in ds.Users)
            {
                // A new user goes into OriginalsMap as well as NewList, so a later pass compares
                // against it instead of reporting it as new again.
                if (!OriginalsMap.ContainsKey(userRow.UserID))
                {
                    TUserMeuConfig newConfig = getConfig(userRow);
                    OriginalsMap.Add(userRow.UserID, newConfig);
                    NewList.Add(newConfig);
                }
                else
                {
                    if (changedUserMeuConfig(OriginalsMap[userRow.UserID], userRow)) changedUserMeu.Add(OriginalsMap[userRow.UserID]);
                }
            }

            foreach (var config in changedUserMeu)
            {
                ChangeManager.NotifyUserMeuChanged(config.UserID, config, false, false);
            }
            changedUserMeu.Clear();
            // Removals are sent only once, because RemovedList is cleared after the notifications.
            foreach (var config in RemovedList)
            {
                ChangeManager.NotifyUserMeuChanged(config.UserID, config, true, false);
            }
            RemovedList.Clear();
            foreach (var config in NewList)
            {
                ChangeManager.NotifyUserMeuChanged(config.UserID, config, false, true);
            }
            NewList.Clear();
        }

        internal static TUserMeuConfig getConfig(DataSetUser.UsersRow userRow)
        {
            TUserMeuConfig config = new TUserMeuConfig();
            applyUserMeu(config, userRow);

            return config;
        }

        private static void applyUserMeu(TUserMeuConfig config, DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }

        /// <summary>
        /// The log's ID and name come from the stored config before the apply, so CurrentName holds
        /// the name from before the update, for example the old name of a renamed user. The tracker
        /// listens only during the apply, and the config keeps the row's values afterwards.
        /// </summary>
        internal bool changedUserMeuConfig(TUserMeuConfig config, DataSetUser.UsersRow userRow)
        {
            ChangeTracker tracker = new ChangeTracker(false);

            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = config.Name;

            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyUserMeu(config, userRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();

            return tracker.HasBeenChanged;
        }
    }
}

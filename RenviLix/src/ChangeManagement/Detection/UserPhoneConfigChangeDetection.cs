/*
 * Detects added, removed and modified phone users, keyed by UserID. Input is either a whole
 * DataSetUser or a single row from DataSetUser or DataSetPhoneClient, and each change is reported
 * through ChangeManager.NotifyUserPhoneChanged. The data-set constructor snapshots every user and
 * resolves deleted IDs into RemovedList; the single-row constructors snapshot one user and leave
 * both lists empty. DetectChanges re-applies current rows onto the stored users to detect
 * modifications. The data-set overload also stores new users in OriginalsMap, so later calls
 * compare against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenviLix.ChangeManagement.Detection
{
    public class UserPhoneConfigChangeDetection
    {
        /// <summary>
        /// Filled once from UsersDeletedEntries and emptied after the removals are notified.
        /// </summary>
        private List<Transport.Users.TPhoneUser> RemovedList;
        private List<Transport.Users.TPhoneUser> NewList;
        /// <summary>
        /// Snapshot keyed by UserID. Stored users are updated in place by each comparison, so they
        /// always hold the most recently applied values.
        /// </summary>
        private Dictionary<int, Transport.Users.TPhoneUser> OriginalsMap;
        private Logging.UserChangeLog changeLog;

        public UserPhoneConfigChangeDetection(LanvaNex.Datamanager.DataSetUser ds,
            RenviLix.Transport.Users.TUserEnum tUserEnum,
            Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, Transport.Users.TPhoneUser>(ds.Users.Count);
            foreach (LanvaNex.Datamanager.DataSetUser.UsersRow userRow in ds.Users)
            {
                // Add throws if two rows share a UserID.
                OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            }

            RemovedList = new List<Transport.Users.TPhoneUser>(tUserEnum.UsersDeletedEntries.Length);
            foreach (Transport.Users.TUserEnum.TUserEntry userDelete in tUserEnum.UsersDeletedEntries)
            {
                // Deleted IDs without a snapshot row are ignored. For example, users {4, 7} with
                // deleted {7, 9} gives a RemovedList holding only user 7.
                if (OriginalsMap.ContainsKey(userDelete.m_UserID))
                    RemovedList.Add(OriginalsMap[userDelete.m_UserID]);
            }

            NewList = new List<Transport.Users.TPhoneUser>();
        }

        public UserPhoneConfigChangeDetection(LanvaNex.Datamanager.DataSetUser.UsersRow userRow, Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // Single-user detector for a DataSetUser row; only this UserID can be passed to
            // DetectChanges afterwards.
            OriginalsMap = new Dictionary<int, Transport.Users.TPhoneUser>(1);
            /* Take care.. this allows only one single profile in the original map to save computing time */
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            RemovedList = new List<RenviLix.Transport.Users.TPhoneUser>(0);
            NewList = new List<RenviLix.Transport.Users.TPhoneUser>(0);
        }

        public UserPhoneConfigChangeDetection(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow, Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // Same as the constructor above but for a DataSetPhoneClient row. Both key by UserID,
            // so the two sources map to the same key.
            OriginalsMap = new Dictionary<int, Transport.Users.TPhoneUser>(1);
            /* Take care.. this allows only one single profile in the original map to save computing time */
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            RemovedList = new List<RenviLix.Transport.Users.TPhoneUser>(0);
            NewList = new List<RenviLix.Transport.Users.TPhoneUser>(0);
        }


        public void DetectChanges(LanvaNex.Datamanager.DataSetUser.UsersRow userRow)
        {
            // The row's UserID must be in OriginalsMap; otherwise the indexer throws
            // KeyNotFoundException. Only a modification can be reported here, so both flags are
            // false.
            if (changedPhoneUserConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserPhoneChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            // Uses the DataSetPhoneClient overloads of changedPhoneUserConfig and applyConfig, so
            // the stored user is updated from this row type.
            if (changedPhoneUserConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserPhoneChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetUser ds)
        {
            var changedUsersSet = new List<Transport.Users.TPhoneUser>();
            foreach (LanvaNex.Datamanager.DataSetUser.UsersRow userRow in ds.Users)
            {

                // An unknown UserID is new: it is queued for notification and also stored, so the
                // next call compares against it instead of reporting it as new again.
                if (!OriginalsMap.ContainsKey(userRow.UserID))
                {
                    Transport.Users.TPhoneUser newUser = getConfig(userRow);
                    NewList.Add(newUser);
                    OriginalsMap.Add(userRow.UserID, newUser);
                }
                else if (changedPhoneUserConfig(OriginalsMap[userRow.UserID], userRow))
                {
                    changedUsersSet.Add(OriginalsMap[userRow.UserID]);
                }
            }

            // Notifies in a fixed order: modified users with (false, false), then removed with
            // (true, false), then added with (false, true). Each list is cleared after use.
            foreach (Transport.Users.TPhoneUser user in changedUsersSet)
            {
                ChangeManager.NotifyUserPhoneChanged(user.UserID, user, false, false);
            }
            changedUsersSet.Clear();

            foreach (Transport.Users.TPhoneUser user in RemovedList)
            {
                ChangeManager.NotifyUserPhoneChanged(user.UserID, user, true, false);
            }
            RemovedList.Clear();

            foreach (Transport.Users.TPhoneUser user in NewList)
            {
                ChangeManager.NotifyUserPhoneChanged(user.UserID, user, false, true);
            }
            NewList.Clear();
        }

        internal static Transport.Users.TPhoneUser getConfig(LanvaNex.Datamanager.DataSetUser.UsersRow userRow)
        {
            Transport.Users.TPhoneUser pu = new Transport.Users.TPhoneUser();
            applyConfig(pu, userRow);
            return pu;
        }

        internal static Transport.Users.TPhoneUser getConfig(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            Transport.Users.TPhoneUser pu = new Transport.Users.TPhoneUser();
            applyConfig(pu, userRow);
            return pu;
        }

        private static void applyConfig(Transport.Users.TPhoneUser config, LanvaNex.Datamanager.DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }

        private static void applyConfig(Transport.Users.TPhoneUser config, LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }

        /// <summary>
        /// Detects a change by re-applying the row onto the stored user with a tracker subscribed
        /// only during that apply. Unlike the feature-profile detectors, no change-log context is
        /// set here.
        /// </summary>
        internal bool changedPhoneUserConfig(Transport.Users.TPhoneUser config, LanvaNex.Datamanager.DataSetUser.UsersRow userRow)
        {
            var tracker = new ChangeTracker(false);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyConfig(config, userRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// The same comparison for a DataSetPhoneClient row.
        /// </summary>
        internal bool changedPhoneUserConfig(Transport.Users.TPhoneUser config, LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            var tracker = new ChangeTracker(false);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyConfig(config, userRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            return tracker.HasBeenChanged;
        }

    }
}

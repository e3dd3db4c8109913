/*
 * Finds added, changed and removed substitute numbers of users or groups by comparing edited rows
 * against detached copies taken when the object is built. The constructor takes the pre-edit rows
 * and transport entries. It fills OriginalsMap, then queues removals, which are looked up in that
 * map. A DetectChanges overload, called with the edited rows, sorts each row into NewList or
 * ChangedList and collects the users whose devices need a refresh. SendChangeNotifications then
 * reports and logs everything and empties all collections, so the same instance can be used again.
 */
using System.Collections.Generic;
using System.Linq;

using LanvaNex.Datamanager;

using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Groups;
using RenviLix.Transport.Users;


namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Tracks substitute numbers of users or groups by SubstitutedNumberID, reports changed,
    /// removed and added numbers, and asks each affected user's devices to refresh.
    /// </summary>
    public class SubstitutedNumberChangeDetection
    {
        /// <summary>
        /// Supplied by the caller and possibly shared; this class only adds removed and added
        /// entries to it and calls no method that writes the log out.
        /// </summary>
        private readonly ChangeLog ChangeLog;

        private readonly List<TSubstitutedNumber> RemovedList = new List<TSubstitutedNumber>();
        private readonly List<TSubstitutedNumber> NewList = new List<TSubstitutedNumber>();
        private readonly List<TSubstitutedNumber> ChangedList = new List<TSubstitutedNumber>();
        /// <summary>
        /// Values are copies made from rows, so edits to the rows do not reach them. The change
        /// check applies the edited row onto the stored copy in place, so after DetectChanges the
        /// copy matches the edited data. Numbers found as new are not added here, so a second
        /// DetectChanges call reports them as added again.
        /// </summary>
        private readonly Dictionary <int, TSubstitutedNumber> OriginalsMap = new Dictionary<int, TSubstitutedNumber>();
        /// <summary>
        /// A set, so each user's devices are notified once even when several of that user's numbers
        /// change.
        /// </summary>
        private readonly HashSet<int> UsersAffected = new HashSet<int>();

        /// <summary>
        /// The snapshot must be complete before removals are queued, since InitRemovedUserNumbers
        /// only keeps IDs it finds in OriginalsMap. Deleted users pass true so all their numbers
        /// count as removed; kept users pass false.
        /// </summary>
        public SubstitutedNumberChangeDetection(DataSetUser ds, TUserEnum tUserEnum, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            foreach (DataSetUser.UsersRow userRow in ds.Users)
            {
                InitUserOriginals(userRow);
            }

            foreach (TUserEnum.TUserEntry userEntry in tUserEnum.UsersDeletedEntries)
            {
                InitRemovedUserNumbers(userEntry,true);
            }

            foreach (TUserEnum.TUserEntry userEntry in tUserEnum.UsersEntries)
            {
                InitRemovedUserNumbers(userEntry,false);
            }
        }

        /// <summary>
        /// Single-user form: the user is treated as kept, so only its explicitly deleted numbers
        /// are queued as removed.
        /// </summary>
        public SubstitutedNumberChangeDetection(DataSetUser.UsersRow userRow, TUserEnum.TUserEntry entry, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            InitUserOriginals(userRow);
            InitRemovedUserNumbers(entry,false);
        }

        /// <summary>
        /// Group counterpart of the whole-set user constructor, with the same order: snapshot
        /// first, then removals from deleted groups (all numbers) and from kept groups (deleted
        /// numbers only).
        /// </summary>
        public SubstitutedNumberChangeDetection(DataSetGroups ds, TGroupEnum tGroupEnum, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            foreach (DataSetGroups.GroupsRow groupRow in ds.Groups)
            {
                InitGroupOriginals(groupRow);
            }

            foreach (TGroupEnum.TGroupEntry groupEntry in tGroupEnum.GroupsDeletedEntries)
            {
                InitRemovedGroupNumbers(groupEntry,true);
            }

            foreach (TGroupEnum.TGroupEntry groupEntry in tGroupEnum.GroupsEntries)
            {
                InitRemovedGroupNumbers(groupEntry,false);
            }
        }

        /// <summary>
        /// Single-group form; the group is treated as kept.
        /// </summary>
        public SubstitutedNumberChangeDetection(DataSetGroups.GroupsRow groupRow, TGroupEnum.TGroupEntry entry, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            InitGroupOriginals(groupRow);
            InitRemovedGroupNumbers(entry,false);
        }

        /// <summary>
        /// Only numbers of this row are checked, so the row should be the edited form of the user
        /// used to build the instance.
        /// </summary>
        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            DetectUserChanges(userRow);
            SendChangeNotifications();
        }

        /// <summary>
        /// A number that disappears from the edited set is not detected here; removals come only
        /// from what the constructor queued.
        /// </summary>
        public void DetectChanges(DataSetUser ds)
        {
            foreach (DataSetUser.UsersRow userRow in ds.Users)
            {
                DetectUserChanges(userRow);
            }
            SendChangeNotifications();
        }

        public void DetectChanges(DataSetGroups.GroupsRow groupRow)
        {
            DetectGroupChanges(groupRow);
            SendChangeNotifications();
        }

        public void DetectChanges(DataSetGroups ds)
        {
            foreach (DataSetGroups.GroupsRow groupRow in ds.Groups)
            {
                DetectGroupChanges(groupRow);
            }
            SendChangeNotifications();
        }

        /// <summary>
        /// Reads only the number rows under this user, through its child relation.
        /// </summary>
        private void InitUserOriginals(DataSetUser.UsersRow userRow)
        {
            foreach (DataSetUser.SubstitutedNumbersRow numberRow in userRow.GetSubstitutedNumbersRows())
            {
                // SubstitutedNumberID must be unique across all users or groups passed in, or Add
                // throws.
                OriginalsMap.Add (numberRow.SubstitutedNumberID, getConfig (numberRow) );
            }
        }

        private void InitGroupOriginals(DataSetGroups.GroupsRow groupRow)
        {
            foreach (DataSetGroups.SubstitutedNumbersRow numberRow in groupRow.GetSubstitutedNumbersRows())
            {
                OriginalsMap.Add (numberRow.SubstitutedNumberID, getConfig (numberRow) );
            }
        }

        /// <summary>
        /// deleteExisting is true for deleted users, where every listed number counts as removed;
        /// otherwise only the explicitly deleted numbers do.
        /// </summary>
        private void InitRemovedUserNumbers(TUserEnum.TUserEntry entry, bool deleteExisting)
        {
            if (deleteExisting)
            {
                foreach (Transport.Users.TSubstitutedNumberEnum.TSubstitutedNumberEntry tSubEntry in entry.m_TSubstitutedNumberEnum.SubstitutedNumbersEntries)
                {
                    // IDs absent from the snapshot are skipped, so numbers created and deleted
                    // within the same edit are never reported.
                    if (OriginalsMap.TryGetValue(tSubEntry.m_SubstitutedNumberID, out var tOldConfig))
                    {
                        // In this mode 'DetectChanges()' will send a full change event: One for the old, one for the new configuration
                        RemovedList.Add(tOldConfig);
                        UsersAffected.Add(entry.m_UserID);
                    }
                }
            }

            // Runs in both modes. A number that appears in both lists of a deleted user is queued
            // twice.
            foreach (Transport.Users.TSubstitutedNumberEnum.TSubstitutedNumberEntry tSubEntry in entry.m_TSubstitutedNumberEnum.SubstitutedNumbersDeletedEntries)
            {
                if (OriginalsMap.TryGetValue(tSubEntry.m_SubstitutedNumberID, out var tOldConfig))
                {
                    RemovedList.Add(tOldConfig);
                    UsersAffected.Add(entry.m_UserID);
                }
            }
        }

        private void InitRemovedGroupNumbers(TGroupEnum.TGroupEntry entry, bool deleteExisting)
        {
            if (deleteExisting)
            {
                foreach (Transport.Groups.TSubstitutedNumberEnum.TSubstitutedNumberEntry tSubEntry in entry.m_TSubstitutedNumberEnum.SubstitutedNumbersEntries)
                {
                    if (OriginalsMap.TryGetValue(tSubEntry.m_SubstitutedNumberID, out var tOldConfig))
                    {
                        // In this mode 'DetectChanges()' will send a full change event: One for the old, one for the new configuration
                        RemovedList.Add(tOldConfig);
                        // For a group, every member listed in the edited entry counts as affected;
                        // a group with no members affects nobody.
                        foreach (int id in entry.m_TMembershipEnum.MembershipEntries.Select(x => x.m_UserID))
                        {
                            UsersAffected.Add(id);
                        }
                    }
                }
            }

            foreach (Transport.Groups.TSubstitutedNumberEnum.TSubstitutedNumberEntry tSubEntry in entry.m_TSubstitutedNumberEnum.SubstitutedNumbersDeletedEntries)
            {
                if (OriginalsMap.TryGetValue(tSubEntry.m_SubstitutedNumberID, out var tOldConfig))
                {
                    RemovedList.Add(tOldConfig);
                    foreach (int id in entry.m_TMembershipEnum.MembershipEntries.Select(x => x.m_UserID))
                    {
                        UsersAffected.Add(id);
                    }
                }
            }
        }

        private void DetectUserChanges(DataSetUser.UsersRow userRow)
        {
            foreach (DataSetUser.SubstitutedNumbersRow numberRow in userRow.GetSubstitutedNumbersRows())
            {
                // A number whose ID is not in the snapshot counts as new. Otherwise the stored
                // copy is handed to the change check.
                if (!OriginalsMap.TryGetValue(numberRow.SubstitutedNumberID, out var tOldConfig))
                {
                    NewList.Add(getConfig(numberRow));
                    // Numbers with a null UserID add no affected user.
                    if (!numberRow.IsUserIDNull())
                    {
                        UsersAffected.Add(numberRow.UserID);
                    }
                }
                else if (changedSubstituteNumberConfig (tOldConfig, numberRow))
                {
                    // The stored copy has already been overwritten with the row values, so the
                    // change notification carries the new configuration.
                    ChangedList.Add(tOldConfig);
                }
            }
        }

        private void DetectGroupChanges(DataSetGroups.GroupsRow groupRow)
        {
            foreach (DataSetGroups.SubstitutedNumbersRow numberRow in groupRow.GetSubstitutedNumbersRows())
            {
                // Same split as for users, but every current member of the group becomes affected
                // by a new number.
                if (!OriginalsMap.TryGetValue(numberRow.SubstitutedNumberID, out var tOldConfig))
                {
                    NewList.Add(getConfig(numberRow));
                    // Uses the membership rows of the edited group, which can differ from the
                    // members of the edited entry used for removals.
                    foreach (int id in groupRow.GetMembershipRows().Select(x => x.UserID))
                    {
                        UsersAffected.Add(id);
                    }
                }
                else if (changedSubstituteNumberConfig (tOldConfig, numberRow))
                {
                    ChangedList.Add(tOldConfig);
                }
            }
        }

        /// <summary>
        /// Order: changed, removed, added, then device refresh. Every collection is cleared, so a
        /// reused instance starts empty.
        /// </summary>
        private void SendChangeNotifications()
        {
            // Changed numbers are only notified; nothing is written to the change log for them.
            foreach (TSubstitutedNumber tSub in ChangedList)
            {
                ChangeManager.NotifySubstituteNumberChanged(tSub.SubstitutedNumberID, tSub, false, false);
            }
            ChangedList.Clear();

            // Each removed number is logged first and then notified with the removed flag set.
            foreach (TSubstitutedNumber tSub in RemovedList)
            {
                ChangeLog.LogSubstituteRemoved(tSub);
                ChangeManager.NotifySubstituteNumberChanged(tSub.SubstitutedNumberID, tSub, true, false);
            }
            RemovedList.Clear();

            // Added numbers are logged, then notified with the added flag set; the entries are
            // fresh copies built from the rows.
            foreach (TSubstitutedNumber tSub in NewList)
            {
                ChangeLog.LogSubstituteAdded(tSub);
                ChangeManager.NotifySubstituteNumberChanged(tSub.SubstitutedNumberID, tSub, false, true);
            }
            NewList.Clear();

            // Each user ID appears once in the set, so each affected user's devices get one
            // refresh request, however many numbers changed.
            foreach (int userId in UsersAffected)
            {
                ChangeManager.NotifyUserDcfDevices(userId);
            }
            UsersAffected.Clear();
        }

        /// <summary>
        /// Builds a new object from the row values, so the result is unaffected by later edits to
        /// the row.
        /// </summary>
        internal static TSubstitutedNumber getConfig(DataSetUser.SubstitutedNumbersRow numberRow)
        {
            TSubstitutedNumber sub = new TSubstitutedNumber();
            applySubstituteNumber(sub, numberRow);
            return sub;
        }

        internal static TSubstitutedNumber getConfig(DataSetGroups.SubstitutedNumbersRow numberRow)
        {
            TSubstitutedNumber sub = new TSubstitutedNumber();
            applySubstituteNumber(sub, numberRow);
            return sub;
        }

        private static void applySubstituteNumber(TSubstitutedNumber config, DataSetUser.SubstitutedNumbersRow numberRow)
        {
            Helper.ApplyPropertyValues(config, numberRow);
        }

        private static void applySubstituteNumber(TSubstitutedNumber config, DataSetGroups.SubstitutedNumbersRow numberRow)
        {
            Helper.ApplyPropertyValues(config, numberRow);
        }

        /// <summary>
        /// Checks for an ID change before the row values are applied; afterwards config already
        /// holds the new values and the comparison would always be equal.
        /// </summary>
        internal bool changedSubstituteNumberConfig(TSubstitutedNumber config, DataSetUser.SubstitutedNumbersRow numberRow)
        {
            // Starts with no change recorded; HasBeenChanged becomes true only if a handled
            // PropertyChanged event arrives while the row is applied.
            ChangeTracker tc = new ChangeTracker (false);
            // Only a difference in InternalNumberID or SubstitutedNumberID marks the owning user
            // as affected. Other field changes still count as changed but trigger no device
            // refresh. For example, a copy with InternalNumberID 5 and a row with 7 adds the row's
            // UserID.
            if ((config.InternalNumberID != numberRow.InternalNumberID) || (config.SubstitutedNumberID != numberRow.SubstitutedNumberID))
            {
                if (!numberRow.IsUserIDNull())
                {
                    UsersAffected.Add(numberRow.UserID);
                }
            }
            // Applying the row updates the stored copy in place; true only if a property raised
            // PropertyChanged.
            config.PropertyChanged += tc.PropertyChangedEventHandler;
            applySubstituteNumber(config, numberRow);
            config.PropertyChanged -= tc.PropertyChangedEventHandler;
            return tc.HasBeenChanged;
        }

        internal bool changedSubstituteNumberConfig(TSubstitutedNumber config, DataSetGroups.SubstitutedNumbersRow numberRow)
        {
            ChangeTracker tc = new ChangeTracker (false);
            // Group form: an ID difference marks every member of the row's parent group as
            // affected, not a single user.
            if ((config.InternalNumberID != numberRow.InternalNumberID) || (config.SubstitutedNumberID != numberRow.SubstitutedNumberID))
            {
                // Members come from the parent GroupsRow of the edited number row, so they reflect
                // the edited membership.
                foreach (int id in numberRow.GroupsRow.GetMembershipRows().Select(x => x.UserID))
                {
                    UsersAffected.Add(id);
                }
            }
            // Same tracking as the user form: the stored copy is updated in place, and the result
            // is true only if a property change was raised.
            config.PropertyChanged += tc.PropertyChangedEventHandler;
            applySubstituteNumber(config, numberRow);
            config.PropertyChanged -= tc.PropertyChangedEventHandler;
            return tc.HasBeenChanged;
        }
    }
}

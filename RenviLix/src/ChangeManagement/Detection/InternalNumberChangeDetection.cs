/*
 * Snapshots internal numbers from user, group or standalone internal-number data when constructed,
 * and records which of them the transport enumerations list as deleted. A later DetectChanges call
 * with newer rows of the same kind reports IDs missing from the snapshot as new and known numbers
 * whose values differ as changed. The constructor fills OriginalsMap and RemovedList. Detection
 * fills NewList, ChangedList and the affected user and group sets, and the notification pass
 * drains the lists.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Groups;
using RenviLix.Transport.Users;

namespace RenviLix.ChangeManagement.Detection
{
    public partial class InternalNumberChangeDetection
    {
        /// <summary>
        /// Pending work for the notification pass: removed numbers are found at construction, new
        /// and changed ones during detection, and each list is emptied once it has been notified.
        /// </summary>
        private readonly List<TInternalNumber> RemovedList = new List<TInternalNumber>();
        private readonly List<TInternalNumber> NewList = new List<TInternalNumber>();
        private readonly List<TInternalNumber> ChangedList = new List<TInternalNumber>();

        /// <summary>
        /// Snapshot keyed by InternalNumberID. Dictionary.Add throws on a duplicate ID, so two rows
        /// sharing an ID make construction fail. The stored objects are later overwritten in place
        /// during comparison.
        /// </summary>
        private readonly Dictionary<int, TInternalNumber> OriginalsMap = new Dictionary<int, TInternalNumber>();

        /// <summary>
        /// Users who are to receive a DCF notification; emptied after each notification pass.
        /// </summary>
        private readonly HashSet<int> UsersAffected = new HashSet<int>();

        /// <summary>
        /// Accumulated across every DetectChanges call on the instance and never cleared by this
        /// class.
        /// </summary>
        private readonly HashSet<int> usersWithChangedInternal = new HashSet<int>();
        private readonly HashSet<int> usersWithChangedGroupInternal = new HashSet<int>();
        private readonly HashSet<int> groupsWithChangedInternal = new HashSet<int>();

        /// <summary>
        /// Each read returns a new list copied from the set, so callers get a snapshot in no
        /// guaranteed order.
        /// </summary>
        public IReadOnlyList<int> UsersWithChangedInternal => usersWithChangedInternal.ToList();
        public IReadOnlyList<int> UsersWithChangedGroupInternal => usersWithChangedGroupInternal.ToList();
        public IReadOnlyList<int> GroupsWithChangedInternal => groupsWithChangedInternal.ToList();

        private readonly ChangeLog ChangeLog;

        public InternalNumberChangeDetection(DataSetUser ds, TUserEnum tUserEnum, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            // Originals for every user come first so that the removal pass below can find any
            // number by its ID.
            foreach (DataSetUser.UsersRow userRow in ds.Users)
            {
                InitUserOriginals(userRow);
            }

            // Users listed as deleted lose all their numbers; for the remaining users only the
            // numbers listed as deleted are removed.
            foreach (var deletedEntry in tUserEnum.UsersDeletedEntries)
            {
                InitUserRemovedNumbers(deletedEntry, true);
            }

            foreach (var entry in tUserEnum.UsersEntries)
            {
                InitUserRemovedNumbers(entry, false);
            }
        }

        public InternalNumberChangeDetection(DataSetUser.UsersRow userRow, TUserEnum.TUserEntry entry, ChangeLog changeLog)
        {
            ChangeLog = changeLog;
            InitUserOriginals(userRow);
            // For a single user, only the numbers listed as deleted in its entry are treated as
            // removed.
            InitUserRemovedNumbers(entry, false);
        }

        public InternalNumberChangeDetection(DataSetGroups ds, TGroupEnum tGroupEnum, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            foreach (DataSetGroups.GroupsRow row in ds.Groups)
            {
                InitGroupOriginals(row);
            }

            foreach (var deletedEntry in tGroupEnum.GroupsDeletedEntries)
            {
                InitGroupRemovedNumbers(deletedEntry, true);
            }

            foreach (var entry in tGroupEnum.GroupsEntries)
            {
                InitGroupRemovedNumbers(entry, false);
            }
        }

        public InternalNumberChangeDetection(DataSetGroups.GroupsRow groupRow, TGroupEnum.TGroupEntry entry, ChangeLog changeLog)
        {
            ChangeLog = changeLog;
            InitGroupOriginals(groupRow);
            InitGroupRemovedNumbers(entry, false);
        }

        public InternalNumberChangeDetection(DataSetInternalNumbers ds, RenviLix.Transport.InternalNumbers.TInternalNumberEnum tEnum, ChangeLog changeLog)
        {
            ChangeLog = changeLog;

            // Each number's ID and text are registered with the change log before its snapshot is
            // stored.
            foreach (DataSetInternalNumbers.InternalNumbersRow row in ds.InternalNumbers)
            {
                ChangeLog.AddInternal(row.InternalNumberID, row.Number);
                OriginalsMap.Add(row.InternalNumberID, getConfig(row));
            }

            // Removed standalone numbers mark no user here; NotifyRemovedInternalNumbers marks
            // their owners later from UserID and GroupID.
            foreach (var deletedEntry in tEnum.InternalNumbersDeletedEntries)
            {
                TInternalNumber number;

                if (OriginalsMap.TryGetValue(deletedEntry.m_InternalNumberID, out number))
                {
                    RemovedList.Add(number);
                }
            }
        }

        /// <summary>
        /// A single standalone number has no removal list, so detection can only yield new or
        /// changed results.
        /// </summary>
        public InternalNumberChangeDetection(DataSetInternalNumbers.InternalNumbersRow numberRow, ChangeLog changeLog)
        {
            ChangeLog = changeLog;
            ChangeLog.AddInternal(numberRow.InternalNumberID, numberRow.Number);
            OriginalsMap.Add(numberRow.InternalNumberID, getConfig(numberRow));
        }

        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            DetectUserChanges(userRow);
            SendChangeNotifications();
        }

        /// <summary>
        /// All users are compared before notifying, so a user touched by several numbers still gets
        /// one DCF call in a single pass.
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

        public void DetectChanges(DataSetInternalNumbers ds)
        {
            foreach (DataSetInternalNumbers.InternalNumbersRow row in ds.InternalNumbers)
            {
                DetectInternalNumberChanges(row);
            }

            SendChangeNotifications();
        }

        public void DetectChanges(DataSetInternalNumbers.InternalNumbersRow numberRow)
        {
            DetectInternalNumberChanges(numberRow);
            SendChangeNotifications();
        }


        private void InitUserOriginals(DataSetUser.UsersRow userRow)
        {
            // Unlike the group and standalone variants, user numbers are not registered with
            // ChangeLog.AddInternal here; only the user's name is.
            ChangeLog.AddUserName(userRow.UserID, userRow.Name);

            foreach (DataSetUser.InternalNumbersRow numberRow in userRow.GetInternalNumbersRows())
            {
                OriginalsMap.Add(numberRow.InternalNumberID, getConfig(numberRow));
            }
        }

        /// <summary>
        /// IDs missing from the snapshot are skipped, so an entry naming an unknown number removes
        /// nothing. Each removal also marks the entry's user for DCF.
        /// </summary>
        private void InitUserRemovedNumbers(TUserEnum.TUserEntry entry, bool deleteExistingNumbers)
        {
            // existing numbers with user
            if (deleteExistingNumbers)
            {
                // For a deleted user every number still listed in its entry is treated as removed,
                // for example both of a user's two numbers.
                foreach (RenviLix.Transport.Users.TInternalNumberEnum.TInternalNumberEntry numberEntry in entry.m_TInternalNumberEnum.InternalNumbersEntries)
                {
                    TInternalNumber number;

                    if (OriginalsMap.TryGetValue(numberEntry.m_InternalNumberID, out number))
                    {
                        RemovedList.Add(number);
                        UsersAffected.Add(entry.m_UserID);
                    }
                }
            }

            // numbers to remove
            foreach (RenviLix.Transport.Users.TInternalNumberEnum.TInternalNumberEntry numberEntry in entry.m_TInternalNumberEnum.InternalNumbersDeletedEntries)
            {
                TInternalNumber number;

                if (OriginalsMap.TryGetValue(numberEntry.m_InternalNumberID, out number))
                {
                    RemovedList.Add(number);
                    UsersAffected.Add(entry.m_UserID);
                }
            }
        }

        private void InitGroupOriginals(DataSetGroups.GroupsRow groupRow)
        {
            ChangeLog.AddGroupName(groupRow.GroupID, groupRow.Name);

            foreach (DataSetGroups.InternalNumbersRow numberRow in groupRow.GetInternalNumbersRows())
            {
                ChangeLog.AddInternal(numberRow.InternalNumberID, numberRow.Number);
                OriginalsMap.Add(numberRow.InternalNumberID, getConfig(numberRow));
            }
        }

        private void InitGroupRemovedNumbers(TGroupEnum.TGroupEntry groupEntry, bool deleteExistingNumvers)
        {
            // existing numbers with groups
            if (deleteExistingNumvers)
            {
                // For a deleted group every listed number is removed, and all members named in the
                // entry's membership are marked.
                foreach (RenviLix.Transport.Groups.TInternalNumberEnum.TInternalNumberEntry numberEntry in groupEntry.m_TInternalNumberEnum.InternalNumbersEntries)
                {
                    TInternalNumber number;

                    if (OriginalsMap.TryGetValue(numberEntry.m_InternalNumberID, out number))
                    {
                        RemovedList.Add(number);

                        // Members come from the transport entry, not from the data set rows, and
                        // duplicates collapse in UsersAffected.
                        foreach (var userId in groupEntry.m_TMembershipEnum.MembershipEntries.Select(x => x.m_UserID))
                        {
                            UsersAffected.Add(userId);
                        }
                    }
                }
            }

            // numbers to remove
            foreach (RenviLix.Transport.Groups.TInternalNumberEnum.TInternalNumberEntry numberEntry in groupEntry.m_TInternalNumberEnum.InternalNumbersDeletedEntries)
            {
                TInternalNumber number;

                // Numbers listed as deleted are removed whether or not the group itself is
                // deleted; unknown IDs are skipped.
                if (OriginalsMap.TryGetValue(numberEntry.m_InternalNumberID, out number))
                {
                    RemovedList.Add(number);

                    foreach (var userId in groupEntry.m_TMembershipEnum.MembershipEntries.Select(x => x.m_UserID))
                    {
                        UsersAffected.Add(userId);
                    }
                }
            }
        }
    }
}

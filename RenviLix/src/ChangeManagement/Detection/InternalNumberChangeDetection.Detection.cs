/*
 * Compares the current user, group or internal-number rows with the snapshot in OriginalsMap. A
 * known ID whose values differ goes into ChangedList, and an unknown ID goes into NewList, and the
 * affected users and groups are recorded. SendChangeNotifications then drains the changed, removed
 * and new lists into ChangeManager calls and finishes with one DCF notification per affected user.
 * Each list and UsersAffected is cleared after its notifications, so a second call does not resend
 * them; the three exposed user and group sets are not cleared here.
 */
using System.Linq;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement.Detection
{
    public partial class InternalNumberChangeDetection
    {
        private void DetectUserChanges(DataSetUser.UsersRow userRow)
        {
            foreach (DataSetUser.InternalNumbersRow numberRow in userRow.GetInternalNumbersRows())
            {
                TInternalNumber number;

                // A known ID is compared by copying the row onto the stored original; an ID absent
                // from the snapshot counts as new, and the new entry is not added to OriginalsMap
                // here.
                if (OriginalsMap.TryGetValue(numberRow.InternalNumberID, out number))
                {
                    if (changedInternalNumberConfig(number, numberRow))
                    {
                        ChangedList.Add(number);
                    }
                }
                else
                {
                    ChangeLog.AddInternal(numberRow.InternalNumberID, numberRow.Number);
                    NewList.Add(getConfig(numberRow));

                    if (!numberRow.IsUserIDNull())
                    {
                        usersWithChangedInternal.Add(numberRow.UserID);
                        UsersAffected.Add(numberRow.UserID);
                    }
                }
            }
        }

        private void DetectGroupChanges(DataSetGroups.GroupsRow groupRow)
        {
            foreach (DataSetGroups.InternalNumbersRow numberRow in groupRow.GetInternalNumbersRows())
            {
                TInternalNumber number;

                if (OriginalsMap.TryGetValue(numberRow.InternalNumberID, out number))
                {
                    if (changedInternalNumberConfig(number, numberRow))
                    {
                        ChangedList.Add(number);
                    }
                }
                else
                {
                    ChangeLog.AddInternal(numberRow.InternalNumberID, numberRow.Number);
                    NewList.Add(getConfig(numberRow));

                    // A new group number affects every member of the group, taken from the group's
                    // membership rows.
                    foreach (var userId in groupRow.GetMembershipRows().Select(x => x.UserID))
                    {
                        usersWithChangedGroupInternal.Add(userId);
                        UsersAffected.Add(userId);
                    }
                }
            }
        }

        private void DetectInternalNumberChanges(DataSetInternalNumbers.InternalNumbersRow row)
        {
            TInternalNumber number;

            // No owner is marked here for a new number; NotifyNewInternalNumbers does that later
            // from its UserID and GroupID.
            if (!OriginalsMap.TryGetValue(row.InternalNumberID, out number))
            {
                ChangeLog.AddInternal(row.InternalNumberID, row.Number);
                NewList.Add(getConfig(row));
                return;
            }

            if (changedInternalNumberConfig(number, row))
            {
                ChangedList.Add(number);
            }
        }

        /// <summary>
        /// NotifyDcf must run last: the removed and new passes add owner user IDs to UsersAffected,
        /// and running it earlier would leave those users without a DCF notification.
        /// </summary>
        private void SendChangeNotifications()
        {
            NotifyChangedInternalNumbers();
            NotifyRemovedInternalNumbers();
            NotifyNewInternalNumbers();
            NotifyDcf();
        }

        private void NotifyChangedInternalNumbers()
        {
            foreach (TInternalNumber number in ChangedList)
            {
                // number is the stored original, already updated in place with the row's values
                // during the comparison.
                ChangeManager.NotifyInternalNumberChanged(number.InternalNumberID, number);
            }

            ChangedList.Clear();
        }

        private void NotifyNewInternalNumbers(string ownerName = null)
        {
            foreach (TInternalNumber number in NewList)
            {
                // ownerName is null here because SendChangeNotifications calls this without an
                // argument.
                ChangeLog.LogInternalAdded(number, ownerName);
                ChangeManager.NotifyInternalNumberChanged(number.InternalNumberID, number, Created:true);

                if (number.GroupID.HasValue)
                {
                    groupsWithChangedInternal.Add(number.GroupID.Value);
                }

                if (number.UserID.HasValue)
                {
                    usersWithChangedInternal.Add(number.UserID.Value);
                    UsersAffected.Add(number.UserID.Value);
                }
            }
            NewList.Clear();
        }

        private void NotifyRemovedInternalNumbers()
        {
            foreach (TInternalNumber number in RemovedList)
            {
                ChangeLog.LogInternalRemoved(number);
                ChangeManager.NotifyInternalNumberChanged(number.InternalNumberID, number, Deleted:true);

                if (number.GroupID.HasValue)
                {
                    groupsWithChangedInternal.Add(number.GroupID.Value);
                }

                if (number.UserID.HasValue)
                {
                    usersWithChangedInternal.Add(number.UserID.Value);
                    UsersAffected.Add(number.UserID.Value);
                }
            }
            RemovedList.Clear();
        }

        private void NotifyDcf()
        {
            // UsersAffected is a set, so a user with, say, three changed numbers gets one DCF
            // call.
            foreach (int userId in UsersAffected)
            {
                ChangeManager.NotifyUserDcfDevices(userId);
            }

            UsersAffected.Clear();
        }
    }
}

/*
 * Builds TInternalNumber objects from the three row types that carry internal numbers, and
 * compares a stored number with a newer row. Each comparison sets the ChangeLog context to the
 * number's owner and old name and attaches the log to the number. It then copies the row onto the
 * number while a ChangeTracker counts property-change events, and reports whether anything
 * changed. Along the way it marks the owning user, group or group members for the notification
 * pass.
 */
using System;
using System.Linq;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement.Detection
{
    public partial class InternalNumberChangeDetection
    {
        internal static TInternalNumber getConfig(DataSetUser.InternalNumbersRow numberRow)
        {
            TInternalNumber config = new TInternalNumber();

            applyInternalNumber(config, numberRow);

            // The user-row variant also records the owner's ConferenceUser flag and how many
            // numbers that user has; a user with three number rows passes 3.
            config.SetConferenceInfo(numberRow.UsersRow.ConferenceUser, numberRow.UsersRow.GetInternalNumbersRows().Length);            

            return config;
        }

        internal static TInternalNumber getConfig(DataSetInternalNumbers.InternalNumbersRow numberRow)
        {
            TInternalNumber config = new TInternalNumber();

            applyInternalNumber(config, numberRow);

            return config;
        }

        internal static TInternalNumber getConfig(DataSetGroups.InternalNumbersRow numberRow)
        {
            TInternalNumber config = new TInternalNumber();

            applyInternalNumber(config, numberRow);

            return config;
        }

        private static void applyInternalNumber(TInternalNumber config, DataSetUser.InternalNumbersRow numberRow)
        {
            Helper.ApplyPropertyValues(config, numberRow);
        }

        private static void applyInternalNumber(TInternalNumber config, DataSetInternalNumbers.InternalNumbersRow numberRow)
        {
            // Pin is assigned from the row first, as null when the row marks it null, before the
            // generic property copy runs.
            config.Pin = (numberRow.IsPinNull() ? null : numberRow.Pin);

            Helper.ApplyPropertyValues(config, numberRow);
        }

        private static void applyInternalNumber(TInternalNumber config, DataSetGroups.InternalNumbersRow numberRow)
        {
            Helper.ApplyPropertyValues(config, numberRow);
        }

        internal bool changedInternalNumberConfig(TInternalNumber config, DataSetUser.InternalNumbersRow numberRow)
        {
            ChangeTracker changes = new ChangeTracker(false);

            // The log context is reset and refilled for each number so that entries written during
            // the copy are attributed to this number and its owner; CurrentName holds the old
            // number text.
            ChangeLog.ClearCurrent();

            if (config.UserID.HasValue)
            {
                ChangeLog.CurrentOwnerID = config.UserID.Value;
            }

            ChangeLog.CurrentOwnerName = string.Empty;
            ChangeLog.CurrentID = config.InternalNumberID;
            ChangeLog.CurrentName = config.Number;

            // The number text is compared before the copy because applyInternalNumber overwrites
            // config.Number with the row's value, after which both would match. A user's number
            // changing from 100 to 101 marks that user.
            if (string.Compare(config.Number, numberRow.Number, StringComparison.InvariantCulture) != 0
                    && !numberRow.IsUserIDNull())
            {
                usersWithChangedInternal.Add(numberRow.UserID);
                UsersAffected.Add(numberRow.UserID);
            }

            config.Log = ChangeLog;

            // Only property events raised by this copy are counted; the handler is removed
            // straight after.
            config.PropertyChanged += changes.PropertyChangedEventHandler;
            applyInternalNumber(config, numberRow);
            config.PropertyChanged -= changes.PropertyChangedEventHandler;
            config.StopLog();

            return changes.HasBeenChanged;
        }

        internal bool changedInternalNumberConfig(TInternalNumber config, DataSetInternalNumbers.InternalNumbersRow numberRow)
        {
            ChangeTracker changes = new ChangeTracker(false);

            ChangeLog.ClearCurrent();

            // A standalone number is logged under its user if it has one, otherwise under its
            // group.
            if (config.UserID.HasValue)
            {
                ChangeLog.CurrentOwnerID = config.UserID.Value;
            }
            else if (config.GroupID.HasValue)
            {
                ChangeLog.CurrentOwnerID = config.GroupID.Value;
            }

            ChangeLog.CurrentOwnerName = string.Empty;
            ChangeLog.CurrentID = config.InternalNumberID;
            ChangeLog.CurrentName = config.Number;

            // A changed number text marks the owning user, or the group when the row has no user.
            if (string.Compare(config.Number, numberRow.Number, StringComparison.InvariantCulture) != 0)
            {
                if (!numberRow.IsUserIDNull())
                {
                    usersWithChangedInternal.Add(numberRow.UserID);
                    UsersAffected.Add(numberRow.UserID);
                }
                else if (!numberRow.IsGroupIDNull())
                {
                    groupsWithChangedInternal.Add(numberRow.GroupID);
                }
            }

            config.Log = ChangeLog;

            config.PropertyChanged += changes.PropertyChangedEventHandler;
            applyInternalNumber(config, numberRow);
            config.PropertyChanged -= changes.PropertyChangedEventHandler;
            config.StopLog();

            return changes.HasBeenChanged;
        }

        internal bool changedInternalNumberConfig(TInternalNumber config, DataSetGroups.InternalNumbersRow numberRow)
        {
            ChangeTracker changes = new ChangeTracker(false);

            ChangeLog.ClearCurrent();

            if (config.GroupID.HasValue)
            {
                ChangeLog.CurrentOwnerID = config.GroupID.Value;
            }

            // The owner name comes from the group row, unlike the other variants, which leave it
            // empty.
            ChangeLog.CurrentOwnerName = numberRow.GroupsRow.Name;
            ChangeLog.CurrentID = config.InternalNumberID;
            ChangeLog.CurrentName = config.Number;

            config.Log = ChangeLog;

            config.PropertyChanged += changes.PropertyChangedEventHandler;
            applyInternalNumber(config, numberRow);
            config.PropertyChanged -= changes.PropertyChangedEventHandler;
            config.StopLog();

            // For group numbers any property change, not only the number text, marks every member
            // of the group.
            if (changes.HasBeenChanged)
            {
                foreach (var userId in numberRow.GroupsRow.GetMembershipRows().Select(x => x.UserID))
                {
                    usersWithChangedGroupInternal.Add(userId);
                    UsersAffected.Add(userId);
                }
            }

            return changes.HasBeenChanged;
        }
    }
}

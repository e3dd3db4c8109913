/*
 * Records user-management changes in the base ChangeLog and makes their old and new values
 * readable. Each Log* method wraps one added or removed user, parallel call, e-mail address, NT
 * account or mobile identification number into a Change. When the caller passes no owner name, it
 * looks one up from the user ID. The Add override builds a Change from the log's current owner and
 * object fields. Proccess then rewrites values tagged with a foreign-key type: IDs become names
 * from lookup tables loaded once from DMUser value lists, and byte or Int16 codes become enum
 * names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using System.Data;
using LanvaNex.SystemData;
using TUserEmailAddress = RenviLix.Transport.Users.TUserEmailAddress;

namespace RenviLix.ChangeManagement.Logging
{
    /// <summary>
    /// Protocol changes concerning User Management
    /// </summary>
    public class UserChangeLog : ChangeLog
    {
        #region eval helpers
        /// <summary>
        /// Lookup tables from ID to display name. Each stays null until its first use in Proccess
        /// and is then kept for the life of this log, so later name changes in the database are not
        /// seen.
        /// </summary>
        protected Dictionary<int, String> locations, callProfiles, adminProfiles;
        bool featuresLoaded;

        private void LoadAllFeatureProfileNames()
        {
            // Feature names go into featureProfiles, which is not null-checked here, so a flag
            // marks the one-time load.
            if (!featuresLoaded)
            {
                // Each loader creates a new DMUser and reads the first table of the chosen value
                // list.
                DataTable dTable = new DMUser().getValueLists(DMUser.ValueLists.Features).Tables[0];
                foreach (DataRow row in dTable.Rows)
                {
                    // Column 0 must hold an int ID and column 1 a string name; any other type,
                    // DBNull included, throws InvalidCastException. A repeated ID keeps the last
                    // name, because the indexer overwrites.
                    featureProfiles[(int)row[0]] = (String)row[1];
                }
                featuresLoaded = true;
            }
        }

        private void LoadAllLocationNames()
        {
            if (locations == null)
            {
                // An empty table still leaves a non-null empty map, so the query is not repeated.
                locations = new Dictionary<int, String>(20);
                DataTable dTable = new DMUser().getValueLists(DMUser.ValueLists.Locations).Tables[0];
                foreach (DataRow row in dTable.Rows)
                {
                    locations[(int)row[0]] = (String)row[1];
                }
            }
        }

        private void LoadAllCallProfileNames()
        {
            if (callProfiles == null)
            {
                callProfiles = new Dictionary<int, String>(20);
                DataTable dTable = new DMUser().getValueLists(DMUser.ValueLists.CallProfiles).Tables[0];
                foreach (DataRow row in dTable.Rows)
                {
                    callProfiles[(int)row[0]] = (String)row[1];
                }
            }
        }

        private void LoadAllAdminProfilesNames()
        {
            if (adminProfiles == null)
            {
                adminProfiles = new Dictionary<int, String>(20);
                DataTable dTable = new DMUser().getValueLists(DMUser.ValueLists.AdminProfiles).Tables[0];
                foreach (DataRow row in dTable.Rows)
                {
                    adminProfiles[(int)row[0]] = (String)row[1];
                }
            }
        }
        #endregion eval helpers

        public UserChangeLog()
            : base()
        {
        }

        public UserChangeLog(String currentUserName)
            : base(currentUserName)
        {
        }

        public override bool Add(KindOfChange kindOfChange, Object newValue, String attributeName = null, Object oldValue = null, Change.ForeignKeyType foreignKey = Change.ForeignKeyType.None)
        {
            // When no current name is set, it is resolved from CurrentID as a user name before the
            // Change is built from the log's current owner and object fields.
            if (String.IsNullOrEmpty(CurrentName))
            {
                CurrentName = ObjectNames.GetUserName(CurrentID);
            }
            return Add(new Change(CurrentOwnerID, CurrentOwnerName, CurrentID, CurrentName, kindOfChange, newValue, attributeName, oldValue, foreignKey));
        }

        public bool LogUserAdded(TUserStatic config)
        {
            // Added and removed users use the user's own ID and name as the logged object, with
            // the name as the only value.
            return Add(new Change(config.UserID, config.Name, KindOfChange.AddedUser, config.Name));
        }

        public bool LogUserRemoved(TUserStatic config)
        {
            // Removals pass empty or null arguments before the name or number, while additions
            // pass it right after the kind. Every Added/Removed pair below follows this pattern.
            return Add(new Change(config.UserID, config.Name, KindOfChange.RemovedUser, String.Empty, String.Empty, config.Name));
        }

        public bool LogUserRemoved(int userID, String name)
        {
            return Add(new Change(userID, name, KindOfChange.RemovedUser, String.Empty, String.Empty, name));
        }

        public bool LogParallelCallAdded(TParallelCall config, String ownerName = null)
        {
            // A null or empty owner name is resolved from config.UserID, so callers that already
            // know the name can pass it and skip the ObjectNames.GetUserName call.
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.AddedParallelCall, config.Number));
        }

        public bool LogParallelCallRemoved(TParallelCall config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.RemovedParallelCall, null, null, config.Number));
        }

        public bool LogUserEmailAddressAdded(TUserEmailAddress config,  String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.AddedUserEmailAddress, config.Address));
        }

        public bool LogUserEmailAddressRemoved(TUserEmailAddress config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.RemovedUserEmailAddress, null, null, config.Address));
        }

        public bool LogNTAccountAdded(TUserNTAccount config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            // The NT account is logged as the name returned by NTAccountManager.GetName, not as
            // the raw config.NTAccount value.
            return Add(new Change(config.UserID, ownerName, KindOfChange.AddedNTAccount, NTAccountManager.GetName(config.NTAccount)));
        }

        public bool LogNTAccountRemoved(TUserNTAccount config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.RemovedNTAccount, null, null, NTAccountManager.GetName(config.NTAccount)));
        }

        public bool LogMINRemoved(TMobileIdentificationNumber config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.RemovedMobileIdentificationNumber, null, null, config.MIN));
        }

        public bool LogMINAdded(TMobileIdentificationNumber config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName))
            {
                ownerName = ObjectNames.GetUserName(config.UserID);
            }
            return Add(new Change(config.UserID, ownerName, KindOfChange.AddedMobileIdentificationNumber, config.MIN));
        }

        protected override void Proccess(Change change)
        {
            String objectName;
            // Only the foreign-key kinds listed here get rewritten. For the default kind and any
            // other, the old and new values pass through unchanged.
            switch (change.ForeignKey)
            {
                case Change.ForeignKeyType.FeatureProfile:
                    // Feature IDs are read with the indexer, so an ID absent from featureProfiles
                    // throws KeyNotFoundException. A null or non-int value is left as it is.
                    if (!featuresLoaded)
                    {
                        LoadAllFeatureProfileNames();
                    }
                    if (change.NewValue != null && change.NewValue is int)
                    {
                        change.NewValue = featureProfiles[(int)change.NewValue];
                    }
                    if (change.OldValue != null && change.OldValue is int)
                    {
                        change.OldValue = featureProfiles[(int)change.OldValue];
                    }
                    break;
                case Change.ForeignKeyType.Location:
                    LoadAllLocationNames();
                    // A null or non-int old or new value is left as it is; an unknown ID keeps
                    // the number.
                    if (change.NewValue is int && locations.TryGetValue((int)change.NewValue, out objectName))
                    {
                        change.NewValue = objectName;
                    }
                    if (change.OldValue is int && locations.TryGetValue((int)change.OldValue, out objectName))
                    {
                        change.OldValue = objectName;
                    }
                    break;
                case Change.ForeignKeyType.CallProfile:
                    // Follows the same rules as Location: a non-int value, or an ID missing from
                    // the table, is kept as it is.
                    LoadAllCallProfileNames();
                    if (change.NewValue is int && callProfiles.TryGetValue((int)change.NewValue, out objectName))
                    {
                        change.NewValue = objectName;
                    }
                    if (change.OldValue is int && callProfiles.TryGetValue((int)change.OldValue, out objectName))
                    {
                        change.OldValue = objectName;
                    }
                    break;
                case Change.ForeignKeyType.AdminProfile:
                    LoadAllAdminProfilesNames();
                    if (change.NewValue is int && adminProfiles.TryGetValue((int)change.NewValue, out objectName))
                    {
                        change.NewValue = objectName;
                    }
                    if (change.OldValue is int && adminProfiles.TryGetValue((int)change.OldValue, out objectName))
                    {
                        change.OldValue = objectName;
                    }
                    break;
                // An enum code is mapped only when it arrives boxed as the exact type tested (byte
                // here). An int holding the same number fails the is-check and stays numeric.
                // Enum.ToString on a code with no matching member gives the number as text.
                case Change.ForeignKeyType.SIPAuthMode:
                    if (change.OldValue != null && change.OldValue is byte)
                    {
                        change.OldValue = ((SIPAuthMode)((byte)change.OldValue)).ToString();
                    }
                    if (change.NewValue != null && change.NewValue is byte)
                    {
                        change.NewValue = ((SIPAuthMode)((byte)change.NewValue)).ToString();
                    }
                    break;
                case Change.ForeignKeyType.FaxType:
                    if (change.OldValue != null && change.OldValue is byte)
                    {
                        change.OldValue = ((FaxType)((byte)change.OldValue)).ToString();
                    }
                    if (change.NewValue != null && change.NewValue is byte)
                    {
                        change.NewValue = ((FaxType)((byte)change.NewValue)).ToString();
                    }
                    break;
                // Login device types form a bit set, so each value is decoded into a list of names
                // instead of a single enum name.
                case Change.ForeignKeyType.LoginDeviceType:
                    if (change.OldValue != null && change.OldValue is byte)
                    {
                        change.OldValue = getLoginDeviceTypeString((byte)change.OldValue);
                    }
                    if (change.NewValue != null && change.NewValue is byte)
                    {
                        change.NewValue = getLoginDeviceTypeString((byte)change.NewValue);
                    }
                    break;
                // MediaEncryptionType and CodecPreferenceMode codes are tested as Int16, not byte,
                // so a byte value is left alone for these two.
                case Change.ForeignKeyType.MediaEncryptionType:
                    if (change.OldValue != null && change.OldValue is Int16)
                    {
                        change.OldValue = ((UserMediaEncryptionType)((Int16)change.OldValue)).ToString();
                    }
                    if (change.NewValue != null && change.NewValue is Int16)
                    {
                        change.NewValue = ((UserMediaEncryptionType)((Int16)change.NewValue)).ToString();
                    }
                    break;
                case Change.ForeignKeyType.CodecPreferenceMode:
                    if (change.OldValue != null && change.OldValue is Int16)
                    {
                        change.OldValue = ((CodecUserPreferenceModeType)((Int16)change.OldValue)).ToString();
                    }
                    if (change.NewValue != null && change.NewValue is Int16)
                    {
                        change.NewValue = ((CodecUserPreferenceModeType)((Int16)change.NewValue)).ToString();
                    }
                    break;
                // PasswordPolicyEnabled and RecordingCodec codes are mapped from byte in the same
                // way as SIPAuthMode and FaxType.
                case Change.ForeignKeyType.PasswordPolicyEnabled:
                    if (change.OldValue != null && change.OldValue is byte)
                    {
                        change.OldValue = ((PasswordPolicyEnabled)((byte)change.OldValue)).ToString();
                    }
                    if (change.NewValue != null && change.NewValue is byte)
                    {
                        change.NewValue = ((PasswordPolicyEnabled)((byte)change.NewValue)).ToString();
                    }
                    break;
                case Change.ForeignKeyType.RecCodec:
                    if (change.OldValue != null && change.OldValue is byte)
                    {
                        change.OldValue = ((RecordingCodec)((byte)change.OldValue)).ToString();
                    }
                    if (change.NewValue != null && change.NewValue is byte)
                    {
                        change.NewValue = ((RecordingCodec)((byte)change.NewValue)).ToString();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Walks all LoginDeviceType members in Enum.GetValues order (ascending by value) and
        /// appends the name of each member whose bits overlap value, separated by ", ". For
        /// example, with members valued 1 and 2, value 3 gives both names joined by a comma and
        /// value 2 gives only the second. A member of value 0 never matches. A value of 0, or one
        /// whose bits no member covers, gives an empty string.
        /// </summary>
        private static String getLoginDeviceTypeString(byte value)
        {
            StringBuilder builder = new StringBuilder(100);
            foreach (LoginDeviceType t in Enum.GetValues(typeof(LoginDeviceType)))
            {
                if (((byte)t & value) > 0)
                {
                    // The separator is added only when the builder already holds a name, so the
                    // result has no leading comma.
                    if (builder.Length > 0) builder.Append(", ");
                    builder.Append(t.ToString());
                }
            }
            return builder.ToString();
        }
    }
}

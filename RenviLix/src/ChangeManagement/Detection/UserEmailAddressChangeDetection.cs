/*
 * Tracks users' e-mail addresses across an edit. At construction it snapshots every address row by
 * EntryID and works out, from the submitted TUserEnum data, which existing addresses are being
 * deleted. DetectChanges then walks the current rows and sorts each address as new (EntryID not in
 * the snapshot), changed (re-applying the row onto its snapshot fires PropertyChanged) or
 * unchanged. Changed addresses are sent to PhonebookManager, while removed and new ones are both
 * logged and sent. The pending lists are then emptied so a later call does not report them again.
 */
using RenviLix.Transport.Users;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server.PhonebookManager;


namespace RenviLix.ChangeManagement.Detection
{

    public class UserEmailAddressChangeDetection
    {
        private System.Collections.Generic.List<Transport.Users.TUserEmailAddress> RemovedList;
        private System.Collections.Generic.List<TUserEmailAddress> NewList;
        /// <summary>
        /// Snapshots are keyed by EntryID. Dictionary.Add throws on a duplicate key, so every
        /// address row loaded must have a distinct EntryID across all users.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, TUserEmailAddress> OriginalsMap;

        private UserChangeLog changeLog;

        public UserEmailAddressChangeDetection(LanvaNex.Datamanager.DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;

            this.OriginalsMap = new System.Collections.Generic.Dictionary<int, TUserEmailAddress>(ds.Users.Count);

            foreach (var user in ds.Users)
            {
                // Each user's ID and name are handed to the log before any address is processed.
                this.changeLog.AddUserName(user.UserID, user.Name);

                foreach (var userEmailAddress in user.GetUserEmailAddressesRows())
                {
                    OriginalsMap.Add(userEmailAddress.EntryID, UserEmailAddressChangeDetection.getConfig(userEmailAddress));
                }
            }

            this.RemovedList = new System.Collections.Generic.List<TUserEmailAddress>(tUserEnum.UsersDeletedEntries.Length);

            // Addresses of deleted users count as removed whether they appear in that user's
            // current or deleted address entries, but only if they exist in the snapshot; entries
            // unknown to the snapshot are ignored.
            foreach (var entry in tUserEnum.UsersDeletedEntries)
            {
                foreach (var emailAddress in entry.m_TUserEmailAddressesEnum.UserEmailAddressesEntries)
                {
                    if (OriginalsMap.ContainsKey(emailAddress.m_EntryID))
                    {
                        this.RemovedList.Add(OriginalsMap[emailAddress.m_EntryID]);
                    }
                }
                foreach (var emailAddress in entry.m_TUserEmailAddressesEnum.UserEmailAddressesDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(emailAddress.m_EntryID))
                    {
                        this.RemovedList.Add(OriginalsMap[emailAddress.m_EntryID]);
                    }
                }
            }
            // For users that remain, only addresses listed among their deleted entries are treated
            // as removed.
            foreach (var entry in tUserEnum.UsersEntries)
            {
                foreach (var emailAddress in entry.m_TUserEmailAddressesEnum.UserEmailAddressesDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(emailAddress.m_EntryID))
                    {
                        this.RemovedList.Add(OriginalsMap[emailAddress.m_EntryID]);
                    }
                }
            }

            this.NewList = new System.Collections.Generic.List<TUserEmailAddress>();
        }

        public UserEmailAddressChangeDetection(LanvaNex.Datamanager.DataSetUser.UsersRow userRow, TUserEnum.TUserEntry entry, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;

            // In this single-user variant, the baseline covers only this user's addresses, and
            // removals come only from the entry's deleted-address list.
            this.OriginalsMap = new System.Collections.Generic.Dictionary<int, TUserEmailAddress>(userRow.GetUserEmailAddressesRows().Length);

            this.changeLog.AddUserName(userRow.UserID, userRow.Name);

            foreach (var userEmailAddress in userRow.GetUserEmailAddressesRows())
            {
                OriginalsMap.Add(userEmailAddress.EntryID, UserEmailAddressChangeDetection.getConfig(userEmailAddress));
            }
            this.RemovedList = new System.Collections.Generic.List<TUserEmailAddress>();
            foreach (var email in entry.m_TUserEmailAddressesEnum.UserEmailAddressesDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(email.m_EntryID)) {
                    this.RemovedList.Add(OriginalsMap[email.m_EntryID]);
                }
            }
            this.NewList = new System.Collections.Generic.List<TUserEmailAddress>();
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetUser.UsersRow userRow)
        {
            System.Collections.Generic.List<TUserEmailAddress> changedList = new System.Collections.Generic.List<TUserEmailAddress>();
            foreach (var userEmailAddress in userRow.GetUserEmailAddressesRows())
            {
                // An EntryID absent from the snapshot marks a new address. Otherwise
                // changedUserEmailAddressConfig both tests and updates the stored snapshot, so
                // afterwards the snapshot holds the current values.
                if (!OriginalsMap.ContainsKey(userEmailAddress.EntryID))
                {
                    this.NewList.Add(UserEmailAddressChangeDetection.getConfig(userEmailAddress));
                }
                else if (this.changedUserEmailAddressConfig(OriginalsMap[userEmailAddress.EntryID], userEmailAddress))
                {
                    changedList.Add(OriginalsMap[userEmailAddress.EntryID]);
                }
            }

            // Changed addresses are notified with both flags false, removals with true then false,
            // and additions with false then true.
            foreach (var user in changedList)
            {
                PhonebookManager.NotifyUserEmailAddressChanged(user, false, false);
            }
            changedList.Clear();

            foreach (var user in this.RemovedList)
            {
                // Removed addresses are taken from the list built in the constructor, not from the
                // current rows.
                changeLog.LogUserEmailAddressRemoved(user, null);       
                PhonebookManager.NotifyUserEmailAddressChanged(user, true, false);
            }
            // Clearing after reporting keeps a second DetectChanges from repeating the same
            // removals and additions.
            this.RemovedList.Clear();

            foreach (var user in this.NewList)
            {
                changeLog.LogUserEmailAddressAdded(user, null);
                PhonebookManager.NotifyUserEmailAddressChanged(user, false, true);
            }
            this.NewList.Clear();

        }

        /// <summary>
        /// The dataset variant uses the same classification as the single-row overload, applied to
        /// every user's addresses. Here each removal and addition is notified before it is logged.
        /// </summary>
        public void DetectChanges(LanvaNex.Datamanager.DataSetUser ds)
        {

            System.Collections.Generic.List<TUserEmailAddress> changedList = new System.Collections.Generic.List<TUserEmailAddress>();
            foreach (var user in ds.Users)
            {
                foreach (var userEmailAddress in user.GetUserEmailAddressesRows())
                {
                    if (!OriginalsMap.ContainsKey(userEmailAddress.EntryID))
                    {
                        this.NewList.Add(UserEmailAddressChangeDetection.getConfig(userEmailAddress));
                    }
                    else if (this.changedUserEmailAddressConfig(OriginalsMap[userEmailAddress.EntryID], userEmailAddress))
                    {
                        changedList.Add(OriginalsMap[userEmailAddress.EntryID]);
                    }
                }
            }

            foreach (var user in changedList)
            {
                PhonebookManager.NotifyUserEmailAddressChanged(user, false, false);
            }
            changedList.Clear();

            foreach (var user in this.RemovedList)
            {
                PhonebookManager.NotifyUserEmailAddressChanged(user, true, false);
                changeLog.LogUserEmailAddressRemoved(user, null);
            }
            this.RemovedList.Clear();

            foreach (var user in this.NewList)
            {
                PhonebookManager.NotifyUserEmailAddressChanged(user, false, true);
                changeLog.LogUserEmailAddressAdded(user, null);
            }
            this.NewList.Clear();

        }

        /// <summary>
        /// Builds a standalone TUserEmailAddress from a row; it is used both for the baseline
        /// snapshot and for newly found addresses.
        /// </summary>
        internal static Transport.Users.TUserEmailAddress getConfig(LanvaNex.Datamanager.DataSetUser.UserEmailAddressesRow row)
        {
            Transport.Users.TUserEmailAddress ret = new Transport.Users.TUserEmailAddress();
            applyUserEmailAddress(ret, row);
            return ret;
        }

        private static void applyUserEmailAddress(Transport.Users.TUserEmailAddress config, LanvaNex.Datamanager.DataSetUser.UserEmailAddressesRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }

        internal bool changedUserEmailAddressConfig(Transport.Users.TUserEmailAddress config, LanvaNex.Datamanager.DataSetUser.UserEmailAddressesRow row)
        {
            var changeTracker = new ChangeTracker(false);

            // The log's current entry is not cleared here; only its ID and name are overwritten,
            // and the name comes from the address row's parent user row.
            this.changeLog.CurrentID = config.UserID;
            this.changeLog.CurrentName = row.UsersRow.Name;

            config.Log = changeLog;

            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;

            applyUserEmailAddress(config, row);

            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();

            return changeTracker.HasBeenChanged;
        }
    }
}

/*
 * Compares a user's static phone client settings before and after an edit. The constructor
 * snapshots a DataSetPhoneClient user row, and DetectChanges applies a later row onto that
 * snapshot while a ChangeTracker listens. Separately, users whose RedialImmediately value differs
 * from the snapshot are collected in a set that callers read through
 * UsersWithChangedCallConfiguration.
 */
using RenviLix.Transport.Users;
using RenviLix.ChangeManagement.Logging;
using System.Linq;
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{

    public class UserStaticClientConfigChangeDetection
    {

        TUserStaticClient original;
        UserChangeLog changeLog;

        /// <summary>
        /// Because this is a HashSet, a user found by several detections appears only once.
        /// </summary>
        HashSet<int> usersWithChangedCallConfiguration = new HashSet<int>();

        public UserStaticClientConfigChangeDetection(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            this.original = UserStaticClientConfigChangeDetection.getConfig(userRow);
        }

        public IReadOnlyList<int> UsersWithChangedCallConfiguration {
            get {
                // Returns a new list copied from the set, so callers cannot add to the set through
                // it.
                return usersWithChangedCallConfiguration.ToList();
            }
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            this.changedUserStaticClientConfig(original, userRow);
        }

  

        internal static RenviLix.Transport.Users.TUserStaticClient getConfig(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            Transport.Users.TUserStaticClient ret = new Transport.Users.TUserStaticClient();
            UserStaticClientConfigChangeDetection.applyConfig(ret, userRow);
            if (!userRow.IsbRedialImmediatelyNull())
            {
                ret.RedialImmediately = userRow.bRedialImmediately;
            }
            if (!userRow.IsbEnablePhoneCallListNull())
            {
                ret.EnablePhoneCallList = userRow.bEnablePhoneCallList;
            }
            return ret;
        }

        private static void applyConfig(RenviLix.Transport.Users.TUserStaticClient config, LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);

            // The two flags are copied only when the row's column is not null, so a null column
            // leaves the config's current value in place.
            if (!userRow.IsbEnablePhoneCallListNull())
            {
                config.EnablePhoneCallList = userRow.bEnablePhoneCallList;
            }
            if (!userRow.IsbRedialImmediatelyNull())
            {
                config.RedialImmediately = userRow.bRedialImmediately;
            }
        }


        internal bool changedUserStaticClientConfig(RenviLix.Transport.Users.TUserStaticClient config, LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            var changeTracker = new ChangeTracker(false);
            
            // The name is set to empty rather than to a user name, so entries are identified by
            // user ID only.
            this.changeLog.CurrentName = string.Empty;
            this.changeLog.CurrentID = config.UserID;
            
            config.Log = changeLog;

            // This check must run before applyConfig, which would otherwise overwrite
            // RedialImmediately and hide the difference. A null column on the row is never
            // counted.
            if (!userRow.IsbRedialImmediatelyNull() && userRow.bRedialImmediately != (int?) config.RedialImmediately)
            {
                this.usersWithChangedCallConfiguration.Add(config.UserID);
            }
            
            
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;

            applyConfig(config, userRow);

            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();

            return changeTracker.HasBeenChanged;
        }
    }
}

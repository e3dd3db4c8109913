/*
 * Watches the phone-client settings of one user, keyed by UserID, and notifies ChangeManager when
 * a newer user row changes them. The constructor snapshots the row. DetectChanges re-applies a row
 * onto that snapshot while a tracker listens and the user change log points at this user, so the
 * snapshot ends up with the new values.
 */
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    public class UserPhoneClientConfigChangeDetection
    {
        private Logging.UserChangeLog changeLog;
        private Dictionary<int, Transport.PhoneClient.TPhoneUserClient> OriginalsMap;

        public UserPhoneClientConfigChangeDetection(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow, Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, Transport.PhoneClient.TPhoneUserClient>(1);
            /* Take care.. this allows only one single profile in the original map to save computing time */
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            // The row's UserID must be the one given to the constructor; any other ID makes the
            // indexer throw KeyNotFoundException.
            if (changedPhoneUserConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserPhoneClientChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }

        internal static Transport.PhoneClient.TPhoneUserClient getConfig(LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            Transport.PhoneClient.TPhoneUserClient pu = new Transport.PhoneClient.TPhoneUserClient();
            applyConfig(pu, userRow);
            return pu;
        }

        private static void applyConfig(Transport.PhoneClient.TPhoneUserClient config, LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            // AutoLogin is always copied, but the two nullable flags are copied only when their
            // column is not null. A null column leaves the previous value in place rather than
            // resetting it.
            config.AutoLogin = userRow.bAutoLogin;
            if (!userRow.IsbSecondaryCallEnabledNull())
                config.SecondCallEnabled = userRow.bSecondaryCallEnabled;
            if (!userRow.IsbSuppressOwnNumberNull())
                config.SuppressOwnNumber = userRow.bSuppressOwnNumber;
            Helper.ApplyPropertyValues(config, userRow);
        }

        internal bool changedPhoneUserConfig(Transport.PhoneClient.TPhoneUserClient config, LanvaNex.Datamanager.DataSetPhoneClient.UsersRow userRow)
        {
            var tracker = new ChangeTracker(false);
            // The log context is set to this user before Log is assigned, so anything recorded
            // during applyConfig is attributed to this user.
            changeLog.CurrentName = ObjectNames.GetUserName(userRow.UserID);
            changeLog.CurrentID = userRow.UserID;
            config.Log = changeLog;
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyConfig(config, userRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();
            return tracker.HasBeenChanged;
        }
    }
}

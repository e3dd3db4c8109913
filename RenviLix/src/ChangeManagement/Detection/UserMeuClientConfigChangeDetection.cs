/*
 * Keeps a snapshot of one user's client settings. When DetectChanges gets that user's row, it
 * reapplies the row onto the snapshot and notifies ChangeManager if a change was tracked. The
 * UserChangeLog is attached to the config while the row is applied.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.Transport.Users;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement.Detection
{
    public class UserMeuClientConfigChangeDetection
    {
        List<TUserMeuClientConfig> RemovedList;
        List<TUserMeuClientConfig> NewList;
        Dictionary<int, TUserMeuClientConfig> OriginalsMap;
        UserChangeLog changeLog;

        public UserMeuClientConfigChangeDetection(DataSetPhoneClient.UsersRow userRow, UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TUserMeuClientConfig>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            RemovedList = new List<TUserMeuClientConfig>(0);
            NewList = new List<TUserMeuClientConfig>(0);
        }

        public void DetectChanges(DataSetPhoneClient.UsersRow userRow)
        {
            // The indexer throws KeyNotFoundException for any user other than the one given to the
            // constructor.
            if (changedUserMeuConfig(OriginalsMap[userRow.UserID], userRow))
            {
                ChangeManager.NotifyUserMeuClientChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }    

        internal static TUserMeuClientConfig getConfig(DataSetPhoneClient.UsersRow userRow)
        {
            TUserMeuClientConfig config = new TUserMeuClientConfig();
            applyUserMeu(config, userRow);

            return config;
        }

        private static void applyUserMeu(TUserMeuClientConfig config, DataSetPhoneClient.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
            // When UserMediaEncryptionType is null, this line leaves MediaEncryptionType as it
            // was. On a later apply, a column that has become null therefore does not overwrite
            // the stored value here.
            if (!userRow.IsUserMediaEncryptionTypeNull()) config.MediaEncryptionType = userRow.UserMediaEncryptionType;
        }

        internal bool changedUserMeuConfig(TUserMeuClientConfig config, DataSetPhoneClient.UsersRow userRow)
        {
            ChangeTracker tracker = new ChangeTracker(false);

            // Before the config gets the log, the log's name is cleared and its ID is set to the
            // user's ID.
            changeLog.CurrentName = String.Empty;
            changeLog.CurrentID = config.UserID;

            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyUserMeu(config, userRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            config.StopLog();

            return tracker.HasBeenChanged;
        }

    }
}

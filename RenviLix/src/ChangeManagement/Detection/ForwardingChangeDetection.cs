/*
 * Keeps a snapshot of each user's forwarding configuration, built from a user data row or read
 * from the PBX server, and compares later data against it to send notifications when something
 * differs. Each comparison subscribes a ChangeTracker to the snapshot's PropertyChanged, reapplies
 * the new values onto that snapshot and reads whether any property fired, so the snapshot is
 * updated in place. Before applying, it records into sets the user IDs whose email, login device
 * type or call configuration differ, and exposes those sets as list copies. The batch path also
 * tracks users listed as deleted and users first seen later, and clears both lists once notified.
 */
using LanvaNex.Datamanager;
using RenviLix.Server.SyncManager;
using RenviLix.WebSockets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenviLix.ChangeManagement.Detection
{
    public class ForwardingChangeDetection
    {
        /// <summary>
        /// Configs of users the batch constructor's enumeration lists as deleted, taken from
        /// OriginalsMap; IDs not in the map are skipped. Notified and emptied by
        /// detectChanges(DataSetUser).
        /// </summary>
        private List<TForwardingConfig> RemovedList;

        /// <summary>
        /// Configs for user IDs first seen in detectChanges(DataSetUser); they are also added to
        /// OriginalsMap, so they count as known on the next call.
        /// </summary>
        private List<TForwardingConfig> NewList;

        /// <summary>
        /// Snapshot per user ID. changedForwarding writes the new values into these objects, so
        /// after a detection call they hold the latest values and the next call compares against
        /// those.
        /// </summary>
        private Dictionary<int, TForwardingConfig> OriginalsMap;

        /// <summary>
        /// List of user Ids of users, who have changed their email address.
        /// </summary>
        private HashSet<int> usersWithChangedEmail = new HashSet<int>();
        /// <summary>
        /// Each get returns a fresh list copy, so callers cannot change the set; the order is
        /// whatever the HashSet enumerates.
        /// </summary>
        public IReadOnlyList<int> UsersWithChangedEmail
        {
            get => usersWithChangedEmail.ToList();
        }

        /// <summary>
        /// List of user Ids of users, who have changed their LoginDeviceType.
        /// </summary>
        private HashSet<int> usersWithChangedLoginDeviceType = new HashSet<int>();
        /// <summary>
        /// Returns a new copy on each get, like UsersWithChangedEmail.
        /// </summary>
        public IReadOnlyList<int> UsersWithChangedLoginDeviceType
        {
            get => usersWithChangedLoginDeviceType.ToList();
        }

        /// <summary>
        /// List of user Ids of users, who have changed their call configuration.
        /// Changed call configurations are:
        /// - SecondCallEnabled
        /// - SuppressOwnNumber
        /// </summary>
        private HashSet<int> usersWithChangedCallConfiguration = new HashSet<int>();
        /// <summary>
        /// Returns a new copy on each get, like UsersWithChangedEmail.
        /// </summary>
        public IReadOnlyList<int> UsersWithChangedCallConfiguration
        {
            get => usersWithChangedCallConfiguration.ToList();
        }

        /// <summary>
        /// Passed to every TForwardingConfig compared here through config.Log; its current entry is
        /// cleared and set to the user before each comparison.
        /// </summary>
        private ChangeManagement.Logging.UserChangeLog changeLog;
        /// <summary>
        /// Only the userID constructor assigns this; DetectChanges(int) reads from it.
        /// </summary>
        private LanvaNex.Datamanager.DMIppbxServer dmIpPbxServer;

        #region Constructors

        /// <summary>
        /// Snapshots every user in the data set; Dictionary.Add throws if two rows share a UserID.
        /// It then keeps the snapshots of deleted users for the batch notification.
        /// </summary>
        public ForwardingChangeDetection(
            DataSetUser ds,
            Transport.Users.TUserEnum tUserEnum,
            ChangeManagement.Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TForwardingConfig>(ds.Users.Count);

            foreach (var userRow in ds.Users)
            {
                OriginalsMap.Add(
                    userRow.UserID,
                    getForwardingConfig(userRow));
            }

            RemovedList = new List<TForwardingConfig>(tUserEnum.UsersDeletedEntries.Length);
            foreach (var userGuid in tUserEnum.UsersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(userGuid.m_UserID))
                {
                    RemovedList.Add(OriginalsMap[userGuid.m_UserID]);
                }
            }
            NewList = new List<TForwardingConfig>();
        }


        /// <summary>
        /// Single-user setup from a user row; the removed and new lists start empty.
        /// </summary>
        public ForwardingChangeDetection(
            DataSetUser.UsersRow userRow,
            ChangeManagement.Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TForwardingConfig>(1);

            OriginalsMap.Add(
                userRow.UserID,
                getForwardingConfig(userRow));

            RemovedList = new List<TForwardingConfig>(0);
            NewList = new List<TForwardingConfig>(0);
        }

        /// <summary>
        /// Single-user setup from a phone client row; this row type is mapped field by field in
        /// applyForwarding.
        /// </summary>
        public ForwardingChangeDetection(
            DataSetPhoneClient.UsersRow userRow,
            ChangeManagement.Logging.UserChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TForwardingConfig>(1);

            OriginalsMap.Add(
                userRow.UserID,
                getForwardingConfig(userRow));

            RemovedList = new List<TForwardingConfig>(0);
            NewList = new List<TForwardingConfig>(0);
        }

        /// <summary>
        /// Reads the config from the server and creates its own change log. If the server returns
        /// null, the map stores null for this ID.
        /// </summary>
        public ForwardingChangeDetection(int userID)
        {
            dmIpPbxServer = new DMIppbxServer();
            changeLog = new ChangeManagement.Logging.UserChangeLog();

            OriginalsMap = new Dictionary<int, TForwardingConfig>(1);

            OriginalsMap.Add(
                userID,
                getForwardingConfig(
                    dmIpPbxServer.GetForwardingConfig(userID)));

            RemovedList = new List<TForwardingConfig>(0);
            NewList = new List<TForwardingConfig>(0);
        }

        #endregion

        private ChangeManagement.Logging.ChangeLog Log { get { return changeLog; } }

        #region Public API

        /// <summary>
        /// The row's UserID must already be in OriginalsMap, or the indexer throws
        /// KeyNotFoundException. When changed, the notification carries the snapshot that now holds
        /// the row's values. The false/false pair is the same pair the batch method uses for
        /// modified entries.
        /// </summary>
        public void detectChanges(DataSetUser.UsersRow userRow)
        {
            if (changedForwarding(
                    OriginalsMap[userRow.UserID],
                    userRow))
            {
                ChangeManager.NotifyForwardingChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
                PushNotificationEndpoint.NotifyForwardingConfigChanged(OriginalsMap[userRow.UserID]);
            }
        }

        /// <summary>
        /// Same as the DataSetUser variant, but it also queues a SyncManager update. Default
        /// forwarding counts as on only when bDefaultFwd is non-null and greater than 0, and a null
        /// number is sent as an empty string.
        /// </summary>
        public void detectChanges(DataSetPhoneClient.UsersRow userRow)
        {
            if (changedForwarding(
                    OriginalsMap[userRow.UserID],
                    userRow))
            {
                ChangeManager.NotifyForwardingChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
                PushNotificationEndpoint.NotifyForwardingConfigChanged(OriginalsMap[userRow.UserID]);

                SyncManager.AddAction(new SyncManager.UpdateUserDataAction(
                    userRow.UserID,
                    (LoginDeviceType)userRow.LoginDeviceType,
                    !userRow.IsbDefaultFwdNull() && userRow.bDefaultFwd > 0,
                    userRow.IsDefaultFwdNumberNull() ? string.Empty : userRow.DefaultFwdNumber));
            }
        }

        /// <summary>
        /// Unknown IDs become new snapshots, and known IDs are compared and collected when
        /// modified. Notifications then go out for modified, removed (true, false) and new (false,
        /// true) entries. Example: snapshot users 1 and 2, with 2 listed as deleted; ds now holds 1
        /// (edited) and 3. User 1 is reported as modified, 2 as removed and 3 as new.
        /// </summary>
        public void detectChanges(DataSetUser ds)
        {
            List<TForwardingConfig> ModifiedList = new List<TForwardingConfig>();

            foreach (var userRow in ds.Users)
            {
                if (!OriginalsMap.ContainsKey(userRow.UserID))
                {
                    TForwardingConfig newConfig = getForwardingConfig(userRow);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(userRow.UserID, newConfig);
                }
                else
                {
                    if (changedForwarding(OriginalsMap[userRow.UserID], userRow))
                    {
                        ModifiedList.Add(OriginalsMap[userRow.UserID]);
                    }
                }
            }

            // Values sent here come from the updated snapshot, where DefaultFwd and DefaultFwdNum
            // are nullable.
            foreach (var forwardingConfig in ModifiedList)
            {
                //Notify webserver
                ChangeManager.NotifyForwardingChanged(forwardingConfig.UserID, forwardingConfig, false, false);

                // Notify PhoneClient to update via SIP notify
                SyncManager.AddAction(new SyncManager.UpdateUserDataAction(
                    forwardingConfig.UserID,
                    (LoginDeviceType)forwardingConfig.LoginDeviceType,
                    forwardingConfig.DefaultFwd != null && forwardingConfig.DefaultFwd > 0,
                    forwardingConfig.DefaultFwdNum == null ? string.Empty : forwardingConfig.DefaultFwdNum));
                // Notify UC clients directly via websockets
                PushNotificationEndpoint.NotifyForwardingConfigChanged(forwardingConfig);
            }
            ModifiedList.Clear();

            foreach (var forwardingConfig in RemovedList)
            {
                ChangeManager.NotifyForwardingChanged(forwardingConfig.UserID, forwardingConfig, true, false);
            }
            // Cleared so that a second call does not repeat the removed notifications.
            RemovedList.Clear();

            foreach (var forwardingConfig in NewList)
            {
                ChangeManager.NotifyForwardingChanged(forwardingConfig.UserID, forwardingConfig, false, true);
            }
            // Cleared so that new users are announced only once; from now on they are in
            // OriginalsMap as known users.
            NewList.Clear();
        }

        /// <summary>
        /// For a known ID, it fetches the current server config, compares and updates the snapshot,
        /// notifies if changed, and returns the snapshot. The change log is written whether or not
        /// a change was found. An unknown ID gives a fresh empty TForwardingConfig instead of null.
        /// </summary>
        public TForwardingConfig DetectChanges(int userID)
        {
            if (OriginalsMap.ContainsKey(userID))
            {
                if (changedForwarding(
                        OriginalsMap[userID],
                        dmIpPbxServer.GetForwardingConfig(userID))
                    )
                {
                    ChangeManager.NotifyForwardingChanged(userID, OriginalsMap[userID], false, false);
                    PushNotificationEndpoint.NotifyForwardingConfigChanged(OriginalsMap[userID]);
                }
                changeLog.WriteChangeLog();
                return OriginalsMap[userID];
            }
            return new TForwardingConfig();
        }

        #endregion

        #region Private Helper

        /// <summary>
        /// Builds a snapshot by copying the row's matching properties through
        /// Helper.ApplyPropertyValues.
        /// </summary>
        internal static TForwardingConfig getForwardingConfig(
            DataSetUser.UsersRow userRow)
        {
            TForwardingConfig config = new TForwardingConfig();
            applyForwarding(config, userRow);
            return config;
        }

        internal static TForwardingConfig getForwardingConfig(
            DataSetPhoneClient.UsersRow userRow)
        {
            TForwardingConfig config = new TForwardingConfig();
            applyForwarding(config, userRow);
            return config;
        }

        private static void applyForwarding(
            TForwardingConfig config,
            DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }

        /// <summary>
        /// A null column leaves the config's existing value untouched. So when this is reapplied
        /// onto a snapshot, a column that became null does not fire PropertyChanged. The email
        /// column here is EMailAddress, not EMailAddr.
        /// </summary>
        private static void applyForwarding(
            TForwardingConfig config,
            DataSetPhoneClient.UsersRow userRow)
        {
            config.UserID = userRow.UserID;
            if (!userRow.IsbDefaultFwdNull()) { config.DefaultFwd = userRow.bDefaultFwd; }
            if (!userRow.IsDefaultFwdNumberNull()) { config.DefaultFwdNum = userRow.DefaultFwdNumber; }
            if (!userRow.IsEMailAddressNull()) { config.EMailAddr = userRow.EMailAddress; }
            if (!userRow.IsbFwdOnBusyNull()) { config.FwdOnBusy = userRow.bFwdOnBusy; }
            if (!userRow.IsFwdOnBusyNumberNull()) { config.FwdOnBusyNumber = userRow.FwdOnBusyNumber; }
            if (!userRow.IsbFwdOnNoAnswerNull()) { config.FwdOnNoAnswer = userRow.bFwdOnNoAnswer; }
            if (!userRow.IsFwdOnNoAnswerNumberNull()) { config.FwdOnNoAnswerNumber = userRow.FwdOnNoAnswerNumber; }
            if (!userRow.IsFwdOnNoAnswerTimeoutNull()) { config.FwdOnNoAnswerTimeout = userRow.FwdOnNoAnswerTimeout; }
            if (!userRow.IsMaxVoiceMailRecLenNull()) { config.MaxVoiceMailRecLen = userRow.MaxVoiceMailRecLen; }
            if (!userRow.IsVoiceMailFileNull()) { config.VoiceMailFile = userRow.VoiceMailFile; }
            if (!userRow.IsbSecondaryCallEnabledNull()) { config.SecondCallEnabled = userRow.bSecondaryCallEnabled; }
            if (!userRow.IsbSuppressOwnNumberNull()) { config.SuppressOwnNumber = userRow.bSuppressOwnNumber; }
            if (!userRow.IsEnableParallelCallsNull()) { config.EnableParallelCalls = userRow.EnableParallelCalls; }
            if (!userRow.IsRecordingCodecNull()) { config.RecordingCodec = userRow.RecordingCodec; }

            // These two fields are assigned with no null check, unlike the ones above.
            config.LoginDeviceType = (byte)userRow.LoginDeviceType;
            config.FwdSecCall = userRow.bForwardSecondaryCall;
        }

        /// <summary>
        /// The side-set checks run before applyForwarding because applying overwrites the snapshot;
        /// after that, old and new values could no longer be compared.
        /// </summary>
        internal bool changedForwarding(
            TForwardingConfig config,
            DataSetUser.UsersRow userRow)
        {
            changeLog.ClearCurrent();
            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = userRow.Name;

            config.Log = changeLog;

            ChangeTracker tracker = new ChangeTracker(false);

            // Changed when the row is null and the snapshot is non-blank, or when the row differs
            // under culture-sensitive, case-sensitive String.Compare. Example: snapshot "a@x" with
            // a null row is flagged; an empty snapshot with a null row is not.
            if ((userRow.IsEMailAddrNull() && !String.IsNullOrWhiteSpace(config.EMailAddr))
                || (!userRow.IsEMailAddrNull() && (String.Compare(config.EMailAddr, userRow.EMailAddr) != 0)))
            {
                usersWithChangedEmail.Add(config.UserID);
            }

            if (userRow.LoginDeviceType != (byte)config.LoginDeviceType)
            {
                usersWithChangedLoginDeviceType.Add(config.UserID);
            }

            // A null row value becomes a null short?, so null against a value differs in either
            // direction. Example: row null and config 1 is flagged; both null is equal.
            if ((userRow.IsSecondCallEnabledNull() ? null : (short?)userRow.SecondCallEnabled) != config.SecondCallEnabled)
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }
            // Together with the next check, this covers every mismatch. A non-null row differing
            // from the config (a null config included) is caught here, and a null row with a
            // non-null config is caught below.
            if (!userRow.IsSuppressOwnNumberNull() && (userRow.SuppressOwnNumber != config.SuppressOwnNumber))
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }
            if (userRow.IsSuppressOwnNumberNull() && config.SuppressOwnNumber != null)
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }

            // Subscribed only for the apply step, so the tracker counts just the properties this
            // row alters.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyForwarding(config, userRow);

            // Unsubscribed so that later writes to the same snapshot do not reach this tracker.
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// The display name comes from ObjectNames by user ID. A null row column is flagged only
        /// for SuppressOwnNumber; a null SecondCallEnabled is not treated as a change.
        /// </summary>
        internal bool changedForwarding(
            TForwardingConfig config,
            DataSetPhoneClient.UsersRow userRow)
        {
            changeLog.ClearCurrent();
            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = RenviLix.ChangeManagement.ObjectNames.GetUserName(config.UserID);

            config.Log = changeLog;

            ChangeTracker tracker = new ChangeTracker(false);

            if ((userRow.IsEMailAddressNull() && !String.IsNullOrWhiteSpace(config.EMailAddr))
                || (!userRow.IsEMailAddressNull() && (String.Compare(config.EMailAddr, userRow.EMailAddress) != 0)))
            {
                usersWithChangedEmail.Add(config.UserID);
            }

            if (userRow.LoginDeviceType != (byte)config.LoginDeviceType)
            {
                usersWithChangedLoginDeviceType.Add(config.UserID);
            }

            // The check is skipped when the row value is null, matching applyForwarding, which
            // leaves that field unchanged in that case.
            if (!userRow.IsbSecondaryCallEnabledNull() && userRow.bSecondaryCallEnabled != config.SecondCallEnabled)
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }
            if (!userRow.IsbSuppressOwnNumberNull() && (userRow.bSuppressOwnNumber != config.SuppressOwnNumber))
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }
            if (userRow.IsbSuppressOwnNumberNull() && config.SuppressOwnNumber != null)
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyForwarding(config, userRow);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Returns false without touching the log if either side is null. This covers a null
        /// snapshot stored by the userID constructor.
        /// </summary>
        internal bool changedForwarding(
            TForwardingConfig config,
            LanvaNex.Datamanager.IpPbxServer.ForwardingConfig dbConfig)
        {
            if (config == null || dbConfig == null)
            {
                return false;
            }
            changeLog.ClearCurrent();
            changeLog.CurrentID = config.UserID;
            changeLog.CurrentName = RenviLix.ChangeManagement.ObjectNames.GetUserName(config.UserID);

            config.Log = changeLog;

            ChangeTracker tracker = new ChangeTracker(false);

            // string.Compare treats two nulls as equal and a null as lower than any string, so
            // null against a value is flagged.
            if (string.Compare(config.EMailAddr, dbConfig.EMailAddr) != 0)
            {
                usersWithChangedEmail.Add(config.UserID);
            }

            if (dbConfig.LoginDeviceType != config.LoginDeviceType)
            {
                usersWithChangedLoginDeviceType.Add(config.UserID);
            }

            if (dbConfig.SecondCallEnabled != config.SecondCallEnabled)
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }
            if (dbConfig.SuppressOwnNumber != config.SuppressOwnNumber)
            {
                usersWithChangedCallConfiguration.Add(config.UserID);
            }

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyForwarding(config, dbConfig);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// A null server config gives null rather than an empty config.
        /// </summary>
        internal static TForwardingConfig getForwardingConfig(
            LanvaNex.Datamanager.IpPbxServer.ForwardingConfig dbConfig)
        {
            if (dbConfig == null)
            {
                return null;
            }
            TForwardingConfig config = new TForwardingConfig();
            applyForwarding(config, dbConfig);
            return config;
        }

        /// <summary>
        /// Copies the server config's matching properties onto the config through
        /// Helper.ApplyPropertyValues.
        /// </summary>
        private static void applyForwarding(
            TForwardingConfig config,
            LanvaNex.Datamanager.IpPbxServer.ForwardingConfig dbConfig)
        {
            Helper.ApplyPropertyValues(config, dbConfig);
        }

        #endregion
    }
}

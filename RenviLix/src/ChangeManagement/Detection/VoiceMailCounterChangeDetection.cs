using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server.Messages;
using RenviLix.Transport.Users;
using System;
using System.Collections.Generic;
using RenviLix.ChangeManagement.Detection.Partials;
using RenviLix.WebSockets;
using System.Linq;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Change detection for VoiceMailCounter
    /// Detects changes in the DataSet and initiate change events for the WebService endpoint
    /// </summary>
    public class VoiceMailCounterChangeDetection
    {
        //Helper to keep track of new and removed user (because the corresponding tables are not part of this enumeration)
        private List<TVoicemailCounter> RemovedList;
        /// <summary>
        /// Filled only by DetectChanges(DataSetUser). The single-row constructors leave it empty.
        /// </summary>
        private List<TVoicemailCounter> NewList;

        //Map from UserID to original config for change detection
        private Dictionary<int, TVoicemailCounter> OriginalsMap;
        /// <summary>
        /// CTOR initialize for detection on whole enum
        /// - detects all users deleted in current enum 
        /// - we need all users for the Config Enum because they are not in an extra table within the Enumeration (e.g. Group config contaians extra tables for limits, pickupgroup, etc.)
        /// </summary>
        /// <param name="ds">DataSet (with changes)</param>
        /// <param name="tUserEnum">wsEnumeration for original map</param>
        public VoiceMailCounterChangeDetection(DataSetUser ds, TUserEnum tUserEnum)
        {
            //Create map from ID to original config
            OriginalsMap = new Dictionary<int, TVoicemailCounter>(ds.Users.Count);
            // Originals must be captured before the rows are edited. A duplicate UserID makes Add
            // throw.
            foreach (var userRow in ds.Users) {
                OriginalsMap.Add(userRow.UserID, getConfig(userRow));
            }

            //Find deleted entries
            RemovedList = new List<TVoicemailCounter>(tUserEnum.UsersDeletedEntries.Length);
            // Only deleted IDs that had a row at construction are reported as removed.
            foreach (var user in tUserEnum.UsersDeletedEntries) {
                //find original for this ID
                if (OriginalsMap.ContainsKey(user.m_UserID)) {
                    RemovedList.Add(OriginalsMap[user.m_UserID]);
                }
            }
            NewList = new List<TVoicemailCounter>();
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="userRow">User included in the DataSet (with changes)</param>
        public VoiceMailCounterChangeDetection(DataSetUser.UsersRow userRow)
        {
            //Create map from ID to original config
            OriginalsMap = new Dictionary<int, TVoicemailCounter>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            //RemovedList
            RemovedList = new List<TVoicemailCounter>(0);
            NewList = new List<TVoicemailCounter>(0);
        }
        /// <summary>
        /// Same as the single-row constructor above, but fed from the phone-client DataSet, whose
        /// rows are compared through their own overload.
        /// </summary>
        public VoiceMailCounterChangeDetection(DataSetPhoneClient.UsersRow userRow)
        {
            //Create map from ID to original config
            OriginalsMap = new Dictionary<int, TVoicemailCounter>(1);
            OriginalsMap.Add(userRow.UserID, getConfig(userRow));

            //RemovedList
            RemovedList = new List<TVoicemailCounter>(0);
            NewList = new List<TVoicemailCounter>(0);
        }

        /// <summary>
        /// Detect the VoiceMailCounter Changes and send out the change notifications if required. Retrieve NumMessages if changed.
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="hasChanged"></param>
        private void DetectChanges(int UserID, bool hasChanged)
        {
            // Callers evaluate changedVoiceMailCounter first, so this original already carries the
            // new counter values.
            var original = OriginalsMap[UserID];
            if (hasChanged) {
                // May return null. In that case only the voicemail counter notification is sent,
                // with no message count update.
                var numMessages = UserMessageCounts.GetMessageCounts(UserID, false);//no need to trigger unread email detection here

                //NewVoicemail counter changed, update message counter
                if (numMessages != null) {
                    // The voicemail part of the fetched counts is replaced by the counter just
                    // taken from the row, so both notifications agree.
                    numMessages.NewVoicemails = original.NewVoicemail;
                    ChangeManager.NotifyMessageCountChanged(UserID, new TMessageCount { NumMessages = numMessages, VoiceMailChanged = true });
                }
                ChangeManager.NotifyVoiceMailCounterChanged(UserID, original, false, false);
            }
        }
        /// <summary>
        /// Detection on a single Changed Row (identified by primary key)
        /// </summary>
        /// <param name="userRow">row that might be changed</param>
        public void DetectChanges(DataSetUser.UsersRow userRow)
        {
            DetectChanges(userRow.UserID, changedVoiceMailCounter(OriginalsMap[userRow.UserID], userRow));
        }
        public void DetectChanges(DataSetPhoneClient.UsersRow userRow)
        {
            DetectChanges(userRow.UserID, changedVoiceMailCounter(OriginalsMap[userRow.UserID], userRow));
        }

        private void changedMediaConfig(DataSetPhoneClient.UsersRow userRow)
        {
            //Send change event if values have changed
            if (changedVoiceMailCounter(OriginalsMap[userRow.UserID], userRow)) {
                ChangeManager.NotifyVoiceMailCounterChanged(userRow.UserID, OriginalsMap[userRow.UserID], false, false);
            }
        }
        /// <summary>
        /// Detect the actual changes by comparing the dataset and the original values (from the WSEnumeration)
        /// </summary>
        /// <param name="ds">EnumerationDataset with changes</param>
        public void DetectChanges(DataSetUser ds)
        {

            // Unlike the single-row path, this bulk path sends only counter notifications and no
            // message count updates.
            var hasChanged = new List<TVoicemailCounter>();

            //detect changes, removed and new ids
            foreach (var user in ds.Users) {
                if (!OriginalsMap.ContainsKey(user.UserID)) {
                    //ah - it's a new id
                    var newConfig = getConfig(user);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(user.UserID, newConfig);
                } else {
                    // This call overwrites the stored original with the row values, so the
                    // notification below carries the new counter.
                    if (changedVoiceMailCounter(OriginalsMap[user.UserID], user)) {
                        //remember
                        hasChanged.Add(OriginalsMap[user.UserID]);
                    }
                }
            }

            //send changed ones
            foreach (var config in hasChanged) {
                ChangeManager.NotifyVoiceMailCounterChanged(config.UserID, config, false, false);
            }
            hasChanged.Clear();

            //send removed ones
            foreach (var config in RemovedList) {
                ChangeManager.NotifyVoiceMailCounterChanged(config.UserID, config, true, false);
            }
            RemovedList.Clear();

            //send new ones
            foreach (var config in NewList) {
                ChangeManager.NotifyVoiceMailCounterChanged(config.UserID, config, false, true);
            }
            NewList.Clear();
        }
        #region Tools
        #region Config Comparison with change tracking

        /// <summary>
        /// create an image of the user.
        /// Do not add Forwardings since they are not part of the websideService export
        /// </summary>
        /// <param name="userRow">user row that contains the data</param>
        /// <returns>new transfer object</returns>
        internal static TVoicemailCounter getConfig(DataSetUser.UsersRow userRow)
        {
            // The property copy is driven by Helper.ApplyPropertyValues, so only members that the
            // row and the transfer object share are filled.
            var tGroupMainConfig = new TVoicemailCounter();
            applyVoiceMailCounter(tGroupMainConfig, userRow);
            return tGroupMainConfig;
        }
        internal static TVoicemailCounter getConfig(DataSetPhoneClient.UsersRow userRow)
        {
            var result = new TVoicemailCounter();
            applyVoiceMailCounter(result, userRow);
            return result;
        }
        /// <summary>
        /// Apply the given user data to the transfer object - ignore forwardings,...
        /// </summary>
        /// <param name="config">transfer object</param>
        /// <param name="userRow">user row that is newly set</param>
        private static void applyVoiceMailCounter(TVoicemailCounter config, DataSetUser.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }
        private static void applyVoiceMailCounter(TVoicemailCounter config, DataSetPhoneClient.UsersRow userRow)
        {
            Helper.ApplyPropertyValues(config, userRow);
        }
        /// <summary>
        /// apply the changes to the given transfer object and track the property changes.
        /// Do not add Forwardings since they are not part of the websideService export
        /// </summary>
        /// <param name="config">transfer object</param>
        /// <param name="userRow">user row that is newly set</param>
        /// <returns>true, if any property change was recognized</returns>
        internal bool changedVoiceMailCounter(TVoicemailCounter config, DataSetUser.UsersRow userRow)
        {
            ChangeTracker isChanged = new ChangeTracker();
            // The handler is attached only for this apply, so HasBeenChanged reflects this row
            // alone. It is detached to avoid accumulating handlers on the stored object.
            config.PropertyChanged += isChanged.PropertyChangedEventHandler;
            applyVoiceMailCounter(config, userRow);
            config.PropertyChanged -= isChanged.PropertyChangedEventHandler;
            return isChanged.HasBeenChanged;
        }
        internal bool changedVoiceMailCounter(TVoicemailCounter config, DataSetPhoneClient.UsersRow userRow)
        {
            ChangeTracker isChanged = new ChangeTracker();
            config.PropertyChanged += isChanged.PropertyChangedEventHandler;
            applyVoiceMailCounter(config, userRow);
            config.PropertyChanged -= isChanged.PropertyChangedEventHandler;
            return isChanged.HasBeenChanged;
        }
        #endregion
        #endregion
    }
}

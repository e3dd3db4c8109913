using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.AccessProfiles;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Notify changes of settings in call profiles.
    /// </summary>
    public class CallProfileChangeDetection
    {
        /// <summary>
        /// List of removed profiles
        /// </summary>
        private List<TProfile> RemovedList;

        /// <summary>
        /// List of created profiles.
        /// </summary>
        private List<TProfile> NewList;

        /// <summary>
        /// Original profile configurations.
        /// </summary>
        private Dictionary<int, TProfile> OriginalsMap;

        /// <summary>
        /// Reference to change log.
        /// </summary>
        CallProfileChangeLog changeLog;

        /// <summary>
        /// Constructor for deletion.
        /// </summary>
        /// <param name="ds">dataset</param>
        /// <param name="tEnum">deleted entries</param>
        /// <param name="changeLog">logger</param>
        public CallProfileChangeDetection(DataSetRightsProfile ds, TAccessProfileEnum tEnum, CallProfileChangeLog changeLog)
        {
            // Loads every profile before deletion so removed ones can still be logged with their
            // names afterwards.
            this.changeLog = changeLog;
            this.OriginalsMap = new Dictionary<int, TProfile>(ds.Profiles.Count);
            foreach (DataSetRightsProfile.ProfilesRow profileRow in ds.Profiles)
            {
                changeLog.AddCallProfile(profileRow.ProfileID, profileRow.Name);
                this.OriginalsMap.Add(profileRow.ProfileID, getConfig(profileRow));
            }
            this.RemovedList = new List<TProfile>(tEnum.AccessProfileDeletedEntries.Length);
            foreach (TAccessProfileEnum.TAccessProfileEntry tEntry in tEnum.AccessProfileDeletedEntries)
            {
                // Deleted entries without a matching loaded profile are ignored.
                if (OriginalsMap.ContainsKey(tEntry.m_ProfileID))
                {
                    RemovedList.Add(OriginalsMap[tEntry.m_ProfileID]);
                }
            }
            this.NewList = new List<TProfile>();
        }

        /// <summary>
        /// Constructor for single entry.
        /// </summary>
        /// <param name="profileRow">profile row</param>
        /// <param name="changeLog">logger</param>
        public CallProfileChangeDetection(DataSetRightsProfile.ProfilesRow profileRow, CallProfileChangeLog changeLog)
        {
            this.changeLog = changeLog;
            this.OriginalsMap = new Dictionary<int, TProfile>(1);
            this.OriginalsMap.Add(profileRow.ProfileID, getConfig(profileRow));
            this.RemovedList = new List<TProfile>(0);
            this.NewList = new List<TProfile>(0);
        }


        /// <summary>
        /// Detects changes caused by modification
        /// </summary>
        /// <param name="profileRow">Modified values</param>
        public void DetectChanges(DataSetRightsProfile.ProfilesRow profileRow)
        {
            // Throws KeyNotFoundException if the profile was not among the originals loaded by the
            // constructor.
            changeLog.AddCallProfile(profileRow.ProfileID, profileRow.Name);
            changedProfileConfig(
                this.OriginalsMap[profileRow.ProfileID],
                profileRow
                );
        }

        /// <summary>
        /// Detects changes caused by insertion and deletion
        /// </summary>
        /// <param name="ds">Insertion values</param>
        public void DetectChanges(DataSetRightsProfile ds)
        {
            // Changed profiles have already been logged property by property during the
            // comparison, so this list is only gathered and then discarded.
            List<TProfile> ChangedList = new List<TProfile>();
            foreach (DataSetRightsProfile.ProfilesRow profileRow in ds.Profiles)
            {
                if (!OriginalsMap.ContainsKey(profileRow.ProfileID))
                {
                    changeLog.AddCallProfile(profileRow.ProfileID, profileRow.Name);
                    TProfile newConfig = getConfig(profileRow);
                    this.NewList.Add(newConfig);
                    this.OriginalsMap.Add(profileRow.ProfileID, newConfig);
                }
                else
                {
                    if (changedProfileConfig(OriginalsMap[profileRow.ProfileID],
                        profileRow))
                    {
                        ChangedList.Add(OriginalsMap[profileRow.ProfileID]);
                    }
                }
            }
            ChangedList.Clear();

            // Removals are logged before additions.
            foreach (TProfile changedCallProfileConfig in RemovedList)
            {
                this.changeLog.LogCallProfileRemoved(changedCallProfileConfig);
            }
            this.RemovedList.Clear();

            foreach (TProfile changedCallProfileConfig in NewList)
            {
                this.changeLog.LogCallProfileAdded(changedCallProfileConfig);
            }
            this.NewList.Clear();
        }


        /// <summary>
        /// Detects changes in cell profile values
        /// </summary>
        /// <param name="config">Original values</param>
        /// <param name="profileRow">New values</param>
        /// <returns>True if values differ</returns>
        private bool changedProfileConfig(TProfile config, DataSetRightsProfile.ProfilesRow profileRow)
        {
            // The tracker only reports whether something differs; the per-property entries are
            // written by the config through changeLog while the new values are applied.
            ChangeTracker tracker = new ChangeTracker(false);
            changeLog.ClearCurrent();
            // Sets the log context before applying, because each property change is recorded
            // against the current ID and name.
            changeLog.CurrentID = config.ProfileID;
            changeLog.CurrentName = config.Name;
            config.Log = changeLog;
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyProfile(config, profileRow);
            // Unsubscribes and stops logging so that later changes to the cached original are
            // neither tracked nor logged.
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();
            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Converts profile row to profile config.
        /// </summary>
        /// <param name="profileRow">Source</param>
        /// <returns>Profile configuration</returns>
        internal static TProfile getConfig(DataSetRightsProfile.ProfilesRow profileRow)
        {
            TProfile config = new TProfile();
            applyProfile(config, profileRow);
            return config;
        }

        /// <summary>
        /// Converts profile row to profile config.
        /// </summary>
        /// <param name="profileRow">Source</param>
        /// <param name="config">Profile configuration</param>
        private static void applyProfile(TProfile config, DataSetRightsProfile.ProfilesRow profileRow)
        {
            Helper.ApplyPropertyValues(config, profileRow);
        }
    }
}

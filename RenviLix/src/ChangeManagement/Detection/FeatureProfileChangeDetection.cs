/*
 * Detects which feature profiles were added, removed or modified between a snapshot taken at
 * construction and a later data set, and reports them through a FeatureProfileChangeLog. The
 * data-set constructor turns every profile row into a TFeatureProfile kept in OriginalsMap by
 * FeatureProfileID, and it resolves the deleted IDs from the transport enum into RemovedList.
 * DetectChanges re-applies current rows onto those stored objects with the shared changeLog
 * attached, so modifications are recorded while the values are applied. New profiles and the
 * removals found earlier are logged at the end of the data-set overload.
 */
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    public class FeatureProfileChangeDetection
    {
        /// <summary>
        /// Filled once by the data-set constructor and emptied after DetectChanges logs it, so a
        /// second call logs no removals.
        /// </summary>
        private List<Transport.FeatureProfiles.TFeatureProfile> RemovedList;
        private List<Transport.FeatureProfiles.TFeatureProfile> NewList;
        /// <summary>
        /// Snapshot keyed by FeatureProfileID. changedProfileConfig mutates these objects in place,
        /// so after a DetectChanges call they hold the newer values and later calls compare against
        /// those.
        /// </summary>
        private Dictionary<int, Transport.FeatureProfiles.TFeatureProfile> OriginalsMap;
        private Logging.FeatureProfileChangeLog changeLog;

        public FeatureProfileChangeDetection(LanvaNex.Datamanager.DataSetFeatureProfile ds,
            RenviLix.Transport.FeatureProfiles.TFeatureProfileEnum tEnum,
            Logging.FeatureProfileChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, Transport.FeatureProfiles.TFeatureProfile>(ds.FeatureProfile.Count);
            foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow in ds.FeatureProfile)
            {
                this.changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
                // Dictionary.Add throws if the data set holds the same FeatureProfileID twice.
                OriginalsMap.Add(profileRow.FeatureProfileID, getConfig(profileRow));
            }

            RemovedList = new List<Transport.FeatureProfiles.TFeatureProfile>(tEnum.FeatureProfileDeletedEntries.Length);
            foreach (Transport.FeatureProfiles.TFeatureProfileEnum.TFeatureProfileEntry profileDelete in tEnum.FeatureProfileDeletedEntries)
            {
                // Deleted IDs without a row in the snapshot are skipped. For example, a snapshot
                // {1, 2} with deleted {2, 5} gives a RemovedList holding only profile 2.
                if (OriginalsMap.ContainsKey(profileDelete.m_FeatureProfileID))
                    RemovedList.Add(OriginalsMap[profileDelete.m_FeatureProfileID]);
            }

            NewList = new List<Transport.FeatureProfiles.TFeatureProfile>();
        }

        public FeatureProfileChangeDetection(LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow, Logging.FeatureProfileChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // Single-profile detector: only this ID is in the map, and both lists stay empty.
            OriginalsMap = new Dictionary<int, Transport.FeatureProfiles.TFeatureProfile>(1);
            /* Take care.. this allows only one single profile in the original map to save computing time */
            OriginalsMap.Add(profileRow.FeatureProfileID, getConfig(profileRow));

            RemovedList = new List<RenviLix.Transport.FeatureProfiles.TFeatureProfile>(0);
            NewList = new List<RenviLix.Transport.FeatureProfiles.TFeatureProfile>(0);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow)
        {

            changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
            // The row must carry the FeatureProfileID given to the constructor; any other ID is
            // not in OriginalsMap, and the indexer throws KeyNotFoundException.
            changedProfileConfig(OriginalsMap[profileRow.FeatureProfileID], profileRow);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFeatureProfile ds)
        {
            var changedProfileSet = new List<Transport.FeatureProfiles.TFeatureProfile>();
            foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow in ds.FeatureProfile)
            {
                // IDs missing from the snapshot are new. They are queued for logging and also
                // stored in OriginalsMap, so a later call compares against them instead of
                // reporting them as new again.
                if (!OriginalsMap.ContainsKey(profileRow.FeatureProfileID))
                {
                    changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
                    var newConfig = getConfig(profileRow);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(profileRow.FeatureProfileID, newConfig);
                }
                else if (changedProfileConfig(OriginalsMap[profileRow.FeatureProfileID], profileRow))
                {
                    changedProfileSet.Add(OriginalsMap[profileRow.FeatureProfileID]);
                }
            }

            changedProfileSet.Clear();

            // Removals are logged before additions, and each list is cleared once it has been
            // logged.
            foreach (Transport.FeatureProfiles.TFeatureProfile profile in RemovedList)
            {
                changeLog.LogFeatureProfileRemoved(profile);
            }
            RemovedList.Clear();

            foreach (Transport.FeatureProfiles.TFeatureProfile profile in NewList)
            {
                changeLog.LogFeatureProfileAdded(profile);
            }
            NewList.Clear();
        }

        private bool changedProfileConfig(Transport.FeatureProfiles.TFeatureProfile config, LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow)
        {
            // Detects a change by re-applying the row onto the stored object. The tracker is
            // subscribed only while applyProfile runs, so HasBeenChanged reflects only this apply.
            // The log's current ID and name are set before Log is assigned, so whatever the object
            // records during the apply is attributed to this profile.
            var tracker = new ChangeTracker(false);
            changeLog.ClearCurrent();
            changeLog.CurrentID = config.FeatureProfileID;
            changeLog.CurrentName = config.Name;
            config.Log = changeLog;
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyProfile(config, profileRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();
            return tracker.HasBeenChanged;
        }

        internal static Transport.FeatureProfiles.TFeatureProfile getConfig(LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow)
        {
            // A fresh object with no tracker subscribed here, so filling it from the row is not
            // counted as a change.
            Transport.FeatureProfiles.TFeatureProfile fp = new Transport.FeatureProfiles.TFeatureProfile();
            applyProfile(fp, profileRow);
            return fp;
        }

        private static void applyProfile(Transport.FeatureProfiles.TFeatureProfile config, LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow)
        {
            Helper.ApplyPropertyValues(config, profileRow);
        }
    }
}

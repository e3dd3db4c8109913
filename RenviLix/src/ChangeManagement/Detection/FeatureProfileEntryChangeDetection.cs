/*
 * Tracks the entries of feature profiles, keyed by EntryID across all profiles, and reports added,
 * removed and modified entries through a FeatureProfileChangeLog. It also collects the IDs of
 * every profile that was touched. The constructors snapshot entry rows into OriginalsMap and work
 * out RemovedList from the transport enum. DetectChanges re-applies current entry rows onto the
 * snapshot objects to find modifications, then logs removals and additions, recording each owning
 * FeatureProfileID in changedProfiles. That set keeps growing over all DetectChanges calls and is
 * read through ChangedProfiles.
 */
using System.Collections.Generic;
using System.Linq;

namespace RenviLix.ChangeManagement.Detection
{
    public class FeatureProfileEntryChangeDetection
    {
        /// <summary>
        /// Owning profile IDs of modified, removed or added entries. A HashSet, so a profile
        /// touched by several entries is held once; nothing here clears it.
        /// </summary>
        private HashSet<int> changedProfiles = new HashSet<int>();

        public IReadOnlyList<int> ChangedProfiles
        {
            // Copies the set into a new list on each read, so callers cannot alter the set; the
            // order follows the set's enumeration.
            get { return changedProfiles.ToList(); }
        }

        private List<Transport.FeatureProfiles.TFeatureProfileEntry> RemovedList;
        private List<Transport.FeatureProfiles.TFeatureProfileEntry> NewList;
        /// <summary>
        /// One map for entries of every profile, so EntryIDs must be unique across the whole data
        /// set; Add throws on a repeat.
        /// </summary>
        private Dictionary<int, Transport.FeatureProfiles.TFeatureProfileEntry> OriginalsMap;
        private Logging.FeatureProfileChangeLog changeLog;

        public FeatureProfileEntryChangeDetection(LanvaNex.Datamanager.DataSetFeatureProfile ds,
            RenviLix.Transport.FeatureProfiles.TFeatureProfileEnum tProfileEnum,
            Logging.FeatureProfileChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, Transport.FeatureProfiles.TFeatureProfileEntry>(ds.FeatureProfileEntry.Count);
            foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow in ds.FeatureProfile)
            {
                this.changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
                foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow in profileRow.GetFeatureProfileEntryRows())
                {
                    OriginalsMap.Add(entryRow.EntryID, getConfig(entryRow));
                }
            }

            // For a deleted profile, every known entry counts as removed: both those still in its
            // FeatureEntries and those in its FeatureDeletedEntries.
            RemovedList = new List<Transport.FeatureProfiles.TFeatureProfileEntry>(tProfileEnum.FeatureProfileDeletedEntries.Length);
            foreach (Transport.FeatureProfiles.TFeatureProfileEnum.TFeatureProfileEntry profile in tProfileEnum.FeatureProfileDeletedEntries)
            {
                foreach (Transport.FeatureProfiles.TFeatureEnum.TFeatureEntry feature in profile.m_TFeatureEnum.FeatureEntries)
                {
                    if (OriginalsMap.ContainsKey(feature.m_EntryID))
                        RemovedList.Add(OriginalsMap[feature.m_EntryID]);
                }

                foreach (Transport.FeatureProfiles.TFeatureEnum.TFeatureEntry featureDelete in profile.m_TFeatureEnum.FeatureDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(featureDelete.m_EntryID))
                        RemovedList.Add(OriginalsMap[featureDelete.m_EntryID]);
                }
            }

            // For profiles that are not deleted, only their explicitly deleted features count as
            // removed entries.
            foreach (Transport.FeatureProfiles.TFeatureProfileEnum.TFeatureProfileEntry profile in tProfileEnum.FeatureProfileEntries)
            {
                foreach (Transport.FeatureProfiles.TFeatureEnum.TFeatureEntry featureDelete in profile.m_TFeatureEnum.FeatureDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(featureDelete.m_EntryID))
                        RemovedList.Add(OriginalsMap[featureDelete.m_EntryID]);
                }
            }

            NewList = new List<Transport.FeatureProfiles.TFeatureProfileEntry>();
        }

        public FeatureProfileEntryChangeDetection(LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow,
            RenviLix.Transport.FeatureProfiles.TFeatureProfileEnum.TFeatureProfileEntry profile,
            Logging.FeatureProfileChangeLog changeLog
            )
        {
            // Snapshots the entries of one profile only; removals come only from that profile's
            // FeatureDeletedEntries.
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, Transport.FeatureProfiles.TFeatureProfileEntry>(profileRow.GetFeatureProfileEntryRows().Length);
            this.changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
            foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow in profileRow.GetFeatureProfileEntryRows())
            {
                OriginalsMap.Add(entryRow.EntryID, getConfig(entryRow));
            }

            RemovedList = new List<Transport.FeatureProfiles.TFeatureProfileEntry>();

            // IDs missing from the snapshot are skipped, so a deletion of an entry this profile
            // row never held adds nothing.
            foreach (Transport.FeatureProfiles.TFeatureEnum.TFeatureEntry featureDelete in profile.m_TFeatureEnum.FeatureDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(featureDelete.m_EntryID))
                    RemovedList.Add(OriginalsMap[featureDelete.m_EntryID]);
            }
            NewList = new List<Transport.FeatureProfiles.TFeatureProfileEntry>();
        }


        public void DetectChanges(LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow)
        {
            var changed = new List<Transport.FeatureProfiles.TFeatureProfileEntry>();
            // Examines only the entries of the given profile row; entries of other profiles are
            // neither compared nor reported.
            foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow in profileRow.GetFeatureProfileEntryRows())
            {
                if (!OriginalsMap.ContainsKey(entryRow.EntryID))
                {
                    // The profile name is registered only when a new entry is found; modified
                    // entries rely on the registration done in the constructor.
                    changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
                    NewList.Add(getConfig(entryRow));
                }
                else if (changedFeatureProfileEntryConfig(OriginalsMap[entryRow.EntryID], entryRow))
                {
                    changed.Add(OriginalsMap[entryRow.EntryID]);
                }
            }

            // Modified entries get no separate log call here; this loop only marks their owning
            // profile as changed.
            foreach (var newEntry in changed)
                changedProfiles.Add(newEntry.FeatureProfileID);

            changed.Clear();

            foreach (Transport.FeatureProfiles.TFeatureProfileEntry entry in RemovedList)
            {
                // Removed and added entries are logged with a null second argument and also mark
                // their profile as changed. Removals come before additions, and each list is
                // cleared after logging.
                changeLog.LogFeatureProfileEntryRemoved(entry, null);
                changedProfiles.Add(entry.FeatureProfileID);
            }
            RemovedList.Clear();

            foreach (Transport.FeatureProfiles.TFeatureProfileEntry entry in NewList)
            {
                changeLog.LogFeatureProfileEntryAdded(entry, null);
                changedProfiles.Add(entry.FeatureProfileID);
            }
            NewList.Clear();
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFeatureProfile ds)
        {
            var changed = new List<Transport.FeatureProfiles.TFeatureProfileEntry>(20);
            foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileRow profileRow in ds.FeatureProfile)
            {
                // Unlike the single-profile overload, each profile name is registered before its
                // entries are examined.
                changeLog.AddFeatureProfile(profileRow.FeatureProfileID, profileRow.DisplayName);
                foreach (LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow in profileRow.GetFeatureProfileEntryRows())
                {
                    if (!OriginalsMap.ContainsKey(entryRow.EntryID))
                    {
                        // New entries are only queued for logging; they are not stored in
                        // OriginalsMap here.
                        NewList.Add(getConfig(entryRow));
                    }
                    else if (changedFeatureProfileEntryConfig(OriginalsMap[entryRow.EntryID], entryRow))
                    {
                        changed.Add(OriginalsMap[entryRow.EntryID]);
                    }
                }
            }

            foreach (var newEntry in changed)
                changedProfiles.Add(newEntry.FeatureProfileID);

            changed.Clear();

            // Same order as the row overload: modifications mark profiles first, then removals are
            // logged, then additions.
            foreach (Transport.FeatureProfiles.TFeatureProfileEntry entry in RemovedList)
            {
                changeLog.LogFeatureProfileEntryRemoved(entry, null);
                changedProfiles.Add(entry.FeatureProfileID);
            }
            RemovedList.Clear();

            foreach (Transport.FeatureProfiles.TFeatureProfileEntry entry in NewList)
            {
                changeLog.LogFeatureProfileEntryAdded(entry, null);
                changedProfiles.Add(entry.FeatureProfileID);
            }
            NewList.Clear();
        }

        internal static Transport.FeatureProfiles.TFeatureProfileEntry getConfig(LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow)
        {
            Transport.FeatureProfiles.TFeatureProfileEntry fpEntry = new Transport.FeatureProfiles.TFeatureProfileEntry();
            applyEntry(fpEntry, entryRow);
            return fpEntry;
        }

        private static void applyEntry(Transport.FeatureProfiles.TFeatureProfileEntry config, LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow)
        {
            Helper.ApplyPropertyValues(config, entryRow);
        }

        /// <summary>
        /// Compares by re-applying the entry row onto the stored entry. CurrentOwnerID is set to
        /// the profile and CurrentID to the entry, so changes are attributed to both. The display
        /// name is looked up by FeatureID in ChangeLog.FeatureListNames.
        /// </summary>
        internal bool changedFeatureProfileEntryConfig(Transport.FeatureProfiles.TFeatureProfileEntry config, LanvaNex.Datamanager.DataSetFeatureProfile.FeatureProfileEntryRow entryRow)
        {
            var tracker = new ChangeTracker(false);
            changeLog.ClearCurrent();
            changeLog.CurrentOwnerID = config.FeatureProfileID;
            changeLog.CurrentID = config.EntryID;
            changeLog.CurrentName = Logging.ChangeLog.FeatureListNames[config.FeatureID].NameLocalized;
            config.Log = changeLog;
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            // The tracker is subscribed only around applyEntry, so HasBeenChanged covers only this
            // re-apply. Detaching it afterwards keeps later edits to the stored entry away from
            // this tracker.
            applyEntry(config, entryRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();
            return tracker.HasBeenChanged;
        }
    }
}

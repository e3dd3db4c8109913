/*
 * Snapshots the items of call profiles as TProfileItem objects keyed by item ID, then, when
 * DetectChanges is called with the edited rows, reports to the shared CallProfileChangeLog which
 * items were removed, added or changed. A constructor builds the snapshot and a removal list from
 * the profile rows and the transport enum of entries. DetectChanges compares each item row against
 * its snapshot entry, with the change log attached to the item while the new values are copied in.
 * It then logs removals before additions. Both lists are emptied after each DetectChanges call, so
 * each entry is logged once.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.AccessProfiles;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Notify changes of settings in call profil entries.
    /// </summary>
    public class CallProfileProfileEntryChangeDetection
    {
        /// <summary>
        /// List of deleted profile items.
        /// </summary>
        private List<TProfileItem> RemovedList;

        /// <summary>
        /// List of created profile items.
        /// </summary>
        private List<TProfileItem> NewList;

        /// <summary>
        /// Original profile items.
        /// </summary>
        private Dictionary<int, TProfileItem> OriginalsMap;

        /// <summary>
        /// Reference to change log.
        /// </summary>
        CallProfileChangeLog changeLog;

        /// <summary>
        /// Constructor for deletion.
        /// </summary>
        /// <param name="ds">Dataset for deletion.</param>
        public CallProfileProfileEntryChangeDetection(DataSetRightsProfile ds, TAccessProfileEnum tEnum, CallProfileChangeLog changeLog)
        {
            this.changeLog = changeLog;
            this.OriginalsMap = new Dictionary<int, TProfileItem>(ds.Profiles.Count);
            foreach (DataSetRightsProfile.ProfilesRow profileRow in ds.Profiles)
            {
                changeLog.AddCallProfile(profileRow.ProfileID, profileRow.Name);
                foreach (DataSetRightsProfile.ProfileItemRow itemRow in profileRow.GetProfileItemRows())
                {
                    // Item IDs must be unique across all profiles in the dataset, because
                    // Dictionary.Add throws ArgumentException on a repeated key.
                    OriginalsMap.Add(itemRow.ProfileItemID, getConfig(itemRow));
                }
            }
            this.RemovedList = new List<TProfileItem>(tEnum.AccessProfileDeletedEntries.Length);
            // For a profile being deleted, all of its items count as removed, both those still
            // listed and those already marked deleted. An ID absent from the snapshot is skipped,
            // so only items with a known original reach the removal list.
            foreach (TAccessProfileEnum.TAccessProfileEntry tEntry in tEnum.AccessProfileDeletedEntries)
            {
                foreach (TAccessProfileItemEnum.TAccessProfileItemEntry tItem in tEntry.m_TAccessProfileItemEnum.AccessProfileItemEntries)
                {
                    if (OriginalsMap.ContainsKey(tItem.m_ProfileItemID))
                    {
                        RemovedList.Add(OriginalsMap[tItem.m_ProfileItemID]);
                    }
                }
                foreach (TAccessProfileItemEnum.TAccessProfileItemEntry tItem in tEntry.m_TAccessProfileItemEnum.AccessProfileItemDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(tItem.m_ProfileItemID))
                    {
                        RemovedList.Add(OriginalsMap[tItem.m_ProfileItemID]);
                    }
                }
            }

            // For profiles that remain, only the items marked deleted inside them are collected.
            foreach (TAccessProfileEnum.TAccessProfileEntry tProfileEntry in tEnum.AccessProfileEntries)
            {
                foreach (TAccessProfileItemEnum.TAccessProfileItemEntry tItem in tProfileEntry.m_TAccessProfileItemEnum.AccessProfileItemDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(tItem.m_ProfileItemID))
                    {
                        RemovedList.Add(OriginalsMap[tItem.m_ProfileItemID]);
                    }
                }
            }
            this.NewList = new List<TProfileItem>();
        }

        /// <summary>
        /// Constructor for single entry.
        /// </summary>
        public CallProfileProfileEntryChangeDetection(DataSetRightsProfile.ProfilesRow profileRow, TAccessProfileEnum.TAccessProfileEntry tEntry, CallProfileChangeLog changeLog)
        {
            this.changeLog = changeLog;
            this.OriginalsMap = new Dictionary<int, TProfileItem>(profileRow.GetProfileItemRows().Length);
            changeLog.AddFeatureProfile(profileRow.ProfileID, profileRow.Name);
            foreach (DataSetRightsProfile.ProfileItemRow itemRow in profileRow.GetProfileItemRows())
            {
                OriginalsMap.Add(itemRow.ProfileItemID, getConfig(itemRow));
            }
            this.RemovedList = new List<TProfileItem>();
            // Only this profile's deleted item entries feed the removal list, since the snapshot
            // covers just the given profile row.
            foreach (TAccessProfileItemEnum.TAccessProfileItemEntry tItem in tEntry.m_TAccessProfileItemEnum.AccessProfileItemDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(tItem.m_ProfileItemID))
                {
                    RemovedList.Add(OriginalsMap[tItem.m_ProfileItemID]);
                }
            }
            this.NewList = new List<TProfileItem>();
        }

        /// <summary>
        /// Detects changes caused by modification of single feature profile
        /// </summary>
        /// <param name="profileRow">Modified values</param>
        public void DetectChanges(DataSetRightsProfile.ProfilesRow profileRow)
        {
            List<TProfileItem> ChangedList = new List<TProfileItem>();
            foreach (DataSetRightsProfile.ProfileItemRow profileItemRow in profileRow.GetProfileItemRows())
            {
                // An item ID missing from the snapshot counts as new. It is built from the row
                // alone and is not put into OriginalsMap.
                if (!OriginalsMap.ContainsKey(profileItemRow.ProfileItemID))
                {
                    this.NewList.Add(getConfig(profileItemRow));
                }
                else
                {
                    // For a known item, the stored original is overwritten in place with the row's
                    // values. After this call the snapshot holds the new values, and a repeated
                    // call compares against them.
                    if (changedCallProfileEntryConfig(OriginalsMap[profileItemRow.ProfileItemID],
                        profileItemRow))
                    {
                        ChangedList.Add(OriginalsMap[profileItemRow.ProfileItemID]);
                    }
                }
            }

            ChangedList.Clear();
            // Removals are logged before additions. Both lists are then cleared, so a second
            // DetectChanges call does not log them again.
            foreach (TProfileItem changedCallProfileConfig in RemovedList)
            {
                this.changeLog.LogCallProfileEntryRemoved(changedCallProfileConfig);
            }
            this.RemovedList.Clear();

            foreach (TProfileItem changedCallProfileConfig in NewList)
            {
                this.changeLog.LogCallProfileEntryAdded(changedCallProfileConfig);
            }
            this.NewList.Clear();
        }


        /// <summary>
        /// Detects changes caused by inseration and deletion of serveral feature profiles
        /// </summary>
        /// <param name="ds">Insertion values</param>
        public void DetectChanges(DataSetRightsProfile ds)
        {
            List<TProfileItem> ChangedList = new List<TProfileItem>(20);
            foreach (DataSetRightsProfile.ProfilesRow profileRow in ds.Profiles)
            {
                // Unlike the single-row overload, this registers every profile's ID and name with
                // the log before its items are compared.
                changeLog.AddFeatureProfile(profileRow.ProfileID, profileRow.Name);
                foreach (DataSetRightsProfile.ProfileItemRow profileItemRow in profileRow.GetProfileItemRows())
                {
                    // Uses the same new-or-known split as the single-row overload, across all
                    // profiles. Items are matched by ID in one map, so the profile a row sits
                    // under does not affect the match.
                    if (!OriginalsMap.ContainsKey(profileItemRow.ProfileItemID))
                    {
                        this.NewList.Add(getConfig(profileItemRow));
                    }
                    else
                    {
                        if (changedCallProfileEntryConfig(OriginalsMap[profileItemRow.ProfileItemID],
                            profileItemRow))
                        {
                            ChangedList.Add(OriginalsMap[profileItemRow.ProfileItemID]);
                        }
                    }
                }
            }
            ChangedList.Clear();

            foreach (TProfileItem changedCallProfileConfig in RemovedList)
            {
                this.changeLog.LogCallProfileEntryRemoved(changedCallProfileConfig);
            }
            this.RemovedList.Clear();

            foreach (TProfileItem changedCallProfileConfig in NewList)
            {
                this.changeLog.LogCallProfileEntryAdded(changedCallProfileConfig);
            }
            this.NewList.Clear();
        }

        /// <summary>
        /// Converts profile items row to config.
        /// </summary>
        /// <param name="entryRow">Source</param>
        /// <returns>Profile item config</returns>
        internal static TProfileItem getConfig(DataSetRightsProfile.ProfileItemRow entryRow)
        {
            // getConfig attaches no log and no tracker before copying the values, unlike
            // changedCallProfileEntryConfig.
            TProfileItem config = new TProfileItem();
            applyEntry(config, entryRow);
            return config;
        }

        /// <summary>
        /// Converts profile items row to config.
        /// </summary>
        /// <param name="config">Profile item config</param>
        /// <param name="entryRow">Source</param>
        private static void applyEntry(TProfileItem config, DataSetRightsProfile.ProfileItemRow entryRow)
        {
            // Building and comparing both go through this one copy routine, so the snapshot and
            // the comparison cover the same properties.
            Helper.ApplyPropertyValues(config, entryRow);
        }

        /// <summary>
        /// Detects changes in user values
        /// </summary>
        /// <param name="config">Original values</param>
        /// <param name="entryRow">Changed values</param>
        /// <returns>True if values differ</returns>
        internal bool changedCallProfileEntryConfig(TProfileItem config, DataSetRightsProfile.ProfileItemRow entryRow)
        {
            // Sets the log's current owner (profile ID), ID (item ID) and name (called party) from
            // the stored item, then hands the item this log before the copy runs.
            ChangeTracker tracker = new ChangeTracker(false);
            changeLog.ClearCurrent();
            changeLog.CurrentOwnerID = config.ProfileID;
            changeLog.CurrentID = config.ProfileItemID;
            changeLog.CurrentName = config.CalledParty;
            config.Log = changeLog;
            // The tracker counts the PropertyChanged events raised during the copy. Per
            // ChangeTracker, an event for a byte[] property whose name has no leading '*' does not
            // count; any other event does. The handler is removed right after, so later edits to
            // this stored item do not reach this tracker.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyEntry(config, entryRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            // HasBeenChanged is false when no counted event fired during applyEntry.
            config.StopLog();
            return tracker.HasBeenChanged;
        }
    }
}

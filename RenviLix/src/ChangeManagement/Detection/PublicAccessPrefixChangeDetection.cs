/*
 * Keeps a snapshot of public access prefix settings, keyed by prefix ID, and later compares
 * location data against it, reporting each difference to ChangeManager. A constructor copies the
 * prefix rows into OriginalsMap and queues the snapshot objects of prefixes that the transport
 * enumeration marks as deleted; SetDeletedPublicAccessPrefixes can queue more. DetectChanges walks
 * the current rows and splits them into new and changed prefixes. It then notifies changed,
 * removed and new prefixes in that order and empties the pending lists.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.Transport.Locations;

namespace RenviLix.ChangeManagement.Detection
{
    public class PublicAccessPrefixChangeDetection
    {
        /// <summary>
        /// Snapshot objects waiting for a removal notification, filled by the constructors and
        /// SetDeletedPublicAccessPrefixes and emptied by DetectChanges. Nothing removes duplicates,
        /// so an ID queued twice is notified twice.
        /// </summary>
        List<TPublicAccessPrefix> RemovedList;
        List<TPublicAccessPrefix> NewList;
        /// <summary>
        /// Maps each prefix ID to its snapshot object. changedPapConfig overwrites the stored
        /// objects in place, so after a detection pass they hold the latest row values and are the
        /// baseline for the next pass.
        /// </summary>
        Dictionary<int, TPublicAccessPrefix> OriginalsMap;


        public PublicAccessPrefixChangeDetection(DataSetLocations ds, TLocationEnum tEnum)
        {
            // The capacity is only a hint. Dictionary.Add throws ArgumentException if two rows
            // share a PublicAccessPrefixID.
            OriginalsMap = new Dictionary<int, TPublicAccessPrefix>(ds.PublicAccessPrefix.Count);
            foreach (var locationRow in ds.Locations)
            {
                foreach (var papRow in locationRow.GetPublicAccessPrefixRows())
                {
                    OriginalsMap.Add(papRow.PublicAccessPrefixID, getConfig(papRow));
                }
            }

            RemovedList = new List<TPublicAccessPrefix>(tEnum.LocationsDeletedEntries.Length);
            // When a whole location is deleted, both its listed prefix entries and its deleted
            // prefix entries count as removed. IDs absent from the snapshot are skipped.
            foreach (var entry in tEnum.LocationsDeletedEntries)
            {
                foreach (var papEntry in entry.m_TPublicAccessPrefixEnum.PublicAccessPrefixEntries)
                {
                    if (OriginalsMap.ContainsKey(papEntry.m_PublicAccessPrefixID)) RemovedList.Add(OriginalsMap[papEntry.m_PublicAccessPrefixID]);
                }
                foreach (var papEntry in entry.m_TPublicAccessPrefixEnum.PublicAccessPrefixDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(papEntry.m_PublicAccessPrefixID)) RemovedList.Add(OriginalsMap[papEntry.m_PublicAccessPrefixID]);
                }
            }
            // For locations that still exist, only the prefix entries explicitly marked deleted
            // are queued.
            foreach (var entry in tEnum.LocationsEntries)
            {
                foreach (var papEntry in entry.m_TPublicAccessPrefixEnum.PublicAccessPrefixDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(papEntry.m_PublicAccessPrefixID)) RemovedList.Add(OriginalsMap[papEntry.m_PublicAccessPrefixID]);
                }
            }

            NewList = new List<TPublicAccessPrefix>();
        }

        /// <summary>
        /// Takes a snapshot of one location's prefixes only. tEntry may be null, and then nothing
        /// is queued for removal.
        /// </summary>
        public PublicAccessPrefixChangeDetection(DataSetLocations.LocationsRow row, TLocationEnum.TLocationEntry tEntry)
        {
            OriginalsMap = new Dictionary<int, TPublicAccessPrefix>(row.GetPublicAccessPrefixRows().Length);
            foreach (var papRow in row.GetPublicAccessPrefixRows())
            {
                OriginalsMap.Add(papRow.PublicAccessPrefixID, getConfig(papRow));
            }

            RemovedList = new List<TPublicAccessPrefix>();
            if (tEntry != null)
            {
                foreach (var papEntry in tEntry.m_TPublicAccessPrefixEnum.PublicAccessPrefixDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(papEntry.m_PublicAccessPrefixID)) RemovedList.Add(OriginalsMap[papEntry.m_PublicAccessPrefixID]);
                }
            }

            NewList = new List<TPublicAccessPrefix>();
        }

        /// <summary>
        /// IDs that are not in the snapshot are ignored. For example, passing 3 and 7 when only
        /// prefix 3 was snapshotted queues just prefix 3.
        /// </summary>
        public void SetDeletedPublicAccessPrefixes(List<int> deletedPaps)
        {
            foreach(var papID in deletedPaps)
            {
                if (OriginalsMap.ContainsKey(papID)) RemovedList.Add(OriginalsMap[papID]);
            }
        }

        public void DetectChanges(DataSetLocations.LocationsRow row)
        {
            List<TPublicAccessPrefix> changedPAPs = new List<TPublicAccessPrefix>();
            foreach (var papRow in row.GetPublicAccessPrefixRows())
            {         
                // An unknown ID is a new prefix. Its copy goes to NewList and also into
                // OriginalsMap, so a later DetectChanges call compares against it instead of
                // reporting it as new again.
                if (!OriginalsMap.ContainsKey(papRow.PublicAccessPrefixID))
                {
                    TPublicAccessPrefix newConfig = getConfig(papRow);
                    NewList.Add(newConfig);
                    OriginalsMap.Add(papRow.PublicAccessPrefixID, newConfig);
                }
                else
                {
                    if (changedPapConfig(OriginalsMap[papRow.PublicAccessPrefixID], papRow)) changedPAPs.Add(OriginalsMap[papRow.PublicAccessPrefixID]);
                }
            }

            // Notifications go out in this order: changed (flags false, false), removed (true,
            // false), new (false, true). Each list is cleared afterwards, so a repeated call does
            // not resend removals or additions.
            foreach (var config in changedPAPs)
            {
                ChangeManager.NotifyPublicAccessPrefixChanged(config.PublicAccessPrefixID, config, false, false);
            }
            changedPAPs.Clear();
            foreach (var config in RemovedList)
            {
                ChangeManager.NotifyPublicAccessPrefixChanged(config.PublicAccessPrefixID, config, true, false);
            }
            RemovedList.Clear();
            foreach (var config in NewList)
            {
                ChangeManager.NotifyPublicAccessPrefixChanged(config.PublicAccessPrefixID, config, false, true);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Same comparison as the single-row overload, but over every location in the dataset.
        /// </summary>
        public void DetectChanges(DataSetLocations ds)
        {
            List<TPublicAccessPrefix> changedPAPs = new List<TPublicAccessPrefix>();
            foreach (var locationRow in ds.Locations)
            {
                foreach (var papRow in locationRow.GetPublicAccessPrefixRows())
                {
                    if (!OriginalsMap.ContainsKey(papRow.PublicAccessPrefixID))
                    {
                        TPublicAccessPrefix newConfig = getConfig(papRow);
                        NewList.Add(newConfig);
                        OriginalsMap.Add(papRow.PublicAccessPrefixID, newConfig);
                    }
                    else
                    {
                        if (changedPapConfig(OriginalsMap[papRow.PublicAccessPrefixID], papRow)) changedPAPs.Add(OriginalsMap[papRow.PublicAccessPrefixID]);
                    }
                }
            }

            foreach (var config in changedPAPs)
            {
                ChangeManager.NotifyPublicAccessPrefixChanged(config.PublicAccessPrefixID, config, false, false);
            }
            changedPAPs.Clear();
            foreach (var config in RemovedList)
            {
                ChangeManager.NotifyPublicAccessPrefixChanged(config.PublicAccessPrefixID, config, true, false);
            }
            RemovedList.Clear();
            foreach (var config in NewList)
            {
                ChangeManager.NotifyPublicAccessPrefixChanged(config.PublicAccessPrefixID, config, false, true);
            }
            NewList.Clear();
        }


        internal static TPublicAccessPrefix getConfig(DataSetLocations.PublicAccessPrefixRow papRow)
        {
            TPublicAccessPrefix config = new TPublicAccessPrefix();
            applyPap(config, papRow);

            return config;
        }

        private static void applyPap(TPublicAccessPrefix config, DataSetLocations.PublicAccessPrefixRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }

        /// <summary>
        /// Applies the row onto the stored config itself while a tracker is subscribed to
        /// PropertyChanged, and returns the tracker's HasBeenChanged. Unsubscribing straight
        /// afterwards keeps later updates of the same object away from this tracker. The config
        /// keeps the row's values whether or not anything changed.
        /// </summary>
        internal bool changedPapConfig(TPublicAccessPrefix config, DataSetLocations.PublicAccessPrefixRow row)
        {
            ChangeTracker tracker = new ChangeTracker(false);

            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyPap(config, row);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            return tracker.HasBeenChanged;
        }
    }
}

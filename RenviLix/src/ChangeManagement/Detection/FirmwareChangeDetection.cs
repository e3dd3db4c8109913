/*
 * Detects added, removed and modified firmware entries, keyed by EntryID, and reports each one
 * through ChangeManager.NotifyFirmwareChanged rather than a change log. The data-set constructor
 * snapshots every row and resolves deleted IDs into removedEntries. DetectChanges re-applies
 * current rows onto the snapshot to find modifications, then notifies modified, removed and added
 * entries in that order. The two boolean arguments mark the kind of change: (true, false) for a
 * removal, (false, true) for an addition and (false, false) for a modification.
 */
using System.Collections.Generic;
using RenviLix.Transport.Firmware;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement.Detection
{
    public class FirmwareChangeDetection
    {
        private Dictionary<int, TFirmware> originalsMap;
        private List<TFirmware> removedEntries = new List<TFirmware>();
        private List<TFirmware> newEntries = new List<TFirmware>();
        private Dictionary<int, TFirmware> modifiedEntries = new Dictionary<int, TFirmware>();

        /// <summary>
        /// Create Firmware change detection
        /// </summary>
        /// <param name="ds">new DataSet</param>
        public FirmwareChangeDetection(DataSetFirmware ds, TFirmwareEnum tEnum)
        {
            originalsMap = new Dictionary<int, TFirmware>(ds.Firmware.Count);

            foreach (DataSetFirmware.FirmwareRow row in ds.Firmware)
            {
                // Add throws if two rows share an EntryID.
                originalsMap.Add(row.EntryID, getConfig(row));
            }

            foreach (var delEntry in tEnum.FirmwareDeletedEntries)
            {
                // Deleted IDs with no matching row are ignored.
                if (originalsMap.ContainsKey(delEntry.m_EntryID))
                    removedEntries.Add(originalsMap[delEntry.m_EntryID]);
            }
        }

        /// <summary>
        /// Create Change Detection for one entry.
        /// </summary>
        /// <param name="row"></param>
        public FirmwareChangeDetection(DataSetFirmware.FirmwareRow row, TFirmwareEnum.TFirmwareEntry tEntry)
        {
            // Single-row detector: only this EntryID is known, and the removed and new lists stay
            // empty.
            originalsMap = new Dictionary<int, TFirmware>(1);
            originalsMap.Add(row.EntryID, getConfig(row));
        }

        public void DetectChanges(DataSetFirmware.FirmwareRow row)
        {
            // The row's EntryID must match the one captured at construction; otherwise the indexer
            // throws KeyNotFoundException.
            if (changedConfig(originalsMap[row.EntryID], row))
            {
                ChangeManager.NotifyFirmwareChanged(row.EntryID, originalsMap[row.EntryID], false, false);
            }
        }

        public void DetectChanges(DataSetFirmware ds)
        {
            var modifiedList = new List<TFirmware>();

            foreach (LanvaNex.Datamanager.DataSetFirmware.FirmwareRow row in ds.Firmware)
            {
                if (!originalsMap.ContainsKey(row.EntryID))
                {
                    // New rows are only queued for notification; originalsMap is not extended
                    // here.
                    newEntries.Add(getConfig(row));
                }
                else if (changedConfig(originalsMap[row.EntryID], row))
                {
                    modifiedList.Add(originalsMap[row.EntryID]);
                }
            }

            // The object passed on is the stored snapshot, which changedConfig has already updated
            // to the row's values.
            foreach (TFirmware modified in modifiedList)
            {
                ChangeManager.NotifyFirmwareChanged(modified.EntryID, modified, false, false);
            }
            modifiedList.Clear();

            foreach (TFirmware removed in removedEntries)
            {
                ChangeManager.NotifyFirmwareChanged(removed.EntryID, removed, true, false);
            }
            removedEntries.Clear();

            foreach (TFirmware added in newEntries)
            {
                ChangeManager.NotifyFirmwareChanged(added.EntryID, added, false, true);
            }
            newEntries.Clear();
        }

        internal static TFirmware getConfig(DataSetFirmware.FirmwareRow row)
        {
            TFirmware t = new TFirmware();
            applyConfig(t, row);
            return t;
        }

        private static void applyConfig(TFirmware config, DataSetFirmware.FirmwareRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }

        /// <summary>
        /// Detects a change by re-applying the row onto the stored object, with a tracker
        /// subscribed just for that apply. The stored object therefore ends up holding the new
        /// values.
        /// </summary>
        internal bool changedConfig(TFirmware config, DataSetFirmware.FirmwareRow row)
        {
            var tracker = new ChangeTracker(false);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyConfig(config, row);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            return tracker.HasBeenChanged;
        }
    }
}

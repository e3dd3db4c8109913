/*
 * Compares routed-number settings taken when the object is built with the routed-number rows
 * passed in later, and reports removed and added numbers to a PortChangeLog. Each constructor
 * records bundle names in the log, turns the routed-number rows into TRoutedNumber objects keyed
 * by RoutedNumbersEntryID, and collects removals from the deleted entries of the bundle
 * enumeration. DetectChanges walks the rows: an unknown ID becomes a new entry, and a known one
 * has its row applied to the stored object under a ChangeTracker. Removed entries are logged
 * first, then added ones, and both lists are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.PortBundle;
using LanvaNex.Datamanager;
namespace RenviLix.ChangeManagement.Detection
{
    public class RoutedNumbersChangeDetection
    {
        /// <summary>
        /// Filled only in the constructors; once DetectChanges clears it, later calls log no
        /// removals.
        /// </summary>
        private List<TRoutedNumber> RemovedList;
        private List<TRoutedNumber> NewList;

        /// <summary>
        /// Holds the rows present at construction, keyed by RoutedNumbersEntryID; rows seen later
        /// are not added, so they are reported as new on each DetectChanges call.
        /// </summary>
        private Dictionary<int, TRoutedNumber> OriginalsMap;
        
        private PortChangeLog changeLog;

        /// <summary>
        /// Constructor for Routed Number rows
        /// </summary>
        public RoutedNumbersChangeDetection(DataSetPortBundle ds, TPortBundleEnum tBundleEnum, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;

            // The PortBundle count only sets the starting capacity; Dictionary.Add throws if an
            // entry ID repeats across bundles.
            OriginalsMap = new Dictionary<int, TRoutedNumber>(ds.PortBundle.Count);
            foreach(DataSetPortBundle.PortBundleRow bundleRow in ds.PortBundle)
            {
                // Bundle names are registered with the log before any entry is logged.
                this.changeLog.AddBundleName(bundleRow.PortBundleID, bundleRow.Name);
                foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows())
                    OriginalsMap.Add(routedNumberRow.RoutedNumbersEntryID, getConfig(routedNumberRow)); 
            }
            // The number of deleted bundles is only the starting capacity; the list grows as
            // needed.
            RemovedList = new List<TRoutedNumber>(tBundleEnum.PortBundleDeletedEntries.Length);
            // For a bundle deleted in the enumeration, both its remaining and its deleted
            // routed-number entries count as removed; IDs missing from OriginalsMap are skipped.
            foreach(TPortBundleEnum.TPortBundleEntry bundle in tBundleEnum.PortBundleDeletedEntries)
            {
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersEntries)
                {
                    if(OriginalsMap.ContainsKey(routedNumberEntry.m_RoutedNumbersEntryID))           
                        RemovedList.Add(OriginalsMap[routedNumberEntry.m_RoutedNumbersEntryID]);
                }
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersDeletedEntries)
                {
                    if(OriginalsMap.ContainsKey(routedNumberEntry.m_RoutedNumbersEntryID))           
                        RemovedList.Add(OriginalsMap[routedNumberEntry.m_RoutedNumbersEntryID]);
                }
            }
            // For a bundle that still exists, only its deleted routed-number entries count as
            // removed.
            foreach(TPortBundleEnum.TPortBundleEntry bundle in tBundleEnum.PortBundleEntries)
            {
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersDeletedEntries)
                {
                    if(OriginalsMap.ContainsKey(routedNumberEntry.m_RoutedNumbersEntryID))           
                        RemovedList.Add(OriginalsMap[routedNumberEntry.m_RoutedNumbersEntryID]);
                }
            }
            NewList = new List<TRoutedNumber>();
        }

        /// <summary>
        /// Covers a single bundle: its rows form the snapshot and only its deleted routed-number
        /// entries become removals.
        /// </summary>
        public RoutedNumbersChangeDetection(DataSetPortBundle.PortBundleRow bundleRow, TPortBundleEnum.TPortBundleEntry bundle, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TRoutedNumber>(bundleRow.GetRoutedNumbersRows().Length);
            this.changeLog.AddBundleName(bundleRow.PortBundleID, bundleRow.Name);
            foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows())
                OriginalsMap.Add(routedNumberRow.RoutedNumbersEntryID, getConfig(routedNumberRow)); 
            RemovedList = new List<TRoutedNumber>();
            foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersDeletedEntries)
            {
                if(OriginalsMap.ContainsKey(routedNumberEntry.m_RoutedNumbersEntryID))           
                    RemovedList.Add(OriginalsMap[routedNumberEntry.m_RoutedNumbersEntryID]);
            }
            NewList = new List<TRoutedNumber>();
        }

        public void DetectChanges(DataSetPortBundle.PortBundleRow bundleRow)
        {
            List<TRoutedNumber> changedList = new List<TRoutedNumber>();
            // Example: originals 5 and 6, rows 6 and 7 put entry 7 into NewList and check entry 6
            // for changes; entry 5 is logged as removed only if the constructor put it in
            // RemovedList.
            foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows()) 
            { 
                if(!OriginalsMap.ContainsKey(routedNumberRow.RoutedNumbersEntryID))
                {
                    // For a new entry, the bundle name is taken from the row's parent bundle row
                    // and registered before the entry is logged as added.
                    changeLog.AddBundleName(routedNumberRow.PortBundleID, routedNumberRow.PortBundleRow.Name);
                    NewList.Add(getConfig(routedNumberRow));
                }
                else if(changedRoutedNumberEntryConfig(OriginalsMap[routedNumberRow.RoutedNumbersEntryID], routedNumberRow))
                    changedList.Add(OriginalsMap[routedNumberRow.RoutedNumbersEntryID]);
            }
            changedList.Clear();

            //Removed
            foreach(var routedNumber in RemovedList)
            {
                // The second argument is passed as null for every removed and added entry in this
                // class.
                changeLog.LogRoutedNumberEntryRemoved(routedNumber, null);    
            }
            RemovedList.Clear();

            //New
            foreach(TRoutedNumber routedNumber in NewList)
            {
                changeLog.LogRoutedNumberEntryAdded(routedNumber, null);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Same check as the single-bundle overload, run over every bundle; here each bundle's name
        /// is registered up front, not only when a new entry is found.
        /// </summary>
        public void DetectChanges(DataSetPortBundle ds)
        {
            List<TRoutedNumber> changedList = new List<TRoutedNumber>(20);
            
            foreach(DataSetPortBundle.PortBundleRow bundleRow in ds.PortBundle)
            {
                changeLog.AddBundleName(bundleRow.PortBundleID, bundleRow.Name);
                foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows()) 
                { 
                    if(!OriginalsMap.ContainsKey(routedNumberRow.RoutedNumbersEntryID))
                        NewList.Add(getConfig(routedNumberRow));
                    else if(changedRoutedNumberEntryConfig(OriginalsMap[routedNumberRow.RoutedNumbersEntryID], routedNumberRow))
                        changedList.Add(OriginalsMap[routedNumberRow.RoutedNumbersEntryID]);
                }    
            }
            changedList.Clear();

            //Removed
            foreach(var routedNumber in RemovedList)
            {
                changeLog.LogRoutedNumberEntryRemoved(routedNumber, null);    
            }
            RemovedList.Clear();

            //New
            foreach(TRoutedNumber routedNumber in NewList)
            {
                changeLog.LogRoutedNumberEntryAdded(routedNumber, null);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Used both for the construction snapshot and for entries found to be new.
        /// </summary>
        internal static TRoutedNumber getConfig(DataSetPortBundle.RoutedNumbersRow entryRow)
        {
            TRoutedNumber c = new TRoutedNumber();
            applyEntry(c, entryRow);
            return c;
        }

        static void applyEntry(TRoutedNumber config, DataSetPortBundle.RoutedNumbersRow entryRow)
        {
            Helper.ApplyPropertyValues(config, entryRow);
        }

        internal bool changedRoutedNumberEntryConfig(TRoutedNumber config, DataSetPortBundle.RoutedNumbersRow entryRow)
        {
            ChangeTracker tracker = new ChangeTracker(false);
            // The log's current context is reset, then given the bundle as owner, the entry ID,
            // and the number filter as its name, and attached to config before the row is applied.
            changeLog.ClearCurrent();
            changeLog.CurrentOwnerID = config.PortBundleID;
            changeLog.CurrentID = config.RoutedNumbersEntryID;
            changeLog.CurrentName = config.NumberFilter;
            config.Log = changeLog;

            // The tracker is attached only around applyEntry, so the result reflects just the
            // property changes raised by applying this row.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyEntry(config, entryRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();
            return tracker.HasBeenChanged;
        }
    }
}

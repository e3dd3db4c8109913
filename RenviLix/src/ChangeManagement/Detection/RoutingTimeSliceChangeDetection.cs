/*
 * Compares routing time-slice settings taken when the object is built with the time-slice rows
 * passed in later, and reports removed and added slices to a PortChangeLog. Time slices sit under
 * routed numbers, which sit under port bundles, so every pass walks bundle, then routed number,
 * then slice. The constructors register bundle names and routing names of the form "bundle:
 * filter" with the log, key a TTimeSlice per row by EntryID, and gather removals from the deleted
 * parts of the enumeration. DetectChanges sorts the rows into new and possibly changed slices,
 * then logs removals before additions and clears both lists.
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
    public class RoutingTimeSliceChangeDetection
    {
        /// <summary>
        /// Filled only in the constructors; cleared by DetectChanges, so a repeated call logs no
        /// removals.
        /// </summary>
        private List<TTimeSlice> RemovedList;
        private List<TTimeSlice> NewList;

        /// <summary>
        /// Holds the slice rows present at construction, keyed by EntryID; rows seen later are
        /// never added, so they are reported as new on every DetectChanges call.
        /// </summary>
        private Dictionary<int, TTimeSlice> OriginalsMap;
        private PortChangeLog changeLog;

        /// <summary>
        /// Constructor for time slices rows
        /// </summary>
        public RoutingTimeSliceChangeDetection(DataSetPortBundle ds, TPortBundleEnum tBundleEnum, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;

            // The TimeSlices count only sets the starting capacity; Dictionary.Add throws if an
            // EntryID repeats anywhere in the dataset.
            OriginalsMap = new Dictionary<int, TTimeSlice>(ds.TimeSlices.Count);
            foreach(DataSetPortBundle.PortBundleRow bundleRow in ds.PortBundle)
            {
                this.changeLog.AddBundleName(bundleRow.PortBundleID, bundleRow.Name);
                foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows())
                {
                    // Example: a bundle named "Main" with number filter "123" registers the
                    // routing name "Main: 123" under the routed number's entry ID.
                    this.changeLog.AddRoutingName(routedNumberRow.RoutedNumbersEntryID, string.Format("{0}: {1}", bundleRow.Name, routedNumberRow.NumberFilter));
                    foreach(DataSetPortBundle.TimeSlicesRow slicesRow in routedNumberRow.GetTimeSlicesRows())
                        OriginalsMap.Add(slicesRow.EntryID, getConfig(slicesRow)); 
                }
            }
            // The multiplied count of deleted bundles is only the starting capacity; the list
            // grows past it as needed.
            RemovedList = new List<TTimeSlice>(tBundleEnum.PortBundleDeletedEntries.Length * 14);
            // Inside a deleted bundle, every slice counts as removed: both live and deleted slices
            // of both live and deleted routed numbers. IDs missing from OriginalsMap are skipped.
            foreach(TPortBundleEnum.TPortBundleEntry bundle in tBundleEnum.PortBundleDeletedEntries)
            {
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersEntries)
                {
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesDeletedEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                }
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersDeletedEntries)
                {
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesDeletedEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                }
            }
            // Inside a bundle that still exists, every slice of a deleted routed number counts as
            // removed, whether live or deleted.
            foreach(TPortBundleEnum.TPortBundleEntry bundle in tBundleEnum.PortBundleEntries)
            {
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersDeletedEntries)
                {
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesDeletedEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                }
                // For routed numbers that still exist in a live bundle, only their deleted slices
                // count as removed.
                foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersEntries)
                {
                    foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesDeletedEntries)
                    {
                        if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                            RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                    }
                }
            }
            NewList = new List<TTimeSlice>();
        }

        /// <summary>
        /// Covers a single bundle: its slices form the snapshot, and removals follow the
        /// live-bundle rules, namely all slices of its deleted routed numbers plus the deleted
        /// slices of its remaining ones.
        /// </summary>
        public RoutingTimeSliceChangeDetection(DataSetPortBundle.PortBundleRow bundleRow, TPortBundleEnum.TPortBundleEntry bundle, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // Routed-number count times seven is only the starting capacity.
            OriginalsMap = new Dictionary<int, TTimeSlice>(bundleRow.GetRoutedNumbersRows().Length * 7);
            this.changeLog.AddBundleName(bundleRow.PortBundleID, bundleRow.Name);
            foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows())
            {
                this.changeLog.AddRoutingName(routedNumberRow.RoutedNumbersEntryID, string.Format("{0}: {1}", bundleRow.Name, routedNumberRow.NumberFilter));
                foreach(DataSetPortBundle.TimeSlicesRow slicesRow in routedNumberRow.GetTimeSlicesRows())
                    OriginalsMap.Add(slicesRow.EntryID, getConfig(slicesRow));
            }
            RemovedList = new List<TTimeSlice>();
            foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersDeletedEntries)
            {
                foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesEntries)
                {
                    if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                        RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                }
                foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesDeletedEntries)
                {
                    if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                        RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                }
            }
            foreach(TRoutedNumberEnum.TRoutedNumberEntry routedNumberEntry in bundle.m_TRoutedNumberEnum.RoutedNumbersEntries)
            {
                foreach(TTimeSliceEnum.TTimeSliceEntry sliceEntry in routedNumberEntry.m_TTimeSliceEnum.TimeSlicesDeletedEntries)
                {
                    if(OriginalsMap.ContainsKey(sliceEntry.m_EntryID))           
                        RemovedList.Add(OriginalsMap[sliceEntry.m_EntryID]);
                }
            }
            NewList = new List<TTimeSlice>();
        }

        /// <summary>
        /// Routing names are registered again here, so the log also knows routed numbers that did
        /// not exist at construction.
        /// </summary>
        public void DetectChanges(DataSetPortBundle.PortBundleRow bundleRow)
        {
            List<TTimeSlice> changedList = new List<TTimeSlice>();
            foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows()) 
            { 
                changeLog.AddRoutingName(routedNumberRow.RoutedNumbersEntryID, string.Format("{0}: {1}", bundleRow.Name, routedNumberRow.NumberFilter));
                foreach(DataSetPortBundle.TimeSlicesRow sliceRow in routedNumberRow.GetTimeSlicesRows())
                {
                    // Example: originals 10 and 11, rows 11 and 12 put slice 12 into NewList and
                    // check slice 11 for changes; slice 10 is logged only if the constructor put
                    // it in RemovedList.
                    if(!OriginalsMap.ContainsKey(sliceRow.EntryID))
                        NewList.Add(getConfig(sliceRow));
                    else if(changedRoutingTimeSliceEntryConfig(OriginalsMap[sliceRow.EntryID], sliceRow))
                        changedList.Add(OriginalsMap[sliceRow.EntryID]);
                }
            }
            changedList.Clear();

            //Removed
            foreach(var slice in RemovedList)
            {
                // The second argument is passed as null for every removed and added slice in this
                // class.
                changeLog.LogRoutingTimeSliceRemoved(slice, null);    
            }
            RemovedList.Clear();

            //New
            foreach(TTimeSlice sliceEntry in NewList)
            {
                changeLog.LogRoutingTimeSliceAdded(sliceEntry, null);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Runs the single-bundle check over every bundle; it registers routing names but not
        /// bundle names, which the dataset constructor already recorded.
        /// </summary>
        public void DetectChanges(DataSetPortBundle ds)
        {
            List<TTimeSlice> changedList = new List<TTimeSlice>(20);
            
            foreach(DataSetPortBundle.PortBundleRow bundleRow in ds.PortBundle)
            {
                foreach(DataSetPortBundle.RoutedNumbersRow routedNumberRow in bundleRow.GetRoutedNumbersRows()) 
                { 
                    changeLog.AddRoutingName(routedNumberRow.RoutedNumbersEntryID, string.Format("{0}: {1}", bundleRow.Name, routedNumberRow.NumberFilter));
                    foreach(DataSetPortBundle.TimeSlicesRow sliceRow in routedNumberRow.GetTimeSlicesRows())
                    {
                        if(!OriginalsMap.ContainsKey(sliceRow.EntryID))
                            NewList.Add(getConfig(sliceRow));
                        else if(changedRoutingTimeSliceEntryConfig(OriginalsMap[sliceRow.EntryID], sliceRow))
                            changedList.Add(OriginalsMap[sliceRow.EntryID]);
                    }
                }    
            }
            changedList.Clear();

            //Removed
            foreach(var slice in RemovedList)
            {
                changeLog.LogRoutingTimeSliceRemoved(slice, null);    
            }
            RemovedList.Clear();

            //New
            foreach(TTimeSlice sliceEntry in NewList)
            {
                changeLog.LogRoutingTimeSliceAdded(sliceEntry, null);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Used for both the construction snapshot and the slices found to be new.
        /// </summary>
        internal static TTimeSlice getConfig(DataSetPortBundle.TimeSlicesRow sliceRow)
        {
            TTimeSlice c = new TTimeSlice();
            applyEntry(c, sliceRow);
            return c;
        }

        static void applyEntry(TTimeSlice config, DataSetPortBundle.TimeSlicesRow sliceRow)
        {
            Helper.ApplyPropertyValues(config, sliceRow);
        }

        /// <summary>
        /// Unlike the routed-number and fax-channel checks, this only resets the log's current
        /// context: no ID, name or Log is set on it before applying, and StopLog is not called.
        /// </summary>
        internal bool changedRoutingTimeSliceEntryConfig(TTimeSlice config, DataSetPortBundle.TimeSlicesRow sliceRow)
        {
            ChangeTracker tracker = new ChangeTracker(false);
            changeLog.ClearCurrent();

            // The tracker is attached only for the duration of applyEntry, so HasBeenChanged
            // reflects just the property changes raised by this row.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyEntry(config, sliceRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            return tracker.HasBeenChanged;
        }
    }
}

/*
 * Detects changes to locations and their public access prefixes, either for a whole locations
 * dataset or for a single location row. Three sub-detectors are built, but only the location
 * detector is given the change log that each DetectChanges call writes at the end. Callers can
 * hand the IDs of deleted public access prefixes to the two detectors that take them before
 * detection runs.
 */
namespace RenviLix.ChangeManagement.Detection.WebServices
{
    using System;
    using System.Collections.Generic;

    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement.Logging;
    using RenviLix.Transport.Locations;

    public class LocationEnumChangeDetector
    {
        private LocationEntryChangeDetection locationEntry;
        private LocationChangeDetection      location;
        private PublicAccessPrefixChangeDetection pap;

        /// <summary>
        /// Passed only to the location detector and written after each DetectChanges call.
        /// </summary>
        private LocationChangeLog            changeLog;

        public LocationEnumChangeDetector(DataSetLocations ds, TLocationEnum tEnum)
        {
            changeLog = new LocationChangeLog();

            StopWatch timer = new StopWatch();

            locationEntry = new LocationEntryChangeDetection(ds, tEnum);
            location      = new LocationChangeDetection     (ds, tEnum, changeLog);
            pap           = new PublicAccessPrefixChangeDetection(ds, tEnum);

            timer.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }

        public LocationEnumChangeDetector(
            DataSetLocations.LocationsRow row,
            TLocationEnum.TLocationEntry tEntry)
        {
            changeLog = new LocationChangeLog();

            // Single-row variant: the entry detector gets only the row, while the other two also
            // get the transport entry.
            locationEntry = new LocationEntryChangeDetection       (row);
            location      = new LocationChangeDetection            (row, tEntry, changeLog);
            pap           = new PublicAccessPrefixChangeDetection  (row, tEntry);
        }

        /// <summary>
        /// The same list instance goes to both the location and prefix detectors; the entry
        /// detector does not receive it.
        /// </summary>
        public void SetDeletedPublicAccessPrefixes(List<int> deletedPaps)
        {
            if (location != null)
            {
                location.SetDeletedPublicAccessPrefixes(deletedPaps);
            }

            if (pap != null)
            {
                pap.SetDeletedPublicAccessPrefixes(deletedPaps);
            }
        }

        public void DetectChanges(DataSetLocations ds)
        {
            StopWatch timer = new StopWatch();

            // The dataset overload runs the location detector before the entry detector; the row
            // overload below runs them the other way round.
            location     .DetectChanges(ds);
            locationEntry.DetectChanges(ds);
            pap          .DetectChanges(ds);

            timer.Stop(ClassTrace, "detectChanges", TimeSpan.FromMilliseconds(200));

            // Written once, after all three detectors have run.
            changeLog.WriteChangeLog();
        }

        public void DetectChanges(DataSetLocations.LocationsRow row)
        {
            // Entry detector first here, then location and prefixes; the log is again written once
            // at the end.
            locationEntry.DetectChanges(row);
            location     .DetectChanges(row);
            pap          .DetectChanges(row);

            changeLog.WriteChangeLog();
        }

        #region tracing
        /// <summary>
        /// Trace module specification for LocationEnumChangeDetector class.
        /// </summary>
        private static STraceInfo ClassTrace =
            new STraceInfo(TraceModules.Services, typeof(LocationEnumChangeDetector));
        #endregion
    }
}

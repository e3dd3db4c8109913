using System;
using System.Data;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using RenviLix.WebSockets;
using RenviLix.Transport.FeatureProfiles;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Change detection for Feature Profile Enumeration
    /// Detects changes in the DataSet and initiate change events for the WebService endpoint
    /// </summary>
    public class FeatureProfileEnumChangeDetector
    {
        FeatureProfileChangeDetection profiles;
        FeatureProfileEntryChangeDetection entries;
        FeatureProfileChangeLog changeLog;

        /// <summary>
        /// CTOR initialize for detection on whole enum
        /// - detects remove of a whole entry
        /// </summary>
        /// <param name="ds">EnumerationDataset with changes</param>
        /// <param name="tEnum">wsEnumeration for original values</param>
        public FeatureProfileEnumChangeDetector(DataSetFeatureProfile ds, TFeatureProfileEnum tEnum)
        {
            // The profile and entry detectors share this log so one WriteChangeLog covers both.
            changeLog = new FeatureProfileChangeLog();

            //create all wonderful helper
            StopWatch watch = new StopWatch();
            profiles = new FeatureProfileChangeDetection(ds, tEnum, changeLog);
            entries = new FeatureProfileEntryChangeDetection(ds, tEnum, changeLog);
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="profileRow">profile data from the EnumerationDataset with changes</param>
        /// <param name="tEntry">wsEnumeration Entry for the original values</param>
        public FeatureProfileEnumChangeDetector(DataSetFeatureProfile.FeatureProfileRow profileRow, TFeatureProfileEnum.TFeatureProfileEntry tEntry)
        {
            changeLog = new FeatureProfileChangeLog();

            //create all wonderful helper
            profiles = new FeatureProfileChangeDetection(profileRow, changeLog);
            entries = new FeatureProfileEntryChangeDetection(profileRow, tEntry, changeLog);
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// Track Profile changes in the changeLog
        /// </summary>
        /// <param name="ds">Enum Data Set</param>
        public void detectChanges(DataSetFeatureProfile ds)
        {
            //detectChanges
            StopWatch watch = new StopWatch();
            // Both detectors must run before the log is written and before notifications are sent,
            // since ChangedProfiles is filled during detection.
            profiles.DetectChanges(ds);
            entries.DetectChanges(ds);
            
            //write Log
            changeLog.WriteChangeLog();

            //notify entries
            if (entries != null) {
                // One push per changed profile, sent only after the log has been written.
                foreach (int changedProfile in entries.ChangedProfiles) {
                    PushNotificationEndpoint.NotifyFeatureProfileChanged(changedProfile);
                }
            }
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="profileRow">changed profile row</param>
        public void detectChanges(DataSetFeatureProfile.FeatureProfileRow profileRow)
        {
            //detect changes
            profiles.DetectChanges(profileRow);
            entries.DetectChanges(profileRow);

            //write Log
            changeLog.WriteChangeLog();

            //notify entries
            if (entries != null) {
                foreach (int changedProfile in entries.ChangedProfiles) {
                    PushNotificationEndpoint.NotifyFeatureProfileChanged(changedProfile);
                }
            }
        }

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CONFIGMAINTENANCE, typeof(FeatureProfileEnumChangeDetector));
    }
}

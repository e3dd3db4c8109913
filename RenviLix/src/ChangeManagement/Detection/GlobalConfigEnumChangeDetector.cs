using System;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Change detection for Global Config
    /// Detects changes in the DataSet and initiate change events for the WebService endpoint
    /// </summary>
    public class GlobalConfigEnumChangeDetector
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CONFIGMAINTENANCE, typeof(GlobalConfigEnumChangeDetector));
        
        //detector instances
        private GlobalConfigChangeDetection globalConfig;
        private GlobalMediaConfigChangeDetection globalMediaConfig;
        private GlobalRecordingConfigChangeDetection globalRecordingConfig;
        private GlobalFirmwareFTPConfigChangeDetection globalFtp;
        private GlobalUserConfigChangeDetection globalUser;
        private ChangeLog changeLog;
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="configRow">config data from the EnumerationDataset with changes</param>
        public GlobalConfigEnumChangeDetector(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            // Only this constructor creates the media, recording, FTP and user detectors.
            // DetectChanges(GlobalConfigRow) therefore needs an instance built here.
            changeLog = new GlobalConfigChangeLog();
            //create all wonderful helper
            StopWatch watch = new StopWatch();
            globalConfig = new GlobalConfigChangeDetection(configRow, changeLog);
            globalMediaConfig = new GlobalMediaConfigChangeDetection(configRow);
            globalRecordingConfig = new GlobalRecordingConfigChangeDetection(configRow);
            globalFtp = new GlobalFirmwareFTPConfigChangeDetection(configRow);
            globalUser = new GlobalUserConfigChangeDetection(configRow);

            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="configRow">config data from the EnumerationDataset with changes</param>
        public GlobalConfigEnumChangeDetector(DataSetGlobalConfig.ServerPropertiesGeneralRow configRow)
        {
            // Only the general detector is created here. Use the matching DetectChanges overload.
            changeLog = new GlobalConfigChangeLog();
            //create all wonderful helper
            StopWatch watch = new StopWatch();
            globalConfig = new GlobalConfigChangeDetection(configRow, changeLog);
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="configRow">config data from the EnumerationDataset with changes</param>
        public GlobalConfigEnumChangeDetector(DataSetGlobalConfig.ServerPropertiesRecordingRow configRow)
        {
            changeLog = new GlobalConfigChangeLog();
            //create all wonderful helper
            StopWatch watch = new StopWatch();
            globalConfig = new GlobalConfigChangeDetection(configRow, changeLog);
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="configRow">config data from the EnumerationDataset with changes</param>
        public GlobalConfigEnumChangeDetector(DataSetGlobalConfig.ServerPropertiesSIPRow configRow)
        {
            changeLog = new GlobalConfigChangeLog();
            //create all wonderful helper
            StopWatch watch = new StopWatch();
            globalConfig = new GlobalConfigChangeDetection(configRow, changeLog);
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }

        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="configRow">changed config row</param>
        public void DetectChanges(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            //detect changes
            StopWatch watch = new StopWatch();
            // All detectors run before the single log write. Detection taking over 200 ms is
            // traced.
            globalConfig.DetectChanges(configRow);
            globalMediaConfig.DetectChanges(configRow);
            globalRecordingConfig.DetectChanges(configRow);
            globalFtp.DetectChanges(configRow);
            globalUser.DetectChanges(configRow);
            watch.Stop(ClassTrace, "DetectChanges", TimeSpan.FromMilliseconds(200));
            changeLog.WriteChangeLog();
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="configRow">changed config row</param>
        public void DetectChanges(DataSetGlobalConfig.ServerPropertiesGeneralRow configRow)
        {
            //detect changes
            StopWatch watch = new StopWatch();
            globalConfig.DetectChanges(configRow);
            watch.Stop(ClassTrace, "DetectChanges", TimeSpan.FromMilliseconds(200));

            //write Log
            changeLog.WriteChangeLog();
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="configRow">changed config row</param>
        public void DetectChanges(DataSetGlobalConfig.ServerPropertiesRecordingRow configRow)
        {
            //detect changes
            StopWatch watch = new StopWatch();
            globalConfig.DetectChanges(configRow);
            watch.Stop(ClassTrace, "DetectChanges", TimeSpan.FromMilliseconds(200));

            //write Log
            changeLog.WriteChangeLog();
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="configRow">changed config row</param>
        public void DetectChanges(DataSetGlobalConfig.ServerPropertiesSIPRow configRow)
        {
            //detect changes
            StopWatch watch = new StopWatch();
            globalConfig.DetectChanges(configRow);
            watch.Stop(ClassTrace, "DetectChanges", TimeSpan.FromMilliseconds(200));

            //write Log
            changeLog.WriteChangeLog();
        }
    }
}

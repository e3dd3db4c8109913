/*
 * Holds one TGlobalConfig snapshot built from one of four global configuration row types.
 * DetectChanges reapplies a row onto that snapshot while a ChangeTracker records which properties
 * fired PropertyChanged. When any did, the snapshot and the changed property names go to
 * ChangeManager, and a fax server CheckPermissions notify is queued. Each comparison sets the
 * shared change log's current entry to "GlobalConfig" with the snapshot's EntryID. Because the
 * snapshot keeps the applied values, each later call compares against the previous one.
 */
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server;
using RenviLix.WebSockets;
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    public class GlobalConfigChangeDetection
    {
        /// <summary>
        /// Built by the constructor from its row; changedConfig writes every later row's values
        /// into it.
        /// </summary>
        private TGlobalConfig Original;
        /// <summary>
        /// Attached to the snapshot through config.Log for each comparison.
        /// </summary>
        private ChangeLog changeLog;

        public GlobalConfigChangeDetection(
            DataSetGlobalConfig.GlobalConfigRow configRow,
            ChangeLog changeLog)
        {
            Original = getGlobalConfig(configRow);
            this.changeLog = changeLog;
        }

        public GlobalConfigChangeDetection(
            DataSetGlobalConfig.ServerPropertiesGeneralRow configRow,
            ChangeLog changeLog)
        {
            Original = getGlobalConfig(configRow);
            this.changeLog = changeLog;
        }

        public GlobalConfigChangeDetection(
            DataSetGlobalConfig.ServerPropertiesRecordingRow configRow,
            ChangeLog changeLog)
        {
            Original = getGlobalConfig(configRow);
            this.changeLog = changeLog;
        }

        public GlobalConfigChangeDetection(
            DataSetGlobalConfig.ServerPropertiesSIPRow configRow,
            ChangeLog changeLog)
        {
            Original = getGlobalConfig(configRow);
            this.changeLog = changeLog;
        }

        /// <summary>
        /// Uses a fresh list on each call, since changedConfig appends to it rather than replacing
        /// its contents.
        /// </summary>
        public void DetectChanges(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            List<string> ChangedProperties = new List<string>();

            if (changedConfig(
                    Original,
                    configRow,
                    ChangedProperties))
            {
                ChangeManager.NotifyGlobalConfigChanged(Original, ChangedProperties);
                // The fax notify is queued only when a property changed, with action
                // CheckPermissions and a second argument of 0.
                FaxServerManager.AddFaxServerNotify(new DMFaxServer.FaxServerNotify(DMFaxServer.FaxServerNotify.ActionTypeID.CheckPermissions, 0));
            }
        }

        public void DetectChanges(DataSetGlobalConfig.ServerPropertiesGeneralRow configRow)
        {
            List<string> ChangedProperties = new List<string>();

            if (changedConfig(
                    Original,
                    configRow,
                    ChangedProperties))
            {
                ChangeManager.NotifyGlobalConfigChanged(Original, ChangedProperties);
                FaxServerManager.AddFaxServerNotify(new DMFaxServer.FaxServerNotify(DMFaxServer.FaxServerNotify.ActionTypeID.CheckPermissions, 0));
            }
        }

        public void DetectChanges(DataSetGlobalConfig.ServerPropertiesRecordingRow configRow)
        {
            List<string> ChangedProperties = new List<string>();

            if (changedConfig(
                    Original,
                    configRow,
                    ChangedProperties))
            {
                ChangeManager.NotifyGlobalConfigChanged(Original, ChangedProperties);
                FaxServerManager.AddFaxServerNotify(new DMFaxServer.FaxServerNotify(DMFaxServer.FaxServerNotify.ActionTypeID.CheckPermissions, 0));
            }
        }

        public void DetectChanges(DataSetGlobalConfig.ServerPropertiesSIPRow configRow)
        {
            List<string> ChangedProperties = new List<string>();

            if (changedConfig(
                    Original,
                    configRow,
                    ChangedProperties))
            {
                ChangeManager.NotifyGlobalConfigChanged(Original, ChangedProperties);
                FaxServerManager.AddFaxServerNotify(new DMFaxServer.FaxServerNotify(DMFaxServer.FaxServerNotify.ActionTypeID.CheckPermissions, 0));
            }
        }

        #region Helper

        /// <summary>
        /// Internal so that GetChangedProperties and other callers can build a config from a
        /// GlobalConfig row.
        /// </summary>
        internal static TGlobalConfig getGlobalConfig(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            TGlobalConfig config = new TGlobalConfig();
            applyConfig(config, configRow);
            return config;
        }

        private static TGlobalConfig getGlobalConfig(DataSetGlobalConfig.ServerPropertiesGeneralRow configRow)
        {
            TGlobalConfig config = new TGlobalConfig();
            applyConfig(config, configRow);
            return config;
        }

        private static TGlobalConfig getGlobalConfig(DataSetGlobalConfig.ServerPropertiesRecordingRow configRow)
        {
            TGlobalConfig config = new TGlobalConfig();
            applyConfig(config, configRow);
            return config;
        }

        private static TGlobalConfig getGlobalConfig(DataSetGlobalConfig.ServerPropertiesSIPRow configRow)
        {
            TGlobalConfig config = new TGlobalConfig();
            applyConfig(config, configRow);
            return config;
        }

        private static void applyConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            // only need those from GlobalConfig Table
            Helper.ApplyPropertyValues(config, configRow);
        }

        private static void applyConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.ServerPropertiesGeneralRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        private static void applyConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.ServerPropertiesRecordingRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        private static void applyConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.ServerPropertiesSIPRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        /// <summary>
        /// Builds a temporary config from the row, then copies it onto the caller's config while
        /// tracking. The caller's object is therefore updated and the changed names are returned.
        /// Unlike changedConfig, it sets no change log context before applying, but it still calls
        /// StopLog.
        /// </summary>
        internal static ICollection<string> GetChangedProperties(
            TGlobalConfig config,
            DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            TGlobalConfig temp = getGlobalConfig(configRow);

            ChangeTracker tracker = new ChangeTracker(true);
            List<string> ChangedProperties = new List<string>();

            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            Helper.ApplyPropertyValues(config, temp);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            ChangedProperties.AddRange(tracker.ModifiedProperties);

            config.StopLog();

            return ChangedProperties;
        }

        /// <summary>
        /// Sets the log context and attaches the log before the tracked apply, so each property
        /// change can be logged under "GlobalConfig" with an empty owner name.
        /// </summary>
        private bool changedConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.GlobalConfigRow configRow,
            List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(true);

            changeLog.CurrentName = "GlobalConfig";
            changeLog.CurrentID = config.EntryID;
            changeLog.CurrentOwnerName = string.Empty;

            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyConfig(config, configRow);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            // Appends to the caller's list; the names come from a tracker created with true, the
            // mode whose ModifiedProperties this class reads.
            modifiedProperties.AddRange(tracker.ModifiedProperties);

            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Same sequence as the GlobalConfigRow version, for a general server properties row.
        /// </summary>
        private bool changedConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.ServerPropertiesGeneralRow configRow,
            List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(true);

            changeLog.CurrentName = "GlobalConfig";
            changeLog.CurrentID = config.EntryID;
            changeLog.CurrentOwnerName = string.Empty;

            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyConfig(config, configRow);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            modifiedProperties.AddRange(tracker.ModifiedProperties);

            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Same sequence as the GlobalConfigRow version, for a recording server properties row.
        /// </summary>
        private bool changedConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.ServerPropertiesRecordingRow configRow,
            List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(true);

            changeLog.CurrentName = "GlobalConfig";
            changeLog.CurrentID = config.EntryID;
            changeLog.CurrentOwnerName = string.Empty;

            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyConfig(config, configRow);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            modifiedProperties.AddRange(tracker.ModifiedProperties);

            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Same sequence as the GlobalConfigRow version, for a SIP server properties row.
        /// </summary>
        private bool changedConfig(
            TGlobalConfig config,
            DataSetGlobalConfig.ServerPropertiesSIPRow configRow,
            List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(true);

            changeLog.CurrentName = "GlobalConfig";
            changeLog.CurrentID = config.EntryID;
            changeLog.CurrentOwnerName = string.Empty;

            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyConfig(config, configRow);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            modifiedProperties.AddRange(tracker.ModifiedProperties);

            config.StopLog();

            return tracker.HasBeenChanged;
        }

        #endregion
    }
}

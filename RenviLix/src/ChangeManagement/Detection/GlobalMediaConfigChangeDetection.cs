/*
 * Keeps a TGlobalMediaConfig snapshot of a global configuration row. When a later row applied onto
 * it changes any property, it reports the snapshot and the changed property names to
 * ChangeManager. Changes are found by subscribing a ChangeTracker to PropertyChanged during the
 * apply. No change log is attached and no fax notify is sent, unlike the global config detection.
 */
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Server;
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    public class GlobalMediaConfigChangeDetection
    {
        /// <summary>
        /// Updated in place by each comparison, so the next DetectChanges compares against the last
        /// row applied.
        /// </summary>
        private TGlobalMediaConfig original;

        public GlobalMediaConfigChangeDetection(
            DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            original = getGlobalMediaConfig(configRow);
        }

        public void DetectChanges(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            List<string> ChangedProperties = new List<string>();

            if (changedConfig(
                    original,
                    configRow,
                    ChangedProperties))
            {
                ChangeManager.NotifyGlobalMediaConfigChanged(original, ChangedProperties);
            }
        }

        #region Helper

        private static TGlobalMediaConfig getGlobalMediaConfig(
            DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            TGlobalMediaConfig config = new TGlobalMediaConfig();
            applyConfig(config, configRow);
            return config;
        }

        private static void applyConfig(
            TGlobalMediaConfig config,
            DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        /// <summary>
        /// Subscribes only for the apply, then appends the changed names to the caller's list;
        /// HasBeenChanged decides whether DetectChanges notifies.
        /// </summary>
        private bool changedConfig(
            TGlobalMediaConfig config,
            DataSetGlobalConfig.GlobalConfigRow configRow,
            List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(true);

            config.PropertyChanged += tracker.PropertyChangedEventHandler;

            applyConfig(config, configRow);

            config.PropertyChanged -= tracker.PropertyChangedEventHandler;

            modifiedProperties.AddRange(tracker.ModifiedProperties);

            return tracker.HasBeenChanged;
        }

        #endregion
    }
}

/*
 * Holds a copy of the global recording settings taken from a config row and reports which of its
 * properties a newer row changes. DetectChanges applies the newer row onto that same copy while a
 * ChangeTracker listens. When anything changed, it passes the updated copy and the changed
 * property names to ChangeManager. Because the copy is overwritten each time, every call compares
 * against the values from the previous one.
 */
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    public class GlobalRecordingConfigChangeDetection
    {
        private Transport.GlobalConfig.TRecordingConfig original;

        public GlobalRecordingConfigChangeDetection(LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            original = getConfig(configRow);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            var modifiedProperties = new List<string>();
            if (changedConfig(original, configRow, modifiedProperties))
            {
                // Skipped when nothing changed, so an unchanged row raises no notification.
                ChangeManager.NotifyGlobalRecordingConfigChanged(original, modifiedProperties);
            }
        }

        private static Transport.GlobalConfig.TRecordingConfig getConfig(LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            Transport.GlobalConfig.TRecordingConfig p = new Transport.GlobalConfig.TRecordingConfig();
            applyConfig(p, configRow);
            return p;
        }

        private static void applyConfig(Transport.GlobalConfig.TRecordingConfig config, LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        private bool changedConfig(Transport.GlobalConfig.TRecordingConfig config, LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow, List<string> modifiedProperties)
        {
            // Built with true, and its ModifiedProperties are copied into the caller's list after
            // the handler is detached.
            var tracker = new ChangeTracker(true);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyConfig(config, configRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            modifiedProperties.AddRange(tracker.ModifiedProperties);
            return tracker.HasBeenChanged;
        }
    }
}

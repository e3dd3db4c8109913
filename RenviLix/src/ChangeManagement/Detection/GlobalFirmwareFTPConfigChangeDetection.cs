/*
 * Keeps a copy of the global firmware FTP settings built from a config row. When DetectChanges
 * receives a newer row, it notifies ChangeManager with the names of the properties that changed.
 * The comparison re-applies the new row onto the stored copy while a ChangeTracker listens, so the
 * copy is updated in place and each later call compares against the latest values.
 */
using System.Collections.Generic;

namespace RenviLix.ChangeManagement.Detection
{
    public class GlobalFirmwareFTPConfigChangeDetection
    {
        private Transport.Firmware.TGlobalFirmware original;

        public GlobalFirmwareFTPConfigChangeDetection(LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            original = getConfig(configRow);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            var modifiedProperties = new List<string>();
            if (changedConfig(original, configRow, modifiedProperties))
            {
                // Notifies only when something changed; the list then holds the property names
                // that the tracker collected.
                ChangeManager.NotifyGlobalFirmwareFTPConfigChanged(original, modifiedProperties);
            }
        }

        private static Transport.Firmware.TGlobalFirmware getConfig(LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            Transport.Firmware.TGlobalFirmware p = new Transport.Firmware.TGlobalFirmware();
            applyConfig(p, configRow);
            return p;
        }

        private static void applyConfig(Transport.Firmware.TGlobalFirmware config, LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        private bool changedConfig(Transport.Firmware.TGlobalFirmware config, LanvaNex.Datamanager.DataSetGlobalConfig.GlobalConfigRow configRow, List<string> modifiedProperties)
        {
            // Built with true, as in every detector shown that reads ModifiedProperties
            // afterwards; the tracker is subscribed only while applyConfig runs.
            var tracker = new ChangeTracker(true);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyConfig(config, configRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            modifiedProperties.AddRange(tracker.ModifiedProperties);
            return tracker.HasBeenChanged;
        }
    }
}

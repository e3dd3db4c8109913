/*
 * Keeps a TGlobalUserConfig copied from a global config row at construction, and on each
 * DetectChanges copies a newer row onto that same object while counting property-change events. If
 * anything changed, ChangeManager is told with the updated object and the names of the modified
 * properties. The stored copy is overwritten in place, so each call compares against the values
 * from the previous call, not from construction.
 */
using System.Collections.Generic;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement.Detection
{
    public class GlobalUserConfigChangeDetection
    {
        private TGlobalUserConfig original;

        public GlobalUserConfigChangeDetection(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            original = getConfig(configRow);
        }

        public void DetectChanges(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            List<string> modifiedProperties = new List<string>();

            if (changedConfig(original, configRow, modifiedProperties))
                ChangeManager.NotifyGlobalUserConfigChanged(original, modifiedProperties);
        }

        private static TGlobalUserConfig getConfig(DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            TGlobalUserConfig config = new TGlobalUserConfig();

            applyConfig(config, configRow);

            return config;
        }

        private static void applyConfig(TGlobalUserConfig config, DataSetGlobalConfig.GlobalConfigRow configRow)
        {
            Helper.ApplyPropertyValues(config, configRow);
        }

        private bool changedConfig(TGlobalUserConfig config, DataSetGlobalConfig.GlobalConfigRow configRow, List<string> modifiedProperties)
        {
            ChangeTracker changes = new ChangeTracker(true);
            // The handler is attached only for this copy, so later edits to the object are not
            // counted.
            config.PropertyChanged += changes.PropertyChangedEventHandler;
            applyConfig(config, configRow);
            config.PropertyChanged -= changes.PropertyChangedEventHandler;

            modifiedProperties.AddRange(changes.ModifiedProperties);
            return changes.HasBeenChanged;
        }
    }

}

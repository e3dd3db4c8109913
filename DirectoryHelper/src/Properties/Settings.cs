using System.Configuration;

namespace DirectoryHelper.Properties {

    internal sealed partial class Settings {

        public Settings() {
            // Mono's settings provider saves a setting that still has its default value as an empty value:
            // set each to its value first.
            this.SettingsSaving += delegate {
                foreach (SettingsProperty property in this.Properties) {
                    this[property.Name] = this[property.Name];
                }
            };
        }
    }
}

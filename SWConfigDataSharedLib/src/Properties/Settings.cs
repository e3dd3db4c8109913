using System.Configuration;

namespace SWConfigDataSharedLib.Properties
{
    /// <summary>
    /// The library's application settings: the section
    /// "applicationSettings/SWConfigDataSharedLib.Properties.Settings" of the host's .config,
    /// which the setup and configuration programs read and write as well. A missing section or
    /// setting leaves the value empty.
    /// </summary>
    internal sealed class Settings
    {
        public const string SectionName = "applicationSettings/SWConfigDataSharedLib.Properties.Settings";

        private static readonly object s_Mutex = new object();
        private static Settings s_Default;

        /// <summary>
        /// The one instance, created under a lock: the configuration system can fail when settings
        /// are first read on several threads at once (hosts create it early, see
        /// SWConfigDataSharedLib.Config.LoadSettingsSync.Init).
        /// </summary>
        public static Settings Default
        {
            get
            {
                lock (s_Mutex)
                {
                    if (s_Default == null)
                    {
                        s_Default = new Settings();
                    }
                    return s_Default;
                }
            }
        }

        private Settings()
        {
            var section = ConfigurationManager.GetSection(SectionName) as ClientSettingsSection;
            Culture = Read(section, "Culture");
        }

        /// <summary>Culture of the product's texts (e.g. "de-DE"); empty: the user interface culture.</summary>
        public string Culture { get; private set; }

        private static string Read(ClientSettingsSection section, string name)
        {
            SettingElement setting = section == null ? null : section.Settings.Get(name);
            if (setting == null || setting.Value == null || setting.Value.ValueXml == null)
                return string.Empty;
            return setting.Value.ValueXml.InnerText.Trim();
        }
    }
}

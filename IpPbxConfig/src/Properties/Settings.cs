using System.Configuration;

namespace IpPbxConfig.Properties
{
    /// <summary>
    /// The program's application settings (section applicationSettings/IpPbxConfig.Properties.Settings of
    /// IpPbxConfig.exe.config; the defaults stand where the file holds none): the event log that /c writes its
    /// outcome to and the two messages, {0} the configuration file, {1} the trace file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Application")]
        public string EventlogName
        {
            get { return (string)this["EventlogName"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Configuration file '{0}' executed.")]
        public string EventlogSuccessMessage
        {
            get { return (string)this["EventlogSuccessMessage"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Configuration file '{0}' failed. Trace file: '{1}'.")]
        public string EventlogFailureMessage
        {
            get { return (string)this["EventlogFailureMessage"]; }
        }
    }
}

namespace EWSAccess.Properties
{
    /// <summary>
    /// The settings of Settings.settings, written as its generator writes them (no generator runs in
    /// this build). The values come from the applicationSettings section of the host's configuration
    /// file, else the defaults below. EwsUrl is a format string: {0} is the server given to LogOn.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://{0}/EWS/Exchange.asmx")]
        public string EwsUrl
        {
            get
            {
                return ((string)(this["EwsUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AcceptInvalidEWSCertificate
        {
            get
            {
                return ((bool)(this["AcceptInvalidEWSCertificate"]));
            }
        }
    }
}

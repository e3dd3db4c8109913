namespace IpPbx.Client.ClMgr.Properties {
    
    
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.7.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static readonly global::NLog.Logger Trace = global::NLog.LogManager.GetCurrentClassLogger();

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        private global::System.Configuration.SettingElementCollection settings;
		
		internal Settings() {
		  LoadFromAssemblyConfig();
		}

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
		
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Velvodex")]
        public string OEMName {
            get {
                return ((string)(this["OEMName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VelvodexIt!")]
        public string ProductName {
            get {
                return ((string)(this["ProductName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VelvodexPhones / VelvodexIt!")]
        public string DefaultDeviceName {
            get {
                return ((string)(this["DefaultDeviceName"]));
            }
        }

        internal string Get(string key)
        {
            var returnValue = string.Empty;

            if (settings != null && settings.Count > 0)
            {
                foreach (global::System.Configuration.SettingElement setting in settings)
                {
                    if (key == setting.Name)
                    {
                        var value = setting.Value.ValueXml.InnerText;
                        if (!string.IsNullOrEmpty(value))
                            returnValue = value;
                    }
                }
            }

            if (string.IsNullOrEmpty(returnValue))
            {
                if (this[key] is string value)
                    returnValue = value;
            }

            return returnValue;
        }

        private void LoadFromAssemblyConfig()
        {
            try
            {
                string applicationPath = global::System.Reflection.Assembly.GetExecutingAssembly().Location;
                string settingName = string.Format("{0}.Properties.Settings", global::System.IO.Path.GetFileNameWithoutExtension(applicationPath));
                global::System.Configuration.Configuration config = global::System.Configuration.ConfigurationManager.OpenExeConfiguration(applicationPath);

                if (!config.HasFile)
                    return;

                global::System.Configuration.ConfigurationSectionGroup sectionGroup = config.GetSectionGroup("applicationSettings");
                if (sectionGroup == null)
                    return;

                if (sectionGroup.Sections[settingName] is global::System.Configuration.ClientSettingsSection settingsSections)
                    settings = settingsSections.Settings;
            }
            catch (global::System.ArgumentNullException exc1)
            {
                Trace.Error(exc1.Message);
            }
            catch (global::System.Configuration.ConfigurationErrorsException exc2)
            {
                Trace.Error(exc2.Message);
            }
        }



    }
}

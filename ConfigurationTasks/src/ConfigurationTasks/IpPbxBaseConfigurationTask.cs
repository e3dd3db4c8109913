/*
 * Base class for the IpPbx configuration tasks. It provides a lazily fetched utility task, flags
 * worked out from the Container and ServerMode parameters, the resource culture set on load, an
 * in-memory helper for editing app config settings, and a dispose guard.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using IpPbxConfigurationEngine;
using ConfigurationTasks.Properties;

namespace ConfigurationTasks
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public abstract class IpPbxBaseConfigurationTask : BaseConfigurationTask
    {
        /// <summary>
        /// Set only after a successful lookup. A failed lookup returns null, and the next access
        /// tries again and logs again.
        /// </summary>
        UtilityMethodsTask utilityMethods;

        public UtilityMethodsTask UtilityMethods
        {
            get
            {
                if (utilityMethods == null)
                {
                    utilityMethods = Engine.GetTask("UtilityMethodsTask") as UtilityMethodsTask;
                    if (utilityMethods == null)
                        LogMessage(System.Diagnostics.TraceEventType.Error, "UtilityMethodsTask not found.");
                }
                return utilityMethods;
            }
        }

		private bool alreadyDisposed = false;

		protected bool IsContainerInstallation
		{
		    get
		    {
		        // Counts only when the parameter's text is exactly lowercase true; the comparison
		        // is case-sensitive.
		        return IsParameterPresent("ContainerInstallation", true)
		               && (Parameters["ContainerInstallation"].ToString() == "true");
		    }
		}

	    protected bool IsPowerCloudMode
	    {
	        get 
	        { 
	            // Matches Cloud in any letter case.
	            return IsParameterPresent("ServerMode", true)
                    && String.Compare("Cloud", (string)Parameters["ServerMode"], StringComparison.OrdinalIgnoreCase) == 0;
	        }
	    }

        public override void OnLoad()
        {
            // Resource strings use the culture named by the Culture parameter; CultureInfo throws
            // when the name is not a known culture.
            Resources.Culture = new CultureInfo((string)Parameters["Culture"]);
        }

        public override bool ValidateParameter()
        {
            return true;
        }

        /// <summary>
        /// Sets the specified webservice lib setting (ipAdress, etc.) from a config file
        /// </summary>
        /// <param name="filename"> </param>
        /// <param name="xmlFile"> </param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
		protected bool SetWebServiceLibSetting(string filename, XDocument xmlFile, string name, string value)
		{
            // Takes the first setting element under this path whose Name attribute matches name in
            // any case. Only xmlFile in memory is changed, and filename appears only in the log
            // message. The method returns false when either the setting or its value child is
            // missing.
            var setting = (
                    from x in xmlFile.Elements("configuration").Elements("applicationSettings").Elements("RenviLix.Properties.Settings").Elements("setting").Attributes()
                    where string.Compare(x.Name.LocalName, "Name", StringComparison.OrdinalIgnoreCase) == 0
                    && string.Compare(x.Value, name, StringComparison.OrdinalIgnoreCase) == 0
                    select x.Parent
                ).FirstOrDefault();
            XElement elem = setting?.Elements("value").FirstOrDefault();
			if (elem != null)
			{
				elem.SetValue(value);
				return true;
			}
			// error
			LogMessage(System.Diagnostics.TraceEventType.Error, "EditAppConfigFile '{0}':  '{1}' setting set to '{2}' failed", filename, name, value);
			return false;
		}

        protected override void Dispose(bool disposing)
        {
            // Makes further Dispose calls do nothing. The utility task is disposed only if it was
            // fetched.
            if (alreadyDisposed) return;

            if (disposing)
            {
                utilityMethods?.Dispose();
            }

            base.Dispose(disposing);

            alreadyDisposed = true;
        }

    }
}

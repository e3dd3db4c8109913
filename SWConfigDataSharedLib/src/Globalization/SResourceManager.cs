using System.Configuration;
using System.Globalization;

namespace SWConfigDataSharedLib.Globalization
{
    /// <summary>
    /// Localized texts of the product. No translated texts are shipped, so a resource's text is its name.
    /// </summary>
    public static partial class SResourceManager
    {
        /// <summary>appSettings key of the product's culture (e.g. "de-DE").</summary>
        public const string CultureSetting = "Culture";

        public static string Localize(SStringResources resource)
        {
            return Localize(resource.ToString());
        }

        public static string Localize(string resourceName)
        {
            return resourceName ?? string.Empty;
        }

        /// <summary>The product's culture: the appSettings value "Culture", else the UI culture.</summary>
        public static CultureInfo Culture()
        {
            string name = null;
            try
            {
                name = ConfigurationManager.AppSettings[CultureSetting];
            }
            catch (ConfigurationErrorsException)
            {
            }
            return string.IsNullOrEmpty(name) ? CultureInfo.CurrentUICulture : new CultureInfo(name);
        }
    }
}

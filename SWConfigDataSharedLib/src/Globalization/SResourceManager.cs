using System.Configuration;
using System.Globalization;

namespace SWConfigDataSharedLib.Globalization
{
    /// <summary>
    /// Localized texts of the product. No translated texts are shipped, so a resource's text is its name.
    /// </summary>
    public static partial class SResourceManager
    {

        public static string Localize(SStringResources resource)
        {
            return Localize(resource.ToString());
        }

        public static string Localize(string resourceName)
        {
            return resourceName ?? string.Empty;
        }

        /// <summary>
        /// The product's culture: the setting "Culture" of the library's settings section, else
        /// the UI culture.
        /// </summary>
        public static CultureInfo Culture()
        {
            string name = null;
            try
            {
                name = SWConfigDataSharedLib.Properties.Settings.Default.Culture;
            }
            catch (ConfigurationErrorsException)
            {
            }
            return string.IsNullOrEmpty(name) ? CultureInfo.CurrentUICulture : new CultureInfo(name);
        }
    }
}

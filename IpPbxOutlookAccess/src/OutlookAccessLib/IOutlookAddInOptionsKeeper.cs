/*
 * Exposes the Outlook add-in options through a single read-only Config property.
 */
using IpPbx.Client.Plugin.Outlook.RegistrySettings;

namespace OutlookAccessLib
{
    public interface IOutlookAddInOptionsKeeper
    {
        #region properties
        OutlookAddinOptions Config { get; }
        #endregion
    }
}

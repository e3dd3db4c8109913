// The product's client library (SWConfigDataClientLib), missing from the repository: types of the admin
// facade's messages, written from the callers in ConfigurationTasks.
namespace SWConfigDataClientLib.WSAdminFacade
{
    /// <summary>How a licence is limited (the store's numbering, as LanvaNex's SCl4LicenseLimitType).</summary>
    public enum SCl4LicenseLimitType : uint
    {
        LIMITATIONTYPE_EXPIRATIONDATE = 2,
    }

    /// <summary>A change of the configuration a check found (NONE: no change).</summary>
    public enum KindOfChange
    {
        NONE = 0,
    }
}

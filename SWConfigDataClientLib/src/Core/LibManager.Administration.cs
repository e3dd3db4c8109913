// The product's client library (SWConfigDataClientLib), missing from the repository: the proxies of the
// store's administration (locations, access profiles, internal numbers, the admin and fax admin facades).
using SWConfigDataClientLib.Proxies.AccessProfiles;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies.FaxAdmin;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.Locations;

namespace SWConfigDataClientLib
{
    public partial class LibManager
    {
        public LocationEnum GetLocationEnum() { return new LocationEnum(this); }
        public AccessProfileEnum GetAccessProfileEnum() { return new AccessProfileEnum(this); }
        public InternalNumberEnum GetInternalNumberEnum() { return new InternalNumberEnum(this); }
        public AdminFacade GetAdminFacade() { return new AdminFacade(this); }
        public FaxAdminFacade GetFaxAdminFacade() { return new FaxAdminFacade(this); }
    }
}

// The product's client library (SWConfigDataClientLib), missing from the repository: the proxies of the
// store's administration (internal numbers, the admin and fax admin facades).
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies.FaxAdmin;
using SWConfigDataClientLib.Proxies.InternalNumbers;

namespace SWConfigDataClientLib
{
    public partial class LibManager
    {
        public InternalNumberEnum GetInternalNumberEnum() { return new InternalNumberEnum(this); }
        public AdminFacade GetAdminFacade() { return new AdminFacade(this); }
        public FaxAdminFacade GetFaxAdminFacade() { return new FaxAdminFacade(this); }
    }
}

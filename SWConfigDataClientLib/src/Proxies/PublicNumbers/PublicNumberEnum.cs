// The product's client library (SWConfigDataClientLib), missing from the repository: the public
// numbers of the store over RenviLix's IPublicNumberEnum. DirectoryHelper hands the proxy on and calls none of it.
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.PublicNumbers
{
    /// <summary>The public numbers of the store.</summary>
    public class PublicNumberEnum : SProxyObject<IPublicNumberEnum>
    {
        internal PublicNumberEnum(LibManager libManager) : base(libManager)
        {
        }
    }
}

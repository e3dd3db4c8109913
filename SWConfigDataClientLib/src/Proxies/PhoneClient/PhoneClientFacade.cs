// The product's client library (SWConfigDataClientLib), missing from the repository: the phone client
// facade of the store over RenviLix's IPhoneClientFacade, written from the callers in DirectoryHelper.
using System.Linq;
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.PhoneClient
{
    /// <summary>The store's phone client facade.</summary>
    public class PhoneClientFacade : SProxyObject<IPhoneClientFacade>
    {
        internal PhoneClientFacade(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>Sets the mobile identification numbers of a user.</summary>
        public void SetUserMINs(int userID, SStringList mins)
        {
            Call(c => c.SetUserMINs(userID, mins.ToArray()));
        }
    }
}

using System.Security.Cryptography;
using IpPbx.Web.Controller.Helper;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix
{
    /// <summary>
    /// Holds no state or behaviour; construction has no side effects.
    /// </summary>
    internal class ChangedDataDataContext
    {
        public ChangedDataDataContext()
        {
        }
    }
}

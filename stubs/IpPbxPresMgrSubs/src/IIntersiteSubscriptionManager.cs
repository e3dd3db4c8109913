// Stands in for the interop assembly of the telephony server's type library (IpPbxPresMgrSubs):
// the telephony server's inter-site subscription manager handed to IPresenceManager.Init. The
// presence manager writes its trace lines through it. Written from the callers in IpPbxPresMgr.
using System.Runtime.InteropServices;

namespace IpPbxPresMgrSubs
{
    [ComVisible(true), Guid("5e0b2d41-7c1a-4b7e-9a59-1c2f0c7d9a02"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIntersiteSubscriptionManager
    {
        /// <summary>Writes a trace line in the telephony server's trace.</summary>
        void TraceString(string strModule, string strText);
    }
}

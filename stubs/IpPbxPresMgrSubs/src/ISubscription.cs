// Stands in for the interop assembly of the telephony server's type library (IpPbxPresMgrSubs):
// the subscription object the telephony server hands to the presence manager. The presence manager
// calls it back with state changes and when it ends the subscription. Written from the callers in
// IpPbxPresMgr.
using System.Runtime.InteropServices;

namespace IpPbxPresMgrSubs
{
    [ComVisible(true), Guid("5e0b2d41-7c1a-4b7e-9a59-1c2f0c7d9a01"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISubscription
    {
        /// <summary>Sends the watched user's new state (a RichUserState value).</summary>
        void Notify(int status);

        /// <summary>Sends the watched user's new state as a plain value.</summary>
        void NotifyStatusValue(int status);

        /// <summary>The id the presence manager gave this subscription (SetPresMgrReferenceID).</summary>
        long GetPresMgrReferenceID();

        void SetPresMgrReferenceID(long lPresMgrReferenceID);

        /// <summary>Writes a trace line in the telephony server's trace.</summary>
        void TraceString(string strModule, string strText);

        /// <summary>The presence manager ended the subscription.</summary>
        void UnSubscribeByNotifier();

        /// <summary>The presence manager ended the subscription for the given reason (EUnsubscribeReason).</summary>
        void UnSubscribeByNotifierWithReason(int reason);
    }
}

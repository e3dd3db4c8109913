/*
 * Lists reasons for ending a subscription, with Unknown as the zero default.
 */
namespace IpPbxPresMgr.PresentityManagement
{
    internal enum EUnsubscribeReason
    {
        Unknown = 0,
        PresentityContextNotFound,
        Shutdown,
        NoRequiredRelationFound,
        SubbscriberHasNoDevices
    }
}

/*
 * Declares the COM-visible contract for managing presence subscriptions. It covers subscribing by
 * user ID or by name or number, intersite sync and presence subscriptions, resubscribing,
 * unsubscribing one or all, and receiving presence publications for a user's device. Every
 * subscription object is passed as an IDispatch pointer, and the same object is later handed to
 * ReSubscribe or UnSubscribe.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxPresMgr
{
    /// <summary>
    /// COM callers bind by this GUID, so it and the member order must stay stable.
    /// </summary>
    [ComVisible(true),
    Guid("f8e555be-4c00-11d3-80bc-00105a653379")]
    public interface ISiteSubscriptionManager
    {
        void SubscribeByUserID(int  iSubscriberUserID, int  iUserID, [MarshalAs(UnmanagedType.IDispatch)]object cSubscriptionDisp, int  iTimeoutInSeconds, bool bIgnoreStatusRelation);

        /// <summary>
        /// The user ID that the name or number resolves to comes back through the out parameter.
        /// </summary>
        void SubscribeByNameOrNumber(int  iSubscriberUserID, string  sNumberOrName, [MarshalAs(UnmanagedType.IDispatch)]object cSubscriptionDisp, int  iTimeoutInSeconds, bool bIgnoreStatusRelation, out int  iSubscribedUserID);

        void SubscribeIntersiteSyncData(string  sSourceHost, [MarshalAs(UnmanagedType.IDispatch)]object cSubscriptionDisp, int  iTimeoutInSeconds);

        void SubscribeIntersitePresence(Guid gAddressedSiteID, string  sAddressedHost, string  sSourceHost,
            [MarshalAs(UnmanagedType.IDispatch)]object cIntersiteSubscriptionDisp, int  iTimeoutInSeconds);

        void ReSubscribe([MarshalAs(UnmanagedType.IDispatch)]object cSubscriptionDisp);

        void ReSubscribeIntersite([MarshalAs(UnmanagedType.IDispatch)]object cIntersiteSubscriptionDisp);

        void UnSubscribe([MarshalAs(UnmanagedType.IDispatch)]object cSubscriptionDisp);

        void ReceivePresencePublication(int  iUserID, uint uiDeviceID, string  sPresencePublicationDocument);

        void UnSubscribeAll();

        /// <summary>
        /// Unlike SubscribeByNameOrNumber, it reports the subscribed target as an entity type, a
        /// site ID and an entity ID.
        /// </summary>
        void SubscribeByNameOrNumber2(int iSubscriberUserID, string sNumberOrName, [MarshalAs(UnmanagedType.IDispatch)] object cSubscriptionDisp, int iTimeoutInSeconds,
            bool bIgnoreStatusRelation, bool bSignalAlertingState, out int iSubscribedEntityType, out int iSubscribedSiteID, out int iSubscribedEntityID);

        void SubscribeByUserID2(int iSubscriberUserID, int iUserID, [MarshalAs(UnmanagedType.IDispatch)] object cSubscriptionDisp, int iTimeoutInSeconds,
        bool bIgnoreStatusRelation, bool bSignalAlertingState);
    }
}

using System;
using IpPbxCDSSharedServiceLib.CommonModules;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.Server.SyncManager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// One client's interest in changes of one kind, as ChangeManager keeps it: by type and by
    /// subscriber. The ID is new for every subscription and is what the client gets back, so it can
    /// remove the subscription and match the notices it receives to it.
    /// </summary>
    internal class Subscription
    {
        /// <summary>
        /// userID 0 subscribes for all users: UserID stays null, and phone book notices then go to
        /// this subscription unfiltered. An EntityID of 0 means every entity of the type.
        /// </summary>
        internal Subscription(SubscriptionType eType, int userID, Guid subscriberID, ICDSFacadeCallback callback, int entityID)
        {
            ID = Guid.NewGuid();
            SubsType = eType;
            SubscriberID = subscriberID;
            Callback = callback;
            EntityID = entityID;
            if (userID != 0)
            {
                UserID = new QualilifiedEntityID(SyncManager.iSideID, userID, QualilifiedEntityType.User);
            }
        }

        internal Guid ID { get; private set; }

        internal SubscriptionType SubsType { get; private set; }

        internal Guid SubscriberID { get; private set; }

        /// <summary>
        /// The local user the subscription was made for, or null for a subscription for all users.
        /// </summary>
        internal QualilifiedEntityID UserID { get; private set; }

        internal int EntityID { get; private set; }

        internal ICDSFacadeCallback Callback { get; private set; }
    }
}

using System;
using System.ServiceModel;
using System.Net.Security;

namespace RenviLix.ChangeManagement.Interfaces
{
    /// <summary>
    /// Duplex service contract. Clients must implement the callback interface to subscribe.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None, CallbackContract = typeof(ICDSFacadeCallback))]
    public interface ICallbackFacade
    {
        /// <summary>
        /// Stay with this method, as long as you implement it to request an
        /// answer (IsOneway == false).
        /// Otherwise an interface call from the server to the (disconnected)
        /// client will cause a timeout exception on the server, when passing
        /// a data member with the proper name format IpPbxUpdateServer.XXXX.
        /// </summary>
        [OperationContract]
        void Ping();

        /// <summary>
        /// Returns a GUID that identifies the subscription. UnSubscribe needs the same type and
        /// GUID to remove it.
        /// </summary>
        [OperationContract]
        Guid Subscribe(Guid SubscriberID, SubscriptionType Type, Int32 ID);

        /// <summary>
        /// Same as Subscribe, but also binds the subscription to a user ID.
        /// </summary>
        [OperationContract]
        Guid UserSubscribe(int userID, Guid subscriberID, SubscriptionType type, Int32 id);

        [OperationContract]
        void UnSubscribe(SubscriptionType Type, Guid gID);

        /// <summary>
        /// Removes every subscription held by one subscriber ID.
        /// </summary>
        [OperationContract]
        void UnSubscribeAll(Guid SubscriberID);

        [OperationContract]
        void SubscribeForServerControl(bool value);
    }
}

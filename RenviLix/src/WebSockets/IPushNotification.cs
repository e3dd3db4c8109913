/*
 * WCF contract that accepts a message with any action as a one-way call and names
 * IPushNotificationCallback as its duplex callback.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace RenviLix.WebSockets
{
    [ServiceContract(CallbackContract = typeof(IPushNotificationCallback))]
    public interface IPushNotification
    {
        [OperationContract(IsOneWay = true,Action="*")]
        void Receive(Message message);
    }
}

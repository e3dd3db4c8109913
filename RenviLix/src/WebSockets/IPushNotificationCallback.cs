/*
 * Callback contract the service uses to push one-way raw messages with any action back to the
 * client.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace RenviLix.WebSockets
{
    [ServiceContract]
    public interface IPushNotificationCallback
    {
        [OperationContract(IsOneWay = true,Action="*")]
        void Send(Message message);
    }
}

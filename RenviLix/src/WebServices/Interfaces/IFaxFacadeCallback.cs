/*
 * Declares the operations a fax service calls back on its clients: a two-way ping and three
 * one-way notifications about jobs, channels and settings.
 */
namespace RenviLix.WebServices.Interfaces
{
    using System;
    using System.ServiceModel;
    using System.Net.Security;

    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IFaxFacadeCallback
    {
        [OperationContract]
        void PingCallback ();
        /// <summary>
        /// With IsOneWay the service gets no reply and does not wait for the client to handle the
        /// call; PingCallback alone is request-reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ControlFaxJob(Int32 dwJobID, UInt32 dwAction, string strReason);
        [OperationContract(IsOneWay = true)]
        void ControlFaxChannel(Int32 dwChannelID, UInt32 dwAction, string strReason);
        [OperationContract(IsOneWay = true)]
        void SettingChangeNotification(Int32 dwItemID, UInt32 dwSettingId);
    }
}

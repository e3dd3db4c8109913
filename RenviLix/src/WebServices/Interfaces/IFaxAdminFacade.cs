/*
 * Declares the WCF contract for fax administration. It combines the common ping, version, user,
 * role and timeout operations with two calls, one that acts on a fax channel and one that names a
 * fax server whose settings changed.
 */
namespace RenviLix.WebServices.Interfaces
{
    using System;
    using System.ServiceModel;

    using SWConfigDataSharedLib.Exceptions;
    using System.Net.Security;
    using LanvaNex.Datamanager;

    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IFaxAdminFacade
    {
        /// <summary>
        /// Ping declares no fault contract, so TException details are not among its declared
        /// faults, unlike the other operations.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(BuildInRoles role);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        /// <summary>
        /// Action is a raw uint, so this contract itself sets no range or meaning for it; Reason
        /// travels alongside it as text.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ControlFaxChannel(int ChannelID, uint Action, string Reason);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void NotifyFaxServerSettings(int iFaxServerID);

    }
}

/*
 * Declares the WCF contract used by fax clients. Beside the shared ping, version, user, role and
 * timeout operations, it lists fax numbers, reads and writes per-user local settings, and reports
 * the IFB configuration and whether the IP PBX server is active.
 */
namespace RenviLix.WebServices.Interfaces
{
    using System;
    using System.ServiceModel;

    using RenviLix.Transport;
    using RenviLix.Transport.FaxClient;
    using SWConfigDataSharedLib.Exceptions;
    using System.Net.Security;
    using LanvaNex.Datamanager;

    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IFaxClientFacade
    {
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

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetFaxNumbers();

        /// <summary>
        /// Returns the whole local settings collection, whereas the next two operations select one
        /// entry by user id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxClientLocalConfigEnum GetLocalSettingsEnum();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry GetLocalSettings(int UserID);

        /// <summary>
        /// Follows the Try pattern: the bool reports whether an entry was found, and WCF carries
        /// the out entry back in the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool TryGetLocalSettings(int UserID, out TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry entry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetLocalSettings(int UserID, TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry entry);
        /// <summary>
        /// Returns four values only through out parameters, all carried back in the reply, and has
        /// no return value of its own.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]

        void GetIFBConfig(out int iType, out bool bIsActive, out string strMaster, out string strStandby);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsIpPbxServerActive();
    }
}

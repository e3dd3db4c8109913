using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net.Security;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;
using RenviLix.Transport.AccessProfiles;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel.None means WCF neither signs nor encrypts these messages, even on a binding
    /// that could, so any binding this contract is exposed on must not require message protection.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IAccessProfileEnum
    {

        /// <summary>
        /// Declares no fault contract, so a server error reaches the client only as a generic
        /// fault.
        /// </summary>
        [OperationContract]
        void Ping();

        /// <summary>
        /// Throws TException
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        /// <summary>
        /// Throws TException.
        /// returns UserID of current user.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// Throws TException.
        /// returns UserID of current user and  UserName.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);

        /// <summary>
        /// checks if version of sw-clients is supported by those WebServices.
        /// throws a TException describing the error or (should not happen) returns nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        /// <summary>
        /// Returns true if user is in the specified role
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(BuildInRoles role);


        /// <summary>
        /// Throws TException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();


        /// <summary>
        /// Throws TException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        /// <summary>
        /// Throws TException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(Guid RowId);



        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// The entry is passed by ref, so the server's copy, after any changes it makes, is sent
        /// back and replaces the caller's copy when the call returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TAccessProfileEnum.TAccessProfileEntry entry, bool validateAndSave);

        /// <summary>
        /// The enum is passed by ref and comes back as the server returns it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TAccessProfileEnum tEnum);

        /// <summary>
        /// The caller's enum is replaced by the server's copy when the call returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TAccessProfileEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TAccessProfileEnum getEnumByID(int ProfileID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TAccessProfileEnum getEnum(TOrderBy[] orderByList);

    }

}

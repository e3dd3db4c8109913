/*
 * Declares the WCF service contract for role records. It holds the shared session and version
 * operations, then the ref-based edit operations and two lookups, one by role ID and one that
 * returns all roles in a caller-chosen order. Every operation except Ping declares TException as
 * its fault type.
 */
using System;
using System.ServiceModel;

using RenviLix.Transport;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.Security;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// Of the contracts in this document, this is the only one that demands EncryptAndSign for
    /// every operation, so it can only run over a binding that supports message signing and
    /// encryption.
    /// </summary>
    [ServiceContract(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign)]
	public interface IRoleEnum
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
        bool HasRole(LanvaNex.Datamanager.BuildInRoles role);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(System.Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// tEntry is passed by ref, so the reply replaces the caller's entry with the service's
        /// version, and validateAndSave is sent as a plain flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TRoleEnum.TRoleEntry tEntry, bool validateAndSave);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TRoleEnum tEnum);
        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TRoleEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TRoleEnum getEnumByID(int RoleID);
        /// <summary>
        /// orderByList has the same TOrderBy type that getOrderByList returns, so the orderings it
        /// offers can be passed in here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TRoleEnum getEnum(TOrderBy[] orderByList);
	}
}

/*
 * Declares a duplex WCF service contract for server-level and user-level work. It covers the login
 * ID and PSK value, deleting jobs, registering or unregistering a fax server by host name, and
 * looking up numbers, users and fax forwarding entries. Because a callback contract is set, the
 * service can call IFaxFacadeCallback on a connected client. Every operation except Ping may fail
 * with a typed TException fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex;
using LanvaNex.Datamanager;
using RenviLix.Transport;
using RenviLix.Transport.FaxJobs;
using RenviLix.Transport.FaxServer;

using IpPbx.Configuration.Model.Info;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// CallbackContract requires a binding that supports duplex, such as NetTcpBinding or
    /// WSDualHttpBinding; on a one-way binding such as BasicHttpBinding, WCF refuses to open the
    /// service.
    /// </summary>
    [ServiceContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None,
                              CallbackContract = typeof(IFaxFacadeCallback))]
    public interface IFaxServerFacade
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        String[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserName(out String UserName);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        bool HasRole(LanvaNex.Datamanager.BuildInRoles role);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        /// <summary>
        /// EncryptAndSign on this operation overrides the contract-level None, so the binding must
        /// provide message or transport protection, or WCF refuses to open the service.
        /// </summary>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContractAttribute(typeof(TException))]
        Guid GetUserLoginID();

        /// <summary>
        /// The returned byte array has the same EncryptAndSign requirement as GetUserLoginID.
        /// </summary>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContractAttribute(typeof(TException))]
        byte[] GetCurrentPSK();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        void DeleteFaxJobs(int[] jobIDs);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        void RegisterFaxServer(String szHost, TFaxServerInfo faxServerInfo);


        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        bool UnregisterFaxServer(String szHost);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetInternalFaxNumberOwnerID(String number);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetNumberOfUserWithFaxNumbers();

        /// <summary>
        /// The return value and all three out values come back in one reply, and the lookup input
        /// is the last parameter.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        TFaxForwardingEnum GetFaxForwardingsForNumber(out int UserID, out string UserName, out string EMail,
                                                      string numberOrName);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetUserIdByUserName(String userName);

        /// <summary>
        /// WCF sends the ICollection as an array on the wire, so a generated client proxy sees an
        /// array unless it is configured to use another collection type.
        /// </summary>
        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        ICollection<IpPbx.Configuration.Model.Info.FaxForwardingEntryInfo> GetFaxForwardingsByUserId(int userId);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int AddFaxForwardingEntry(IpPbx.Configuration.Model.Info.FaxForwardingEntryInfo entryInfo);
        
        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        void DeleteFaxForwardingEntry(int faxForwardingId);

    }
}

/*
 * Declares a WCF service contract that holds only the eight shared identity, version and timeout
 * operations, the same ones every other contract here starts with. Every operation except Ping may
 * fail with a typed TException fault.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;

using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex;
using RenviLix.Transport;
using RenviLix.Transport.FaxJobs;


namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// The default contract name comes from the interface name, so renaming the interface changes
    /// the SOAP actions that existing clients send.
    /// </summary>
    [ServiceContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IFaxPrinterGatewayFacade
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
    }
}

/*
 * Declares the WCF service contract for port management. It reads port enums by bundle type and
 * host or by port ID, reads provider profiles, writes a gateway board configuration, and gets,
 * sets, checks and deletes named per-port parameters. Like the other contracts here, it begins
 * with the shared session and version operations, and every operation except Ping declares
 * TException as its fault type.
 */
using System;
using System.ServiceModel;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;
using RenviLix.Transport;
using RenviLix.Transport.PortManager;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// The contract sets ProtectionLevel None, but GetPortLoginID overrides this with
    /// EncryptAndSign on its own OperationContract. A binding used for this contract must therefore
    /// be able to sign and encrypt that one operation, while the rest may run unprotected.
    /// </summary>
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IPortManagerFacade
    {
        /// <summary>
        /// Ping declares no FaultContract, so its failures are not delivered as typed TException
        /// faults.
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

        [OperationContract]
        [FaultContract(typeof(TException))]
        TValueList[] getValueLists(uint ValueLists);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TPortEnum GetPortEnum(short PortBundleType, string Host);

        /// <summary>
        /// Returns the same TPortEnum type as GetPortEnum, so the two lookups differ only in their
        /// key: a single port ID here, a bundle type and host there.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPortEnum GetPortsByPortID(int PortID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TProviderProfileEnum GetAllProviderProfiles();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TProviderProfileEnum GetProviderProfileByID(string providerID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void WriteBoardConfiguation(string GatewayHostName, TGatewayBoardConfig BoardConfig);

        /// <summary>
        /// Port parameters are addressed by the pair of port ID and parameter name. Each value
        /// type, int or string, has its own getter and setter, and the setters also take a default
        /// value of that same type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetPortParameterStringValue(int iPortID, string strParameterName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetPortParameterIntValue(int iPortID, string strParameterName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetPortParameterIntValue(int iPortID, string strParameterName, int iValue, int iDefaultValue);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetPortParameterStringValue(int iPortID, string strParameterName, string strValue, string strDefaultValue);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void PortParameterDelete(int iPortID, string strParameterName);

        /// <summary>
        /// Returns a plain bool, so a caller can test for a parameter before calling one of the
        /// typed getters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool PortParameterExists(int iPortID, string strParameterName);

        /// <summary>
        /// Diese Methode liefert die Loginkennung für ein Beweglichen Teilnehmer. Anhand dieser 
        /// kann die EndPoint Library eine Leitung zur IpPbxTelefonieServer erstellen.
        /// </summary>
        [OperationContract(ProtectionLevel=System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        Guid GetPortLoginID(int PortID);
    }
}

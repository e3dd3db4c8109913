/*
 * Declares the WCF service contract for server setup: reading and writing the IP address, fax
 * server, TCP and HTTP ports and the Crypted CDS and report database connection strings, checking
 * whether setup mode is enabled, and setting minimum thread counts. Every operation may return a
 * TException to the client as a typed fault.
 */
using System.ServiceModel;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// With ProtectionLevel.None, no operation here asks WCF for message signing or encryption, so
    /// the hosting binding does not need message security for this contract.
    /// </summary>
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface ISetupFacade
    {
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetIPAddress(string ipAddress);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetIPAddress();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetFaxServer(string FaxServer);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetFaxServer();

        /// <summary>
        /// The ushort type limits the port to 0 through 65535 in the contract itself, so a negative
        /// or larger value cannot be sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetTCPPort(ushort TCPPort);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetHTTPPort(ushort HTTPPort);

        [OperationContract]
        [FaultContract(typeof(TException))]
        ushort GetTCPPort();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetCryptedCDSDBConnectionString(string dbConnectionString);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetCryptedCDSDBConnectionString();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetCryptedReportDBConnectionString(string dbConnectionString);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetCryptedReportDBConnectionString();

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool IsSetupModusEnabled();

        /// <summary>
        /// Takes the two thread counts as plain ints; the contract sets no range on them, and the
        /// bool reply is the caller's only result besides a TException fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool SetMinThreads(int workerThreads, int completionPortThreads);
    }
}

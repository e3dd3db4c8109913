/*
 * Declares a WCF service contract for fax job data: reading and saving job lists and entries, job
 * status, locks, several queue and mailbox views, and the fax journal. Each call is a separate
 * request and reply. Every operation except Ping names TException as a typed fault, so a client
 * can catch FaultException<TException> for those calls. The first eight operations appear with the
 * same signatures in every other contract in this folder, so one service class can implement them
 * once for all of these contracts.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.FaxJobs;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel.None means this contract asks for no signing or encryption of its messages,
    /// so any protection depends only on the binding it is hosted on.
    /// </summary>
    [ServiceContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IFaxJobEnum
    {
        /// <summary>
        /// Ping declares no fault contract, so an exception thrown in its implementation reaches
        /// the client as a general FaultException rather than FaultException&lt;TException&gt;.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        String[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// The int result and the out string are both returned in the same reply message.
        /// </summary>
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

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(System.Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.TOrderBy[] getOrderByList();

        /// <summary>
        /// Because entry is passed by ref, WCF sends it to the service and returns the service's
        /// changed copy in the reply, and the proxy writes that copy back into the caller's
        /// variable.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TFaxJobEnum.TFaxJobEntry entry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TFaxJobEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TFaxJobEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxJobStatusEnum getFaxJobStatusEnum();

        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.TValueList[] getValueLists(uint ValueLists);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxJobStatusEnum.TFaxJobStatusEntry getFaxJobStatusEntry(int JobID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void setFaxJobStatusEntry(int JobID, TFaxJobStatusEnum.TFaxJobStatusEntry entry);


        /// <summary>
        /// JobID is plain data in the message, so the contract itself does nothing to stop one
        /// client from changing the lock state of another client's job.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void LockJob(int JobID, bool value);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int UnlockAllJobs();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalNumberofFaxJobs();


        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxJobEnum getEnumByID(int JobID, System.Guid lastDataRowID);

        /// <summary>
        /// Both masks are plain ints, and the contract places no limit on their values, so any
        /// range checking happens in the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxServerQueueViewEnum getFaxServerQueueView(int PriorityMask, int StatusMask);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxAdminJobQueueViewEnum getFaxAdminJobQueueView(int StatusMask, int Top, bool OldestOnTop);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxClientInboxViewEnum getFaxclientInboxView(int StatusMask);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxClientOutboxViewEnum getFaxclientOutboxView(int StatusMask);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxClientArchiveViewEnum getFaxclientArchiveView(int StatusMask);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxPrinterGatewayViewEnum getFaxPrinterGatewayView(int StatusMask, String strGatewayName);

        /// <summary>
        /// Action is a bare uint rather than an enum, so the client and the service must agree on
        /// its values outside this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void ControlFaxJob(int JobID, uint Action, string Reason);

        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.FaxJobs.TFaxJournalEnum getFaxJournal(DateTime LimitDate, int LimitCount);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void addFaxJournalEntry(RenviLix.Transport.FaxJobs.TFaxJournalEnum.TFaxJournalEntry tEntry);

        /// <summary>
        /// Nothing in the parameter type forces UTC: the DataContractSerializer carries the
        /// DateTime Kind, so a local or unspecified value arrives unchanged.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int deleteFaxJournalUpToDate(DateTime LimitDateUTC);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int deleteOldestFaxJournalEntries(int Count);
    }
}

/*
 * Declares the WCF service contract for reporting. It lists reports, resellers and clients, sets
 * reseller e-mail addresses and client deactivation times, reads and sets report periods and the
 * day of report, and creates, resends and generates reports. It also declares maintenance
 * operations for accountings, old reportings and reports without documents. After the shared
 * session and version operations, every operation except Ping declares TException as its fault
 * type.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

using RenviLix.Transport;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.Reporting;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel None covers the whole contract and no operation overrides it.
    /// </summary>
    [ServiceContract(ProtectionLevel=System.Net.Security.ProtectionLevel.None)]
    public interface IReportingFacade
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
        TReportListEnum GetCompleteReportList();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TResellerEnum GetCompleteResellerList();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TClientEnum GetCompleteHSWClientList();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetResellerEMail(System.Guid ResellerID, string EMailAddress);

        /// <summary>
        /// The method returns void; both ends of the period come back only through the two out
        /// DateTime values in the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void GetLastReportPeriod(short ReportType, out System.DateTime PeriodBegin, out System.DateTime PeriodEnd);

        /// <summary>
        /// SetDeactivationTime and RemoveDeactivationTime are keyed by the same ClientID Guid, so a
        /// time set here can be removed through the same ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetDeactivationTime(System.Guid ClientID, System.DateTime deactivationDate, bool processImidiately);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void RemoveDeactivationTime(System.Guid ClientID);

        /// <summary>
        /// ReportType has the same short type as in GetLastReportPeriod, so the PeriodBegin and
        /// PeriodEnd returned there can be passed back into this call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CreateReport(short ReportType, System.Guid Reseller, System.DateTime PeriodBegin, System.DateTime PeriodEnd);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void ResendReport(System.Guid ReportDocId);

        /// <summary>
        /// The contract accepts any int for dayOfMonth; no range is declared here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetDayOfReport(int dayOfMonth);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetDayOfReport();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void GenerateReports(bool bAutomatic);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void CreateMissingAccountings(System.DateTime since, int days);

        /// <summary>
        /// This is the only maintenance operation here that returns data: a collection of strings
        /// sent back in the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<string> RemoveOldReportings();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void RepairReportsWithoutDocuments();
    }
}

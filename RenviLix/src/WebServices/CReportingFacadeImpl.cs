/*
 * A WCF service answers reporting and licensing calls for admin and reporting clients. Each call
 * works on its own DMReportLicensing and DataSetReportLicensing, filling the dataset, editing rows
 * and writing them back, or hands the work to Server.Report and RegistrationManager. Every method
 * except Ping first records the call with SDiagnostics.OnCallReceived, then checks the caller's
 * role through CalleNex, which is skipped only by the version, timeout and user-name helpers. Any
 * exception is traced and rethrown as a FaultException<TException> built by
 * SSoapException.CreateTException, so clients get one fault type. The only shared state is the two
 * static fields at the end of the class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Activation;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Extensions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport.Reporting;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using IpPbxCDSSharedServiceLib.Services;
using IpPbxCDSSharedServiceLib.Security;
using IpPbx.Configuration.Model.Info;
using IpPbx.DCF.Provisioning.Model;
using Status = RenviLix.Server.HSWClient.StatusValue;

namespace RenviLix.WebServices
{
    /// <summary>
    /// One instance serves every client, and ConcurrencyMode.Multiple lets calls run on it at once,
    /// so methods keep all working data in locals and use only the static fields.
    /// IncludeExceptionDetailInFaults sends exception details to the client, and the Int32.MaxValue
    /// item limit lets large report, reseller and client lists serialize.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, MaxItemsInObjectGraph = Int32.MaxValue)]
    public class CReportingFacadeImpl : IReportingFacade
    {
        #region IReportingFacade Members

        /// <summary>
        /// An empty body, with no role check and no diagnostics, lets a client test that the
        /// endpoint answers.
        /// </summary>
        public void Ping()
        {
        }

        /// <summary>
        /// No role is asserted, so a client can learn which admin-client versions are accepted
        /// before it is authorized for anything else.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");

            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", x.Message);
                // The same wrapping ends every catch block: the message is traced, then the
                // exception becomes a TException fault for the client.
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // The Sales role is enough to ask for one's own ID. A failed check throws and
                // leaves through the catch block as a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Sales);

                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", x.Message);
                ClassTrace.TraceException(x);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        /// <summary>
        /// Returns the ID and hands back the name through UserName. Both come from separate
        /// CalleNex lookups for the current caller, in the same order as GetCurrentUserID.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Sales);

                int iUserID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();

                return iUserID;
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", x.Message);
                ClassTrace.TraceException(x);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }


        /// <summary>
        /// Succeeds silently when SServerContext.Current.ClientVersion is a key of the supported
        /// admin-client version dictionary. Otherwise it throws SConfigDataException with the
        /// allowed list and the caller's version. The catch below turns that into a fault too.
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.ClientVersionNotSupported, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        /// <summary>
        /// Probes a role without failing. If the assertion passes the answer is true.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole");

                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                // A refused role check, raised as SSecurityAccessException, means "no" rather than
                // an error. Any other exception still becomes a fault.
                return false;
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");
                // The timeout comes from SCommon and is given this class's trace object for its
                // logging.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public TReportListEnum GetCompleteReportList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCompleteReportList");
                // Read-only list calls are guarded by accessRoles, the Reporter/ReportViewer pair,
                // instead of a single role.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // A fresh data manager and dataset per call keep concurrent callers from sharing
                // rows on the single service instance.
                DMReportLicensing dmReportLicensing = new DMReportLicensing();
                DataSetReportLicensing ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithReportList(ds);

                // The filled dataset is wrapped into the transport enumeration type that goes back
                // to the client.
                return new TReportListEnum(ds);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetCompleteReportList", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public TResellerEnum GetCompleteResellerList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCompleteResellerList");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMReportLicensing dmReportLicensing = new DMReportLicensing();
                DataSetReportLicensing ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithAllResellers(ds);

                return new TResellerEnum(ds);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetCompleteResellerList", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public TClientEnum GetCompleteHSWClientList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetCompleteHSWClientList");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMReportLicensing dmReportLicensing = new DMReportLicensing();
                DataSetReportLicensing ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithAllClients(ds);

                return new TClientEnum(ds);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetCompleteHSWClientList", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public void SetResellerEMail(Guid ResellerID, string EMailAddress)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetResellerEMail");

                // Changing reseller data needs Reporter, stricter than the read-only list calls.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);

                DMReportLicensing dmReportLicensing = new DMReportLicensing();
                DataSetReportLicensing ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithReseller(ds, ResellerID);

                // Exactly one row must come back for the ID. Zero rows, or more than one, is
                // rejected as "Reseller not found" before anything is changed.
                if (ds.Reseller.Rows.Count != 1)
                {
                    throw new SArgumentException("Reseller not found");
                }

                ds.Reseller[0].EMail = EMailAddress;

                // Writes the edited row back. No format check is made on EMailAddress here.
                dmReportLicensing.updateDataSet(ds);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("SetResellerEMail", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        public void GetLastReportPeriod
            (
                short ReportType,
                out DateTime PeriodBegin,
                out DateTime PeriodEnd
            )
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetLastReportPeriod");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var dmReportLicensing = new DMReportLicensing();
                var ds = new DataSetReportLicensing();
                // The short from the wire is cast straight to the data layer's ReportType enum to
                // pick which last report to load.
                dmReportLicensing.fillDataSetWithLastReport(ds, (LanvaNex.Datamanager.ReportType)ReportType);

                // When there is not exactly one last report, both periods come back as
                // SqlDateTime.MinValue, the smallest SQL Server datetime, instead of an error.
                // Callers can test for that value to detect "no report yet".
                if (ds.ReportList.Rows.Count != 1)
                {
                    SqlDateTime minDate = SqlDateTime.MinValue;
                    PeriodBegin = minDate.Value;
                    minDate = SqlDateTime.MinValue;
                    PeriodEnd = minDate.Value;
                    return;
                }

                DataSetReportLicensing.ReportListRow oReport = ds.ReportList[0];

                // The begin and end are copied unchanged from the single ReportListRow.
                PeriodBegin = oReport.PeriodBegin;
                PeriodEnd = oReport.PeriodEnd;

            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetLastReportPeriod", "Failed with {0}", x.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(x));
            }
        }

        public void SetDeactivationTime(Guid ClientID, DateTime deactivationDate, bool processImidiately)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetDeactivationTime");
                ClassTrace.TraceInfo("SetDeactivationTime", "({0},{1},{2})",
                    ClientID,
                    deactivationDate,
                    processImidiately);

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);

                // Only the date part is compared with Config.UTCToday. A deactivationDate of today
                // at 23:00 counts as reached, and tomorrow at 00:00 does not. Final accounting
                // starts here, before the client row is loaded or its status checked.
                if (processImidiately && deactivationDate.Date <= Config.UTCToday)
                {
                    // immediately issuing final accounting
                    RegistrationManager.StartAccounting(ClientID);
                }

                var dmReportLicensing = new DMReportLicensing();
                var ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithClientsByClientID(ds, ClientID);

                // The client must resolve to exactly one row. Missing or duplicate IDs fail before
                // the change log or the row is touched.
                if (ds.Client.Rows.Count != 1)
                {
                    throw new SArgumentException("HSW Client not found.");
                }

                DataSetReportLicensing.ClientRow client = ds.Client[0];

                // A client already in the Deactivated status cannot be given a new deactivation
                // time.
                if (client.Status == (short)Status.Deactivated)
                {
                    throw new SArgumentException("HSW Client already deactivated.");
                }

                // Save change in log
                var log = new DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
                // The change-log entry records the client's server and the requested UTC time. It
                // is written before the row is updated, so it stays even if a later update fails.
                log.AddLogEntry(KindOfChange.ReportingChanged,
                    String.Empty,
                    "Reporting",
                    "",
                    "",
                    String.Format("Server: {0} (Deactivation time [UTC]: {1})", client.Server, deactivationDate.ToString()));
                log.WriteLogEntries();

                // The new date is stored whether or not it lies in the future. A future date is
                // saved and left for later processing.
                client.DeactivationDate = deactivationDate;

                if (processImidiately)
                {
                    // Repeats the date test on the value just assigned, so the status change
                    // follows the same "date part not after UTC today" rule as the accounting
                    // above.
                    if (client.DeactivationDate.Date <= Config.UTCToday)
                    {
                        client.Status = (short)Status.Deactivated;
                        // The data source is replaced by a marker built from the client ID, and
                        // the database name is cleared, so the row no longer points at a live
                        // database.
                        client.DataSource = string.Format("Deactivated({0}", client.ClientID);
                        client.DataBaseName = "";

                        // Saves the deactivated row immediately, before the trace and event-log
                        // entries report the deactivation.
                        dmReportLicensing.updateDataSet(ds);
                        ClassTrace.TraceInfo("SetDeactivationTime", "Client {0} has been deactivated.",
                            client.Name);
                        // Records the reached deactivation date in the Windows event log under the
                        // registration service, naming the client.
                        SEventLog.Log(SEventLog.IpPbxService.RegistrationService,
                            System.Diagnostics.EventLogEntryType.Information,
                            SWConfigDataSharedLib.Globalization.
                                            EventCategoryConfigDataStore.MessageIDs.CS_ClientDeActivationDateReached,
                            client.Name);
                    }
                    else
                    {
                        // A future date with processImidiately set is only traced. The new date is
                        // still saved by the final update below.
                        ClassTrace.TraceInfo("SetDeactivationTime",
                            "Flag processImidiately ist set, but will be ignored because deactivation time not reached");
                    }
                }

                // update no matter if client has been deactivated or not
                dmReportLicensing.updateDataSet(ds);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("SetDeactivationTime", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        /// <summary>
        /// Clears a pending deactivation time. It works only on a single, not-yet-deactivated
        /// client, so it cannot undo a deactivation that has already been processed.
        /// </summary>
        public void RemoveDeactivationTime(Guid ClientID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RemoveDeactivationTime");
                ClassTrace.TraceInfo("RemoveDeactivationTime", "({0})",
                    ClientID);

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);

                var dmReportLicensing = new DMReportLicensing();
                var ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithClientsByClientID(ds, ClientID);

                if (ds.Client.Rows.Count != 1)
                {
                    throw new SArgumentException("HSW Client not found.");
                }

                DataSetReportLicensing.ClientRow client = ds.Client[0];

                if (client.Status == (short)Status.Deactivated)
                {
                    throw new SArgumentException("HSW Client already deactivated.");
                }

                // Sets the column to database null rather than to a sentinel date, then saves.
                client.SetDeactivationDateNull();
                dmReportLicensing.updateDataSet(ds);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("RemoveDeactivationTime", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }


        public void CreateReport(short ReportType, Guid Reseller, DateTime PeriodBegin, DateTime PeriodEnd)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CreateReport");

                // The report type picks both the role and the path. ForwardingManual needs
                // Reporter and produces a manual report. Every other type needs Administrator and
                // produces an automatic report. Only the reseller ID is passed on to
                // Server.Report.
                if (ReportType != (short)LanvaNex.Datamanager.ReportType.ForwardingManual)
                {
                    // Auto, OfficeCopy
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);
                    Server.Report report = new Server.Report();
                    report.GenerateAndSendAutomaticReport(Reseller);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);
                    Server.Report report = new Server.Report();
                    report.GenerateAndSendManualReport(Reseller);
                }
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("CreateReport", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        public void ResendReport(Guid ReportDocId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ResendReport");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);

                Server.Report report = new Server.Report();
                // Server.Report looks up the stored report document by its ID and mails it again.
                // Reporter is required.
                report.ResendReportMail(ReportDocId);
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("ResendReport", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        public void SetDayOfReport(int dayOfMonth)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetDayOfReport");

                // After the Reporter check the only effect is an error-level trace entry. The call
                // returns normally and changes nothing.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);
                
                ClassTrace.TraceError("SetDayOfReport", "Method no longer available");
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("SetDayOfReport", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }


        /// <summary>
        /// Return the date that the reports should be created
        /// </summary>
        /// <returns>last day in month</returns>
        public int GetDayOfReport()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetDayOfReport");
                // ReportViewer is enough to read this value.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ReportViewer);

                var date = DateTime.Today.Last();

                // The result is the Day of whatever date the Last() extension yields for today, so
                // it always lies between 1 and 31.
                return date.Day;
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GetDayOfReport", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        public void GenerateReports(bool bAutomatic)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GenerateReports");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);

                var dmReportLicensing = new DMReportLicensing();
                var ds = new DataSetReportLicensing();
                // Every reseller gets a report. One Server.Report object is reused across the
                // loop, and bAutomatic picks the automatic or manual variant for all of them.
                dmReportLicensing.fillDataSetWithAllResellers(ds);
                var report = new Server.Report();
                foreach (DataSetReportLicensing.ResellerRow reseller in ds.Reseller.Rows)
                {
                    if (bAutomatic == true)
                    {
                        // An exception for one reseller leaves the loop, so resellers after it get
                        // no report in this call.
                        report.GenerateAndSendAutomaticReport(reseller.ResellerID);
                    }
                    else
                    {
                        report.GenerateAndSendManualReport(reseller.ResellerID);
                    }
                }
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("GenerateReports", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }


        public void RepairReportsWithoutDocuments()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RepairReportsWithoutDocuments");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Reporter);

                var dmReportLicensing = new DMReportLicensing();
                var ds = new DataSetReportLicensing();
                dmReportLicensing.fillDataSetWithAllResellers(ds);
                var report = new Server.Report();
                Guid reportToRepair;
                foreach (DataSetReportLicensing.ResellerRow reseller in ds.Reseller.Rows)
                {
                    // RepairInvalidAutomaticReports is called again and again for the same
                    // reseller while it returns true. Each repaired report's ID is traced, and the
                    // loop moves on once it returns false.
                    while (report.RepairInvalidAutomaticReports(reseller.ResellerID, out reportToRepair))
                    {
                        ClassTrace.Trace("RepairReportsWithoutDocuments", "Report repaired! {0}", reportToRepair);
                    }

                }
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("RepairReportsWithoutDocuments", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }


        public void CreateMissingAccountings(DateTime since, int days)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "CreateMissingAccountings");

                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);

                var count = 0;
                // One accounting run per day from since onward, stopping after today or after days
                // runs, whichever comes first. For example, since = today minus 2 and days = 5
                // gives three runs, and days = 2 gives two. A since with a time part later on the
                // same day as today is after DateTime.Today, so today is skipped.
                while (since <= DateTime.Today)
                {
                    RegistrationManager.GenerateAccountings(since);
                    since = since.AddDays(1);
                    count = count + 1;
                    // The check comes after the first run, so days of 0 or less still produces one
                    // run when since is not in the future.
                    if (count >= days)
                    {
                        break;
                    }
                }
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("CreateMissingAccountings", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        public ICollection<string> RemoveOldReportings()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "RemoveOldReportings");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);

                // Collects one line per deleted report, with its ID and generation date, and
                // returns it to the caller as a record of what was removed.
                var reportLog = new List<string>();
                DMReportLicensing dmReportLicensing = new DMReportLicensing();
                DataSetReportLicensing ds = new DataSetReportLicensing();
                // Loads the report list and deletes each row it returns.
                dmReportLicensing.fillDataSetWithReportList(ds);

                foreach (DataSetReportLicensing.ReportListRow report in ds.ReportList)
                {
                    reportLog.Add(string.Format("ID: {0}, Date: {1}", report.ReportID, report.GenerationDate));
                    // A report's documents are deleted before the report itself. If a delete
                    // throws, the reports already removed stay removed and the log is not
                    // returned.
                    dmReportLicensing.DeleteReportDocs(report.ReportID);
                    dmReportLicensing.DeleteReport(report.ReportID);
                }

                // Accountings are deleted only after every listed report and its documents are
                // gone.
                dmReportLicensing.DeleteAccountings();

                return reportLog;
            }
            catch (Exception x)
            {
                ClassTrace.TraceError("RemoveOldReportings", "Failed with {0}", x.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(x));
            }
        }

        #endregion

        #region private data
        /// <summary>
        /// One trace object shared by all calls. It tags this class's entries under the Reporting
        /// module and is also passed to SCommon for its tracing.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.Reporting, typeof(CReportingFacadeImpl));

        /// <summary>
        /// The role set passed as a whole to AssertCallingPrincipalRole by the read-only list and
        /// period calls, so report viewers and reporters can both read reporting data.
        /// </summary>
        private static BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.Reporter, BuildInRoles.ReportViewer };

        #endregion
    }
}

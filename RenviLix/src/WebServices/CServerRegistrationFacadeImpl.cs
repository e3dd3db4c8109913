/*
 * Handles reporting clients that register with this server and later ask for their reporting
 * periods. RegisterClient checks that the server holds a license and rejects a known client ID
 * that points at a different database. It then adds or updates the client row through
 * DMReportLicensing, decides access from the row's status and expiration, and writes event-log
 * entries for the outcome. GetReportingPeriods reads the client's stored periods and appends one
 * open-ended period, so the list runs from the first access onward. Every failure is traced and
 * rethrown as a FaultException carrying a TException.
 */
namespace RenviLix.WebServices
{
    using IpPbx.Configuration.Model.Info;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.ServiceModel;
    using LanvaNex.Datamanager;
    using LanvaNex.Datamanager.ChangeLog;
    using SWConfigDataSharedLib.Config;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Globalization;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.Server;
    using RenviLix.Transport;
    using RenviLix.WebServices.Interfaces;
    using RenviLix.WebServices.WCFUtils;
    using RenviLix.Security;
    using IpPbxCDSSharedServiceLib.Services.WCFUtils;

    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = 0x7fffffff)]
    public class CServerRegistrationFacadeImpl : IServerRegistrationFacade
    {
        // Fields
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.HSWReportingAccounting, typeof(CServerRegistrationFacadeImpl));
        /// <summary>
        /// The same key encrypts the connection string stored for a client and decrypts a stored
        /// one when the old database is tested, so rows written under one key are only readable
        /// with that key.
        /// </summary>
        internal static string key = "CONNECTION_STRING_KEY_PLACEHOLDER";
        private BuildInRoles[] accessRoles = new BuildInRoles[]{ BuildInRoles.HSWServer, BuildInRoles.HSWClient };

        // Methods
        public void TestConnection()
        {
            // Does nothing beyond tracing, so a normal return only shows that the caller reached
            // the service.
            try
            {
                if (CServerRegistrationFacadeImpl.ClassTrace.TraceSwitch.TraceVerbose)
                {
                    CServerRegistrationFacadeImpl.ClassTrace.TraceVerbose("TestConnection", "called from {0}", new object[] { SDiagnostics.ClientIpAddress() });
                }
                CServerRegistrationFacadeImpl.ClassTrace.Function = "TestConnection";
                CServerRegistrationFacadeImpl.ClassTrace.TraceInfo("invoked");
            }
            catch (Exception exception)
            {
                CServerRegistrationFacadeImpl.ClassTrace.TraceError("TestConnection", "Failed with {0}", new object[] { exception.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// Returns the client row's ID, or Guid.Empty when the server has no license. Access is
        /// reported through accessGranted, alongside the reseller ID and the server serial number.
        /// </summary>
        public Guid RegisterClient(Guid KnwonClientID, Guid KnwonResellerClientID, string name, string server, string cryptedConnectionString, out Guid ResellerID, out bool accessGranted, out string ServerSerialNumber)
        {
            CServerRegistrationFacadeImpl.ClassTrace.Function = "RegisterClient";
            try
            {
                if (CServerRegistrationFacadeImpl.ClassTrace.TraceSwitch.TraceVerbose)
                {
                    CServerRegistrationFacadeImpl.ClassTrace.TraceVerbose("RegisterClient", "called from {0}", new object[] { SDiagnostics.ClientIpAddress() });
                }
                DMReportLicensing dmrl = new DMReportLicensing();
                Guid rowID = Guid.Empty;
                // Out values get defaults first so the no-license path can still return normally.
                ResellerID = Guid.Empty;
                ServerSerialNumber = "";
                if (RegistrationManager.AlbinoniLicenseExists)
                {
                    SDBConnection connection = new SDBConnection(cryptedConnectionString);

                    CServerRegistrationFacadeImpl.ClassTrace.TraceInfo("RegisterClient", "({0},{1},{2},{3},{4},{5})", new object[] { KnwonClientID, KnwonResellerClientID, name, server, connection.DBInstance, connection.DBName });

                    DataSetReportLicensing.ClientRow cr = dmrl.GetClient(KnwonClientID);
                    // Only a known client whose stored connection string differs from the new one
                    // is checked. An unknown ID or an identical string goes straight to AddClient.
                    if ((cr != null) && (!cr.ClientConnection.Equals(cryptedConnectionString)))
                    {
                        // Names are lowercased and trimmed before comparing, so "Db " and "db"
                        // count as the same database.
                        if (!cr.DataBaseName.ToLower().Trim().Equals(connection.DBName.ToLower().Trim()))
                        {
                            CServerRegistrationFacadeImpl.ClassTrace.TraceWarning("AddClient", "HSW Client with known ID but different database name can not be registered", new object[0]);
                            // The message text is the marker the catch block matches to log a
                            // registration-failed event.
                            throw new Exception("IX_ClientDataSource");
                        }
                        string errmsg;
                        // Throws only when the instance differs and the old connection still tests
                        // successfully. If the old database is unreachable, the client may move to
                        // the new instance.
                        if (!(cr.DataSource.ToLower().Trim().Equals(connection.DBInstance.ToLower().Trim()) || !SDBConnection.FromCryptedString(key, cr.ClientConnection).TestConnection(false, out errmsg)))
                        {
                            CServerRegistrationFacadeImpl.ClassTrace.TraceWarning("AddClient", "HSW Client with known ID same database name but different database instance can not be registered when the old database is still accessible", new object[0]);
                            throw new Exception("IX_ClientDataSource");
                        }
                    }
                    

                    bool isNew;
                    // Stores the connection re-encrypted with key, plus its instance and database
                    // name. isNew is true only when a row was created, and only then is a
                    // change-log entry written.
                    DataSetReportLicensing.ClientRow reg = dmrl.AddClient(KnwonClientID, KnwonResellerClientID, name, server, connection.ToCryptedString(key), connection.DBInstance, connection.DBName, out isNew);

                    if (isNew)
                    {
                        DMChangeLog changeLog = new DMChangeLog();
                        changeLog.AddLogEntry(KindOfChange.Insert, string.Empty, "Reporting", string.Empty, string.Empty, string.Format("Server: {0} (DBInstance: {1}, DBName: {2})", server, connection.DBInstance, connection.DBName));
                        changeLog.WriteLogEntries();
                    }

                    rowID = reg.ClientID;
                    DataSetReportLicensing ds = (DataSetReportLicensing)reg.Table.DataSet;
                    ResellerID = reg.ResellerID;
                    // Status 3 blocks access outright: an error event is logged and the exception
                    // leaves through the catch as a fault, so no out values reach the caller.
                    if (reg.Status == 3)
                    {
                        CServerRegistrationFacadeImpl.ClassTrace.TraceInfo("RegisterClient", "HSW Client is deactivated.", new object[0]);
                        accessGranted = false;
                        SEventLog.Log(SEventLog.IpPbxService.HSWReportingAccounting, EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.ClientDeactivated, name);
                        throw new SArgumentException("HSW Client is deactivated.");
                    }
                    // An expired row is set to status 1 in memory, which also sends a row that had
                    // status 0 through the registration check below.
                    if (reg.ExpirationDate < DateTime.UtcNow)
                    {
                        reg.Status = 1;
                    }
                    // Status 0 grants access without saving. Any other status is decided by
                    // CheckClientRegistration, and the dataset is then saved, which persists the
                    // status set for an expired row.
                    if (reg.Status == 0)
                    {
                        accessGranted = true;
                    }
                    else
                    {
                        if (RegistrationManager.CheckClientRegistration(reg))
                        {
                            accessGranted = true;
                        }
                        else
                        {
                            accessGranted = false;
                        }
                        dmrl.updateDataSet(ds);
                    }
                    ServerSerialNumber = RegistrationManager.ServerSerialNumber;
                }
                else
                {
                    // Without a license the row ID stays Guid.Empty, and only the warning events
                    // are written.
                    accessGranted = false;
                    SEventLog.Log(SEventLog.IpPbxService.HSWReportingAccounting, EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.LicenseMissing, name);
                    CServerRegistrationFacadeImpl.ClassTrace.TraceError("HSWClient registration failed because of missing License");
                }
                if (accessGranted)
                {
                    SEventLog.Log(SEventLog.IpPbxService.HSWReportingAccounting, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs.ClientRegistred, name);
                }
                else
                {
                    SEventLog.Log(SEventLog.IpPbxService.HSWReportingAccounting, EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.ClientRegistrationFailed, name);
                }
                if (accessGranted)
                {
                    // Access accounting is recorded only for granted registrations, under the
                    // returned row ID.
                    dmrl.AddClientAccessAccounting(rowID);
                }
                return rowID;
            }
            catch (Exception exception)
            {
                // Registrations rejected by the database checks above also get a failure event,
                // because their throw bypasses the normal logging path.
                if (exception.Message.Contains("IX_ClientDataSource"))
                {
                    SEventLog.Log(SEventLog.IpPbxService.HSWReportingAccounting, EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.ClientRegistrationFailed, name);
                }
                if (CServerRegistrationFacadeImpl.ClassTrace.TraceSwitch.TraceVerbose)
                {
                    CServerRegistrationFacadeImpl.ClassTrace.TraceException(exception, true);
                }
                CServerRegistrationFacadeImpl.ClassTrace.TraceError("RegisterClient", "Failed with {0}", new object[] { exception.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        public TReportingPeriod[] GetReportingPeriods(Guid ClientID)
        {
            CServerRegistrationFacadeImpl.ClassTrace.TraceInfo("GetReportingPeriods", "Invoked", new object[0]);
            try
            {
                if (CServerRegistrationFacadeImpl.ClassTrace.TraceSwitch.TraceVerbose)
                {
                    CServerRegistrationFacadeImpl.ClassTrace.TraceVerbose("GetReportingPeriods", "called from {0}", new object[] { SDiagnostics.ClientIpAddress() });
                }
                DMReportLicensing dmReportLicensing = new DMReportLicensing();
                DataSetReportLicensing ds = new DataSetReportLicensing();
                DateTime minimal = SqlDateTime.MinValue.Value;
                dmReportLicensing.fillDataSetWithClientsByClientID(ds, ClientID);
                // Exactly one client row is required. Any other count raises an argument exception
                // that becomes a fault.
                if (ds.Client.Rows.Count == 1)
                {
                    // Periods are loaded starting from the date part of the client's first access,
                    // with the time of day dropped.
                    minimal = ds.Client[0].FirstClientAccess.Date;
                    dmReportLicensing.fillDataSetWithReportPreriodList(ds, ClientID, minimal);
                    // The capacity leaves room for the one open-ended period appended after the
                    // stored ones.
                    List<TReportingPeriod> reportingPeriods = new List<TReportingPeriod>(ds.ReportingPeriods.Rows.Count + 1);
                    foreach (DataSetReportLicensing.ReportingPeriodsRow prow in ds.ReportingPeriods.Rows)
                    {
                        reportingPeriods.Add(new TReportingPeriod(prow));
                    }
                    // The last added element is at index Count-1, so stored periods ending at E1
                    // and E2 get a final period from E2 to SqlDateTime.MaxValue. With no stored
                    // periods, the single period starts at the first-access date.
                    if (ds.ReportingPeriods.Rows.Count > 0)
                    {
                        reportingPeriods.Add(new TReportingPeriod(reportingPeriods[ds.ReportingPeriods.Rows.Count - 1].m_PeriodEnd, SqlDateTime.MaxValue.Value));
                    }
                    else
                    {
                        reportingPeriods.Add(new TReportingPeriod(minimal, SqlDateTime.MaxValue.Value));
                    }
                    return reportingPeriods.ToArray();
                }
                else
                {
                    throw new SArgumentException("Client System. not found");
                }
            }
            catch (Exception exception)
            {
                if (CServerRegistrationFacadeImpl.ClassTrace.TraceSwitch.TraceVerbose)
                {
                    CServerRegistrationFacadeImpl.ClassTrace.TraceException(exception, true);
                }
                CServerRegistrationFacadeImpl.ClassTrace.TraceError("GetReportingPeriods", "Failed with {0}", new object[] { exception.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }


    }
}

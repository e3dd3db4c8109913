/*
 * Reads and writes the licensing tables, every method handing ConnectionString to DMSqlHelper or
 * its own SqlConnection. Reads fill the typed tables of a caller's DataSetReportLicensing.
 * AddReseller and AddClient read one row into a local data set, create it when missing and write
 * it back through updateDataSet. Accounting, report creation and deletes run as direct SQL batches
 * whose Guid keys are generated in code. updateDataSet writes a caller's edited rows, saving
 * ReportList's modified and deleted rows by hand.
 */
using System;
using System.Data;
using LanvaNex.Config;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the reporting database's licensing data (<see cref="DataSetReportLicensing"/>):
    /// resellers, the registered clients (configuration stores) with their accounting, and the
    /// reports with their documents. Written from the callers in the setup (ZenmeDor) and the server
    /// core (RenviLix); the reporting database is the default.
    /// </summary>
    public partial class DMReportLicensing : System.ComponentModel.Component
    {
        /// <summary>The accounting item type of a client's access (table AccountItemType).</summary>
        public const short ClientAccessItemType = 1;
        /// <summary>
        /// Stored with ClientAccessItemType when CheckAccountingItemListConfiguration inserts the
        /// type row.
        /// </summary>
        public const string ClientAccessItemName = "ClientAccess";

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.Datastore, typeof(DMReportLicensing));

        /// <summary>
        /// Set only by the SDBConnection constructor; readonly, so an instance keeps its database
        /// for its lifetime.
        /// </summary>
        private readonly string m_ConnectionString;

        /// <summary>
        /// Leaves m_ConnectionString null, so every call uses the reporting database's configured
        /// string.
        /// </summary>
        public DMReportLicensing()
        {
        }

        public DMReportLicensing(SDBConnection connection)
        {
            // An empty result acts like none: ConnectionString then falls back to the reporting
            // database.
            m_ConnectionString = connection.ConnectionString(false);
        }

        private string ConnectionString
        {
            // Calls DBConfig.getReportDBConnectionString on each use when no own string is set.
            get { return string.IsNullOrEmpty(m_ConnectionString) ? DBConfig.getReportDBConnectionString() : m_ConnectionString; }
        }

        /// <summary>
        /// Shared by fillDataSetWithReportList and fillDataSetWithLastReport; the LEFT JOIN keeps
        /// reports without a matching reseller, with the reseller columns null.
        /// fillDataSetWithLastReport edits this text, so it must start with "SELECT r." and carry
        /// no WHERE of its own.
        /// </summary>
        private const string SelectReportList =
            "SELECT r.ReportID, r.ClientID, s.Name, s.CompanyName, s.EMail, r.ReportType, r.PeriodBegin, r.PeriodEnd, r.GenerationDate," +
            " r.ReversalDate, r.Signature, r.Status FROM Report r LEFT JOIN Reseller s ON s.ResellerID = r.ResellerID";

        /// <summary>Makes sure the accounting item types this manager records are in AccountItemType.</summary>
        public void CheckAccountingItemListConfiguration()
        {
            // The IF NOT EXISTS guard makes repeated calls insert the type only once.
            int added = DMSqlHelper.Execute(ConnectionString,
                "IF NOT EXISTS (SELECT * FROM AccountItemType WHERE AccountItemType = @Type) INSERT INTO AccountItemType (AccountItemType, Name) VALUES (@Type, @Name)",
                DMSqlHelper.P("@Type", ClientAccessItemType), DMSqlHelper.P("@Name", ClientAccessItemName));
            // Math.Max shows a negative result from Execute as 0.
            ClassTrace.TraceInfo("CheckAccountingItemListConfiguration", "{0} accounting item types added", Math.Max(added, 0));
        }

        #region Resellers and clients

        public void fillDataSetWithAllResellers(DataSetReportLicensing ds)
        {
            DMSqlHelper.Fill(ConnectionString, ds.Reseller, "SELECT * FROM Reseller");
        }

        public void fillDataSetWithReseller(DataSetReportLicensing ds, Guid resellerID)
        {
            DMSqlHelper.Fill(ConnectionString, ds.Reseller, "SELECT * FROM Reseller WHERE ResellerID = @ResellerID", DMSqlHelper.P("@ResellerID", resellerID));
        }

        /// <summary>The reseller with that ID, added with the given data when missing.</summary>
        public DataSetReportLicensing.ResellerRow AddReseller(Guid resellerID, string companyName, string eMail, string contactName, string street, string zipCode, string city)
        {
            var ds = new DataSetReportLicensing();
            fillDataSetWithReseller(ds, resellerID);
            // An existing reseller is returned as stored; the passed data is not written to it.
            if (ds.Reseller.Rows.Count > 0)
                return (DataSetReportLicensing.ResellerRow)ds.Reseller.Rows[0];
            // companyName fills the second and third arguments, the second replaced by an empty
            // string when null.
            var row = ds.Reseller.AddResellerRow(resellerID, companyName ?? "", companyName, contactName, street, zipCode, city, eMail);
            // The returned row belongs to this local data set, not to any data set of the caller.
            updateDataSet(ds);
            return row;
        }

        public void fillDataSetWithAllClients(DataSetReportLicensing ds)
        {
            DMSqlHelper.Fill(ConnectionString, ds.Client, "SELECT * FROM Client");
        }

        public void fillDataSetWithClientsByClientID(DataSetReportLicensing ds, Guid clientID)
        {
            DMSqlHelper.Fill(ConnectionString, ds.Client, "SELECT * FROM Client WHERE ClientID = @ClientID", DMSqlHelper.P("@ClientID", clientID));
        }

        public void fillDataSetWithClientsByClientName(DataSetReportLicensing ds, string name)
        {
            DMSqlHelper.Fill(ConnectionString, ds.Client, "SELECT * FROM Client WHERE Name = @Name", DMSqlHelper.P("@Name", name));
        }

        /// <summary>The client with that ID; null when there is none.</summary>
        public DataSetReportLicensing.ClientRow GetClient(Guid clientID)
        {
            var ds = new DataSetReportLicensing();
            fillDataSetWithClientsByClientID(ds, clientID);
            // Only the first row read is returned.
            return ds.Client.Rows.Count == 0 ? null : (DataSetReportLicensing.ClientRow)ds.Client.Rows[0];
        }

        /// <summary>True when a client of that name is registered and not deactivated.</summary>
        public bool TryGetActiveClientByName(string name)
        {
            // Counts instead of fetching: any number of matching rows gives true, and deactivated
            // clients are not counted.
            return Convert.ToInt32(DMSqlHelper.Scalar(ConnectionString,
                "SELECT COUNT(*) FROM Client WHERE Name = @Name AND DeactivationDate IS NULL", DMSqlHelper.P("@Name", name))) > 0;
        }

        /// <summary>
        /// Registers the client, or updates the registration of a known client ID with the new
        /// name, server and connection. isNew tells which.
        /// </summary>
        public DataSetReportLicensing.ClientRow AddClient(Guid clientID, Guid resellerID, string name, string server, string cryptedConnection,
            string dataSource, string dataBaseName, out bool isNew)
        {
            var ds = new DataSetReportLicensing();
            // Guid.Empty skips the lookup, so the client is always new and gets a fresh ID below.
            if (clientID != Guid.Empty)
                fillDataSetWithClientsByClientID(ds, clientID);
            DataSetReportLicensing.ClientRow row;
            // Taken once so a new row's three timestamps are identical, in UTC like the
            // GETUTCDATE() of AddClientAccessAccounting.
            DateTime now = DateTime.UtcNow;
            isNew = ds.Client.Rows.Count == 0;
            if (isNew)
            {
                row = ds.Client.NewClientRow();
                // A given ID not found in the table is kept for the new row; only Guid.Empty draws
                // a new one.
                row.ClientID = clientID == Guid.Empty ? Guid.NewGuid() : clientID;
                row.FirstClientAccess = now;
                row.LastClientAccess = now;
                row.LastClientCheck = now;
                // DateTime.MaxValue, the largest value, so any comparison of the expiry against
                // now stays in the future.
                row.ExpirationDate = DateTime.MaxValue;
                row.Status = 0;
            }
            else
            {
                row = (DataSetReportLicensing.ClientRow)ds.Client.Rows[0];
            }
            // Set for new and existing clients alike, so registering a known ID again moves it to
            // the given reseller, server and connection.
            row.ResellerID = resellerID;
            row.Name = name;
            row.Server = server;
            row.ClientConnection = cryptedConnection;
            row.DataSource = dataSource;
            row.DataBaseName = dataBaseName;
            if (isNew)
                ds.Client.AddClientRow(row);
            // The new row is in state Added and an existing one changed in place, so the write is
            // an insert or an update of that row.
            updateDataSet(ds);
            return row;
        }

        /// <summary>
        /// Records an access of the client (its accounting and the client's last access), now or
        /// for the given day.
        /// </summary>
        public void AddClientAccessAccounting(Guid clientID, DateTime? day = null)
        {
            // One batch sharing one fresh AccountingID: the client's last access, an Accounting
            // row and its single position of Amount 1. With day null, COALESCE falls to
            // GETUTCDATE(), so AccountingTime is the server's UTC now and AccountingDay its date;
            // a day at 15:00 gives that time and that day's date. LastClientAccess is always the
            // server's now, even when day is given. An UPDATE that matches no client does not stop
            // the inserts.
            DMSqlHelper.Execute(ConnectionString,
                "UPDATE Client SET LastClientAccess = GETUTCDATE() WHERE ClientID = @ClientID;" +
                " INSERT INTO Accounting (AccountingID, ClientID, AccountingTime, AccountingDay, Status) VALUES (@AccountingID, @ClientID, COALESCE(@Day, GETUTCDATE()), CAST(COALESCE(@Day, GETUTCDATE()) AS date), @Status);" +
                " INSERT INTO AccountingPosition (AccountingID, AccountingItemType, Amount) VALUES (@AccountingID, @Type, 1)",
                DMSqlHelper.P("@ClientID", clientID), DMSqlHelper.P("@AccountingID", Guid.NewGuid()), DMSqlHelper.P("@Type", ClientAccessItemType),
                DMSqlHelper.P("@Day", day), DMSqlHelper.P("@Status", (short)AccountingStatus.OK));
        }

        public void DeleteAccountings()
        {
            // Removes the accountings of every client and report; positions go before the
            // Accounting rows they name by AccountingID.
            DMSqlHelper.Execute(ConnectionString, "DELETE FROM ReportAccountings; DELETE FROM AccountingPosition; DELETE FROM Accounting");
        }

        /// <summary>One accounting position a client's successful snapshot recorded.</summary>
        public class AccountingSnapshotPosition
        {
            public Guid ClientID;
            /// <summary>
            /// Read with GetInt16, so the column must be a smallint.
            /// </summary>
            public short ItemType;
            /// <summary>Guid.Empty: the item is no feature.</summary>
            public Guid FeatureID;
            /// <summary>null: the item is not part of a feature profile.</summary>
            public string FeatureProfile;
            /// <summary>
            /// 0 when the stored amount is null.
            /// </summary>
            public decimal Amount;
        }

        /// <summary>
        /// The accounting positions of the day's successful snapshots (Accounting.Status 1), by
        /// client.
        /// </summary>
        public System.Collections.Generic.List<AccountingSnapshotPosition> GetAccountingSnapshot(DateTime day)
        {
            var positions = new System.Collections.Generic.List<AccountingSnapshotPosition>();
            // Connection and command are disposed when the block ends, also on an exception while
            // reading.
            using (var connection = new System.Data.SqlClient.SqlConnection(ConnectionString))
            using (var cmd = new System.Data.SqlClient.SqlCommand(
                "SELECT a.ClientID, p.AccountingItemType, p.FeatureID, p.FeatureProfile, p.Amount FROM Accounting a" +
                " INNER JOIN AccountingPosition p ON p.AccountingID = a.AccountingID" +
                " WHERE a.AccountingDay = @Day AND a.Status = 1 ORDER BY a.ClientID", connection))
            {
                // Only the date part is passed, so a day at 15:00 matches the same rows as that
                // day at midnight.
                cmd.Parameters.Add(DMSqlHelper.P("@Day", day.Date));
                connection.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    // Rows arrive ordered by ClientID, so one client's positions are adjacent;
                    // within a client no order is set.
                    while (reader.Read())
                    {
                        // ClientID and AccountingItemType are read without a null check; the other
                        // three columns map null to Guid.Empty, null and 0.
                        positions.Add(new AccountingSnapshotPosition
                        {
                            ClientID = reader.GetGuid(0),
                            ItemType = reader.GetInt16(1),
                            FeatureID = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2),
                            FeatureProfile = reader.IsDBNull(3) ? null : reader.GetString(3),
                            Amount = reader.IsDBNull(4) ? 0 : reader.GetDecimal(4)
                        });
                    }
                }
            }
            // Empty when the day has no accounting of status 1.
            return positions;
        }

        #endregion

        #region Reports

        public void fillDataSetWithReportList(DataSetReportLicensing ds)
        {
            DMSqlHelper.Fill(ConnectionString, ds.ReportList, SelectReportList);
            // Reads every report document, not only those of the listed reports.
            DMSqlHelper.Fill(ConnectionString, ds.ReportDoc, "SELECT * FROM ReportDoc");
        }

        /// <summary>The latest report of that type.</summary>
        public void fillDataSetWithLastReport(DataSetReportLicensing ds, ReportType type)
        {
            // Turns the shared query into TOP 1 ordered by GenerationDate descending: the newest
            // report of that type, or no row. The Replace changes only the query's start because
            // "SELECT r." occurs there once.
            DMSqlHelper.Fill(ConnectionString, ds.ReportList,
                SelectReportList.Replace("SELECT r.", "SELECT TOP 1 r.") + " WHERE r.ReportType = @Type ORDER BY r.GenerationDate DESC",
                DMSqlHelper.P("@Type", (short)type));
        }

        /// <summary>The periods of the reports of the client's reseller that end after from.</summary>
        public void fillDataSetWithReportPreriodList(DataSetReportLicensing ds, Guid clientID, DateTime from)
        {
            // The reseller is found through the client; for an unknown client the subquery gives
            // null, no comparison holds and nothing is read. A report ending exactly at from is
            // left out, as PeriodEnd must be strictly later.
            DMSqlHelper.Fill(ConnectionString, ds.ReportingPeriods,
                "SELECT PeriodBegin, PeriodEnd FROM Report WHERE PeriodEnd > @From AND ResellerID = (SELECT ResellerID FROM Client WHERE ClientID = @ClientID) ORDER BY PeriodBegin",
                DMSqlHelper.P("@ClientID", clientID), DMSqlHelper.P("@From", from));
        }

        /// <summary>Creates a report of the reseller for the period; returns its ID.</summary>
        public Guid CreateReport(Guid resellerID, ReportType type, DateTime periodBegin, DateTime periodEnd)
        {
            // Made here so it can be returned without reading the row back.
            Guid reportID = Guid.NewGuid();
            // GenerationDate is the server's UTC time; ReversalDate and Signature are only set
            // later through updateDataSet.
            DMSqlHelper.Execute(ConnectionString,
                "INSERT INTO Report (ReportID, ResellerID, ReportType, PeriodBegin, PeriodEnd, GenerationDate, Status) VALUES (@ReportID, @ResellerID, @Type, @Begin, @End, GETUTCDATE(), @Status)",
                DMSqlHelper.P("@ReportID", reportID), DMSqlHelper.P("@ResellerID", resellerID), DMSqlHelper.P("@Type", (short)type),
                DMSqlHelper.P("@Begin", periodBegin), DMSqlHelper.P("@End", periodEnd), DMSqlHelper.P("@Status", (short)ReportStatus.New));
            return reportID;
        }

        public void DeleteReport(Guid reportID)
        {
            // The report's accounting links go before the report row; documents are not touched
            // here, so updateDataSet calls DeleteReportDocs first.
            DMSqlHelper.Execute(ConnectionString, "DELETE FROM ReportAccountings WHERE ReportID = @ReportID; DELETE FROM Report WHERE ReportID = @ReportID",
                DMSqlHelper.P("@ReportID", reportID));
        }

        public void DeleteReportDocs(Guid reportID)
        {
            DMSqlHelper.Execute(ConnectionString, "DELETE FROM ReportDoc WHERE ReportID = @ReportID", DMSqlHelper.P("@ReportID", reportID));
        }

        #endregion

        /// <summary>Writes resellers, clients, reports (ReportList to table Report) and report documents.</summary>
        public void updateDataSet(DataSetReportLicensing ds)
        {
            try
            {
                // Resellers are written before clients, so a client whose ResellerID names a
                // reseller added in the same data set finds it.
                DMSqlHelper.Update(ConnectionString,
                    new DMSqlHelper.TableMap(ds.Reseller),
                    new DMSqlHelper.TableMap(ds.Client),
                    new DMSqlHelper.TableMap(ds.ReportDoc));
                // ReportList is a view over Report and Reseller: only the report's own columns change.
                foreach (DataSetReportLicensing.ReportListRow row in ds.ReportList.Select(null, null, DataViewRowState.ModifiedCurrent))
                {
                    // Null columns are tested with the typed Is...Null methods first, because
                    // reading a null column through its typed property throws. Added ReportList
                    // rows are not written; reports are created by CreateReport.
                    DMSqlHelper.Execute(ConnectionString,
                        "UPDATE Report SET ReversalDate = @ReversalDate, Signature = @Signature, Status = @Status WHERE ReportID = @ReportID",
                        DMSqlHelper.P("@ReportID", row.ReportID), DMSqlHelper.P("@ReversalDate", row.IsReversalDateNull() ? (object)null : row.ReversalDate),
                        DMSqlHelper.P("@Signature", row.IsSignatureNull() ? null : row.Signature), DMSqlHelper.P("@Status", row.Status));
                    // Marks the row as written; if a later row fails, earlier rows stay accepted
                    // and the rest stay modified.
                    row.AcceptChanges();
                }
                // Deleted rows expose only their original version, hence the
                // DataRowVersion.Original reads below.
                foreach (DataSetReportLicensing.ReportListRow row in ds.ReportList.Select(null, null, DataViewRowState.Deleted))
                {
                    DeleteReportDocs((Guid)row["ReportID", DataRowVersion.Original]);
                    DeleteReport((Guid)row["ReportID", DataRowVersion.Original]);
                    // Accepting a deleted row removes it from ds.ReportList.
                    row.AcceptChanges();
                }
            }
            catch (Exception e)
            {
                // Every failure reaches the caller as SSystemException with the original as inner
                // exception; statements that ran before it are not undone here.
                throw new SSystemException("Update of the licensing data failed.", e);
            }
        }
    }
}

/*
 * Reads and writes the report database's Report, ReportDoc, Reseller, Client, FeatureList,
 * AccountItemType and Accounting tables through the single SqlConnection created in
 * InitializeComponent. Nearly every public method opens that shared connection, runs one or more
 * parameterized commands, and closes it in a finally block, so calls on one instance must not
 * overlap: Open on a connection that is already open throws. The three AccountingDataReaderRaw*
 * methods differ: they return an open SqlDataReader and leave the connection open, so the caller
 * must read to the end, close the reader and call SqlConnectionClose before using any other
 * method. Missing rows or NULL columns mostly produce sentinels such as an empty string,
 * Guid.Empty or SqlDateTime.MinValue/MaxValue, while GetReportPeriod throws instead.
 */
namespace LanvaNex.Datamanager
{
    using System;
    using System.Security.Cryptography;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Collections;
    using System.Text;

    using SWConfigDataSharedLib.Tracing;
    using SWConfigDataSharedLib.Config;

    /// <summary>
    /// Class serving database access to the report tables.
    /// </summary>
    public partial class DMReport : System.ComponentModel.Component
    {	
        /// <summary>
        /// The data class for information about clients needed for the report.
        /// </summary>
        public class ClientInfo
        {
            /// <summary>
            /// The name of the server the clients belongs to.
            /// </summary>
            public string m_sServer;

            /// <summary>
            /// The date and time of the earliest access of the client.
            /// </summary>
            public DateTime m_scFirstAccess;

            /// <summary>
            /// The date and time of the client's deactivation.
            /// </summary>
            public DateTime m_scDeactivationDate;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="a_sServer">The name of the server the clients belongs to.</param>
            /// <param name="a_scFirstAccess">The date and time of the earliest access.</param>
            /// <param name="a_scDeactivationDate">The date and time of the client's deactivation.</param>
            public ClientInfo(string a_sServer, DateTime a_scFirstAccess, DateTime a_scDeactivationDate)
            {
                // Values are stored as given, without checks. In this class only ClientInfos
                // creates these objects, and it passes UTC-marked times and SqlDateTime.MaxValue
                // as the deactivation date for clients that have none.
                m_sServer           = a_sServer;
                m_scFirstAccess     = a_scFirstAccess;
                m_scDeactivationDate = a_scDeactivationDate;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DMReport()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // InitializeComponent must run first, because it creates the sqlConnection field that
            // is handed to the connection manager by reference; with the order reversed the
            // manager would see the field while it is still null. The query methods below use
            // sqlConnection directly.
            m_cConnectionManager = new ConnectionManager(ref sqlConnection, 
                                                         SDBConnection.ConnectionType.ConnectionTypeUser);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">The object's container.</param>
        public DMReport(System.ComponentModel.IContainer container)
        {
            // Adding the component to the container lets the container dispose it together with
            // the container's other components.
            container.Add(this);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Same wiring as the parameterless constructor, and for the same reason it has to come
            // after InitializeComponent.
            m_cConnectionManager = new ConnectionManager(ref sqlConnection, 
                                                         SDBConnection.ConnectionType.ConnectionTypeUser);
        }

        /*
        // Data
        */

        // Class members
        // =============

        /// <summary>
        /// Tracing context.
        /// </summary>
        private static STraceInfo ms_cTrace = 
                                  new STraceInfo(TraceModules.ModuleDataLibRemoting, 
                                                 typeof(DMReport));

        // Instance members
        // ================

        /// <summary>
        /// Used to give access to the database.
        /// </summary>
        private ConnectionManager m_cConnectionManager;

        /// <summary>
        /// The connection to the report database.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when it exists and managed disposal was
            // requested. The connection is not touched here, because each query method closes it
            // before returning.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Base disposal runs on both the managed and the finalizer path, so Component's own
            // cleanup, such as removal from its site's container and the Disposed event, still
            // happens.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            sqlConnection = new System.Data.SqlClient.SqlConnection();
            sqlConnection.ConnectionString = "Data Source=(local);Initial Catalog=IpPbxReport;Integrated Security=True;Pooling=False";
            sqlConnection.FireInfoMessageEventOnUserErrors = false;
        }

        /// <summary>
        /// The time of the last report up to which clients already received
        /// a report.
        /// </summary>
        /// <returns>A hash table mapping from client Guids (as keys) to accounting times (DateTime as values).</returns>
        public Hashtable LastReportTimes()
        {
            // Builds a map that has every non-NULL ResellerID of the Reseller table as a key.
            // Resellers that never had a billing report map to SqlDateTime.MinValue. The others
            // map to their latest billing PeriodEnd minus one day. Both queries share one opening
            // of the connection.
            ms_cTrace.TraceVerbose("LastReportTimes()");

            // One whole day. For example, a latest PeriodEnd at 23:59:59 on day N becomes 23:59:59
            // on day N-1 in the result.
            TimeSpan scDay = new TimeSpan(1, 0, 0, 0, 0);
            // The table is created inside the try block, and the method returns only after both
            // queries have succeeded, so a returned table is never null.
            Hashtable cTimes = null;

            string sql = "SELECT ResellerID FROM Reseller";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@TYPE", ReportType.ForBilling));

            // The connection string sets Pooling=False, so every Open here creates a fresh
            // physical connection and every Close ends it.
            sqlConnection.Open();
            try
            {
                SqlDataReader reader = cmd.ExecuteReader();
                cTimes = new Hashtable();
                while(reader.Read())
                {
                    // A reseller without any report still appears in the result, with the MinValue
                    // default. Rows whose ResellerID is NULL are skipped because GetGuid would
                    // throw on them.
                    if (!reader.IsDBNull(0))
                        cTimes[reader.GetGuid(0)] = SqlDateTime.MinValue.Value;
                }
                // This reader must be closed before the next ExecuteReader on the same connection.
                // The connection string does not enable multiple active result sets, so a second
                // open reader would throw.
                reader.Close();

                // Read the "last report time to the client" values for those
                // clients that have one.
                sql = "SELECT ResellerID, MAX(PeriodEnd) AS PeriodEnd FROM Report"
                      + " WHERE ReportType = @TYPE GROUP BY ResellerID";
                // The second pass overwrites the MinValue defaults of resellers that have billing
                // reports. A ResellerID that appears in Report but not in Reseller is added as a
                // new key.
                cmd = new SqlCommand(sql, sqlConnection);
                cmd.Parameters.Add(new SqlParameter("@TYPE", ReportType.ForBilling));
                reader = cmd.ExecuteReader();
                // The ordinals are looked up once by column alias, so the loop does not depend on
                // the column order of the SELECT list.
                int resellerIndex = reader.GetOrdinal("ResellerID");
                int timeIndex = reader.GetOrdinal("PeriodEnd");
                while(reader.Read())
                {
                    // A group with a NULL ResellerID, or a NULL maximum period end, keeps whatever
                    // entry already exists, which is the MinValue default or no entry at all.
                    if (reader.IsDBNull(resellerIndex))
                        continue;
                    if (reader.IsDBNull(timeIndex))
                        continue;
                    // The stored value is the latest period end shifted back by exactly scDay.
                    cTimes[reader.GetGuid(resellerIndex)] 
                        = reader.GetDateTime(timeIndex).Subtract(scDay);
                }
                reader.Close();
            }
            finally
            {
                // Closing in finally releases the connection even when a reader throws, so later
                // calls on this instance can open it again.
                sqlConnection.Close();
            }

            return cTimes;
        }

        /// <summary>
        /// Determines the starting time for a new report period.
        /// </summary>
        /// <returns>The new report period's start time.</returns>
        public System.DateTime NewReportPeriodStart(System.Guid a_scResellerId)
        {
            // Picks the start of the next billing period for one reseller in up to two round
            // trips. The first choice is one second after the latest billing PeriodEnd. If there
            // is no billing report, the earliest FirstClientAccess of the reseller's clients is
            // used. If neither exists, the result is SqlDateTime.MinValue.
            ms_cTrace.TraceVerbose("NewReportPeriodStart(" + a_scResellerId.ToString() + ")");

            string commandString = "SELECT MAX(PeriodEnd) FROM Report WHERE"
		                           + " ReportType = @TYPE AND ResellerID = @RESELLERID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            // Only reports of the given reseller with ReportType ForBilling count. Manual or
            // forwarding reports do not move the start.
            cmd.Parameters.Add(new SqlParameter("@RESELLERID", a_scResellerId));
	        cmd.Parameters.Add(new SqlParameter("@TYPE", ReportType.ForBilling));
            sqlConnection.Open();
            object result = null;
            try
            {
                // MAX over no matching rows still returns a single row holding NULL, so
                // ExecuteScalar yields DBNull.Value here rather than null.
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // DBNull from the empty MAX fails this type test and falls through to the client-based
            // fallback below.
            if (result is DateTime)
            {
                // The database values are taken to be UTC. SpecifyKind only relabels the value and
                // does not shift it.
                DateTime scLatestEnd = DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);
                // The new period starts one second after the stored end. For example, a previous
                // end at 23:59:59 gives a new start at 00:00:00 of the following day.
                scLatestEnd = scLatestEnd.AddSeconds(1.0);
                ms_cTrace.TraceVerbose("new report period start time: " + scLatestEnd);
                return scLatestEnd;
            }
            else
            {
                ms_cTrace.TraceVerbose("new report period start time: none until now");
            }

        
            // This fallback runs only when the reseller has no billing report yet. The first
            // period then begins at the earliest first access of any of its clients.
            commandString = "SELECT MIN(FirstClientAccess) FROM Client WHERE ResellerID = @RESELLERID";
            cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@RESELLERID", a_scResellerId));

            // The connection was closed after the first query, so it is opened again for this one.
            sqlConnection.Open();
            result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // A reseller without clients, or one whose clients all have a NULL FirstClientAccess,
            // gives DBNull from MIN and ends in the sentinel branch.
            if (result is DateTime)
            {
                return DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);
            }
            else
            {
                ms_cTrace.TraceWarning("Reseller has no clients => no report start time available.");
                // Callers detect the missing start by comparing the result with
                // SqlDateTime.MinValue.Value.
                return SqlDateTime.MinValue.Value;
            }
        }

        /// <summary>
        /// Gets the recipient address for the ReportDoc identified by
        /// the given id.
        /// </summary>
        /// <param name="a_scReportDocId">Guid that identifies the ReportDoc.</param>
        /// <returns>The email address of the recipient.</returns>
        public string RecipientAddress(Guid a_scReportDocId)
        {
            // Resolves where a report document's mail should go. It reads the Recipient column
            // first. For Recipient.Velvodex it returns an empty string. For any other recipient
            // value it follows the document's ReportID to the reseller's Email through
            // GetProviderEmailAddressByReportId. A null result means no address could be
            // determined.
            ms_cTrace.TraceVerbose("RecipientAddress(" + a_scReportDocId + ")");
            string commandString = "SELECT Recipient FROM ReportDoc"
                                   + " WHERE ReportDocID = @REPORTDOCID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));

            // Each of the two queries in this method opens and closes the connection on its own,
            // because GetProviderEmailAddressByReportId opens the same connection again and would
            // throw if it were still open.
            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // A smallint column arrives boxed as short. A missing ReportDoc row makes
            // ExecuteScalar return null, which goes to the no-recipient branch. A NULL Recipient
            // column arrives as DBNull and reaches the last branch instead.
            if (result is short)
            {
                // "Recipient" is either from enumeration type "Recipient"
                // or NULL.

                Recipient nRecipient = (Recipient)(short)result;
                // Documents meant for Velvodex get an empty address rather than null, so a caller
                // can tell them apart from the failure cases below, which return null.
                if (nRecipient == Recipient.Velvodex)
                {
                    return "";
                }
                else
                {
                    // find ReportID
                    commandString = "SELECT ReportID FROM ReportDoc"
                                    + " WHERE ReportDocID = @REPORTDOCID";
                    // A second query on the same document fetches its ReportID, which links it to
                    // a reseller through the Report table.
                    cmd = new SqlCommand(commandString, sqlConnection);
                    cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));

                    sqlConnection.Open();
                    result = null;
                    try
                    {
                        result = cmd.ExecuteScalar();
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    if (result is Guid)
                    {
                        // This call returns the reseller's Email, or an empty string when there is
                        // none. So for a non-Velvodex document an empty result can also mean the
                        // reseller has no address.
                        return GetProviderEmailAddressByReportId((Guid)result);
                    }
                    else
                    {
                        // This branch covers both a NULL ReportID and a document row that
                        // disappeared between the two queries.
                        ms_cTrace.TraceError("ReportDoc has no ReportID ?!");
                        return null;
                    }
                }
            }
            else if (result == null)
            {
                // ExecuteScalar returns null only when no ReportDoc row has this ID.
                ms_cTrace.TraceWarning("RecipientAddress: report doc has no recipient");
                return null;
            }
            else
            {
                // Reached for DBNull or for any column type other than smallint. The runtime type
                // name goes into the trace to help diagnose the stored data.
                ms_cTrace.TraceError("RecipientAddress: recipient type is "
                                     + (result.GetType().FullName == null ? "<null>" : result.GetType().FullName));
                return null;
            }

        } // RecipientAddress

        /// <summary>
        /// Gets the recipient for the ReportDoc identified by
        /// the given id.
        /// </summary>
        /// <param name="a_scReportDocId">Guid that identifies the ReportDoc.</param>
        /// <returns>The recipient type.</returns>
        public Recipient GetRecipient(Guid a_scReportDocId)
        {
            // Reads only the Recipient column. Unlike RecipientAddress, it never queries the
            // reseller tables and never returns null.
            ms_cTrace.TraceVerbose("GetReportID(" + a_scReportDocId + ")");

            string commandString = "SELECT Recipient FROM ReportDoc"
                                   + " WHERE ReportDocID = @REPORTDOCID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));

            // The connection is opened only around the scalar query and closed in finally, as in
            // the other single-value lookups.
            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // A missing row, NULL, or a non-smallint value all yield Velvodex, so a caller cannot
            // tell an invalid entry from a real Velvodex document.
            if (result is short)
            {
                // The stored smallint is cast straight to the enum. A number outside the defined
                // members passes through as an undefined Recipient value.
                return (Recipient)(short)result;
            }
            else
            {
                // recipient stored in the database is not valid
                // but be "nice" and pretend it was okay
                return Recipient.Velvodex;
            }
        }

        /// <summary>
        /// Gets all mail data for the ReportDoc identified by
        /// the given id.
        /// </summary>
        /// <param name="a_scReportDocId">Guid that identifies the ReportDoc.</param>
        /// <param name="a_rsSubject">Where the mail subject is written to.</param>
        /// <param name="a_rsMailBody">Where the mail body is written to.</param>
        /// <param name="a_raAttachment">Where the mail attachment is written to.</param>
        public void MailData(System.Guid   a_scReportDocId,
                             out string    a_rsSubject, 
                             out string    a_rsMailBody, 
                             out byte[]    a_raAttachment)
        {
            // Fills subject, body and attachment for one document using three scalar queries on a
            // single opening of the connection. Each out value falls back to an empty string or a
            // zero-length array when the row is missing or the column is NULL, so a call that
            // completes never hands back null.
            ms_cTrace.TraceVerbose("MailData(" + a_scReportDocId + ", ...)");

            // Opened once for all three queries. ExecuteScalar closes its internal reader before
            // returning, so the commands can run one after another on this connection.
            sqlConnection.Open();
            try
            {
                // subject
                string commandString = "SELECT MailSubject FROM ReportDoc"
                                       + " WHERE ReportDocID = @REPORTDOCID";
                SqlCommand cmd = new SqlCommand(commandString, 
                                                sqlConnection);
                cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));
                // A missing row gives null and a NULL column gives DBNull; neither is a string, so
                // both lead to the empty subject.
                object result = cmd.ExecuteScalar();
                if (result is string)
                {
                    a_rsSubject = (string)result;
                }
                else
                {
                    a_rsSubject = "";
                }

                // body
                commandString = "SELECT MailBody FROM ReportDoc"
                                + " WHERE ReportDocID = @REPORTDOCID";
                SqlCommand cmdBody = new SqlCommand(commandString, 
                                                    sqlConnection);
                cmdBody.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));
                // The body is read the same way as the subject, with its own command object.
                result = cmdBody.ExecuteScalar();
                if (result is string)
                {
                    a_rsMailBody = (string)result;
                }
                else
                {
                    a_rsMailBody = "";
                }

                // attachment
                commandString = "SELECT MailAttachment FROM ReportDoc"
                    + " WHERE ReportDocID = @REPORTDOCID";
                SqlCommand cmdAttachment = new SqlCommand(commandString, 
                                                          sqlConnection);
                cmdAttachment.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));
                result = cmdAttachment.ExecuteScalar();
                // A varbinary value arrives as byte[]. Anything else, including DBNull, becomes a
                // zero-length array, so callers can use Length without a null check.
                if (result is byte [])
                {
                    a_raAttachment = (byte[])result;
                }
                else
                {
                    a_raAttachment = new byte[0];
                }
            }
            finally
            {
                // The connection is closed even if one of the three queries throws. In that case
                // the out parameters are not usable by the caller.
                sqlConnection.Close();
            }
        }
  
        /// <summary>
        /// Counts per client the number of snapshots inside a report period with error
        /// condition.
        /// </summary>
        /// <param name="a_scReportId">The report.</param>
        /// <returns>A hash table with client guids as keys and numbers (ints) as values.</returns>
        public Hashtable MissedSnapshots(System.Guid a_scReportId)
        {
            // Counts, per client, the accounting rows of one report whose Status is
            // AccountingStatus.FAILED. The report's rows are found through the ReportAccountings
            // link table.
            ms_cTrace.TraceVerbose("MissedSnapshots(" + a_scReportId + ")");

            Hashtable cRes = new Hashtable();

            string sql = "SELECT ClientID, COUNT(*) AS Missed"
                         + " FROM Accounting"
                         + " WHERE Status = @STATUS"
                         + " AND AccountingID"
                         + " IN (SELECT AccountingID FROM ReportAccountings WHERE ReportID = @REPORTID)"
                         + " GROUP BY ClientID";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));
            // The enum is passed as the parameter value, and SqlParameter infers the SQL type from
            // the enum's underlying integer type.
            cmd.Parameters.Add(new SqlParameter("@STATUS", AccountingStatus.FAILED));

            sqlConnection.Open();
            try
            {
                // Only one reader is opened here, so there is no second result set competing for
                // the connection.
                SqlDataReader reader = cmd.ExecuteReader();
                int clientindex = reader.GetOrdinal("ClientID");
                int missedindex = reader.GetOrdinal("Missed");
                while(reader.Read())
                {
                    if (reader.IsDBNull(clientindex))
                        continue;
                    int missed;
                    // COUNT(*) never yields NULL, so the zero branch does not normally run.
                    // Clients without failed rows are absent from the table rather than mapped to
                    // zero, so callers must treat a missing key as zero.
                    if (reader.IsDBNull(missedindex))
                        missed = 0;
                    else
                        missed = reader.GetInt32(missedindex);

                    // Grouping by ClientID gives at most one row per client, so each key is
                    // written once.
                    cRes[reader.GetGuid(clientindex)] = missed;
                }
                reader.Close();
            }
            finally
            {
                sqlConnection.Close();
            }
            return cRes;
        }

        /// <summary>
        /// The map of feature Guids to localized names for the features.
        /// </summary>
        /// <returns>A hash table mapping from feature Guids (as keys) to feature names (strings as values).</returns>
        public Hashtable FeatureNames()
        {
            // Loads the whole FeatureList table into a map from Guid to name. Rows with a NULL
            // FeatureID are skipped, and a later duplicate ID overwrites an earlier one.
            ms_cTrace.TraceVerbose("FeatureNames()");

            Hashtable cRes = null;
            string sql = "SELECT FeatureID, Name"
                         + " FROM FeatureList";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);

            sqlConnection.Open();
            try
            {
                // The ordinals are resolved before the first Read, which works because a reader's
                // schema is available as soon as it is opened.
                SqlDataReader reader = cmd.ExecuteReader();
                int guidindex = reader.GetOrdinal("FeatureID");
                int namesindex = reader.GetOrdinal("Name");
                cRes = new Hashtable();
                while(reader.Read())
                {
                    if (reader.IsDBNull(guidindex))
                        continue;
                    // GetString throws on a NULL Name, which aborts the whole load. The finally
                    // block still closes the connection in that case.
                    cRes[reader.GetGuid(guidindex)] = reader.GetString(namesindex);
                }
                reader.Close();
            }
            finally
            {
                sqlConnection.Close();
            }
            return cRes;
        }

        /// <summary>
        /// The map of accounting item types to localized names for the items.
        /// </summary>
        /// <returns>A hash table mapping from item types (as keys, ints) to item names (as values, strings).</returns>
        public Hashtable AccountingItemNames()
        {
            // Loads AccountItemType into a map from item type to name, following the same pattern
            // as FeatureNames.
            ms_cTrace.TraceVerbose("AccountingItemNames()");

            Hashtable cRes = null;
            string sql = "SELECT AccountItemType, Name"
                         + " FROM AccountItemType";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);

            sqlConnection.Open();
            try
            {
                SqlDataReader reader = cmd.ExecuteReader();
                int typeindex = reader.GetOrdinal("AccountItemType");
                int namesindex = reader.GetOrdinal("Name");
                cRes = new Hashtable();
                while(reader.Read())
                {
                    if (reader.IsDBNull(typeindex))
                        continue;
                    // The keys are boxed short values from a smallint column. Hashtable lookups
                    // must therefore use a short key: a boxed int with the same number, for
                    // example 3 as int against 3 as short, is not equal and finds nothing.
                    cRes[reader.GetInt16(typeindex)] = reader.GetString(namesindex);
                }
                reader.Close();
            }
            finally
            {
                sqlConnection.Close();
            }
            return cRes;

        }

        /// <summary>
        /// Gets all relevant information about the clients.
        /// </summary>
        /// <returns>A hash table mapping from the client Guids to ClientInfo objects.</returns>
        public Hashtable ClientInfos()
        {
            // Reads every client row into a map from ClientID to ClientInfo, with all dates marked
            // as UTC. Rows lacking the ID, server or first access are reported and left out.
            ms_cTrace.TraceVerbose("ClientInfos()");

            Hashtable cRes = null;
            string sql = "SELECT ClientID, Server, FirstClientAccess, DeactivationDate FROM Client";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);

            sqlConnection.Open();
            try
            {
                SqlDataReader reader = cmd.ExecuteReader();
                int guidindex = reader.GetOrdinal("ClientID");
                int nameindex = reader.GetOrdinal("Server");
                int firstindex = reader.GetOrdinal("FirstClientAccess");
                int deactivindex = reader.GetOrdinal("DeactivationDate");

                cRes = new Hashtable();
                while(reader.Read())
                {
                    // Rows missing ClientID, Server or FirstClientAccess are logged and skipped.
                    // Only the first NULL column found, in that order, is named in the trace.
                    if (reader.IsDBNull(guidindex)
                        || reader.IsDBNull(nameindex)
                        || reader.IsDBNull(firstindex))
                    {
                        if (reader.IsDBNull(guidindex))
                            ms_cTrace.TraceError("Client.ClientID is NULL");
                        else if (reader.IsDBNull(nameindex))
                            ms_cTrace.TraceError("Client.Server is NULL");
                        else
                            ms_cTrace.TraceError("Client.FirstClientAccess is NULL");
                        continue;
                    }
                    DateTime scDeactivationDate;
                    // A NULL DeactivationDate means the client has not been deactivated.
                    // SqlDateTime.MaxValue stands for "never", so a comparison such as
                    // "deactivated before the period end" comes out false for such a client.
                    if (reader.IsDBNull(deactivindex))
                        scDeactivationDate = DateTime.SpecifyKind(SqlDateTime.MaxValue.Value, DateTimeKind.Utc);
                    else
                        scDeactivationDate = DateTime.SpecifyKind(reader.GetDateTime(deactivindex), DateTimeKind.Utc);
                    // FirstClientAccess is known to be non-NULL here because of the check above.
                    DateTime scFirstAccess = DateTime.SpecifyKind(reader.GetDateTime(firstindex),
                                                                  DateTimeKind.Utc);

                    // A duplicate ClientID replaces the earlier entry, so the last row read wins.
                    cRes[reader.GetGuid(guidindex)] = new ClientInfo(reader.GetString(nameindex),
                                                                     scFirstAccess,
                                                                     scDeactivationDate);
                }

                reader.Close();
            }
            finally
            {
                sqlConnection.Close();
            }
            return cRes;
        }

        /// <summary>
        /// Gets a report of the given reseller that has no report documents yet.
        /// </summary>
        /// <param name="a_scResellerId">Guid that identifies the reseller.</param>
        /// <returns>The report's Guid; Guid.Empty if there is none.</returns>
        public Guid GetReportWithNoDocuments(System.Guid   a_scResellerId)
        {
            // Finds one report of the reseller that has no ReportDoc row yet. The result is
            // Guid.Empty when there is none.
            ms_cTrace.TraceVerbose("GetReportsWithNoDocuments(" + a_scResellerId + ")");
            
            // The LEFT OUTER JOIN combined with the ReportDocID IS NULL test keeps only reports
            // that have no document. The query also requires PeriodBegin to be later than a fixed
            // literal. TOP 1 without ORDER BY leaves it to the server which qualifying report is
            // returned.
            string commandString = "SELECT TOP 1 Report.ReportID FROM dbo.Report LEFT outer join ReportDoc on Report.ReportID = ReportDoc.ReportID where ReportDoc.ReportDocID is null and Report.PeriodBegin > '2017-09-01 0:00' and ResellerID = @RESELLERID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@RESELLERID", a_scResellerId));            

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // No match gives null from ExecuteScalar. That, and any non-Guid value, maps to
            // Guid.Empty.
            if (result is Guid)
            {
                // The report ID is traced only when one is found.
                ms_cTrace.Trace("GetReportsWithNoDocuments", "( ResllerID: {0}): found a report without documents: {1}", a_scResellerId, (Guid)result);
                return (Guid)result;
            }
            else
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gets all accounting data for the given report.
        /// </summary>
        /// <param name="a_scReportId">The report's Guid.</param>
        /// <returns>The reader for the data.</returns>
        public SqlDataReader AccountingDataReaderRaw(System.Guid  a_scReportId)
        {
            // Returns an open reader over the report's accounting positions joined to their
            // accounting rows. The rows are sorted by client and then by AccountingDay, so a
            // caller can group per client in one pass. The column aliases Client, Time, ItemType,
            // Feature, Amount, FProfile and Status are the names to use with GetOrdinal.
            ms_cTrace.TraceVerbose("AccountingDataReaderRaw(" + a_scReportId + ")");

            string sql = "SELECT Accounting.ClientID AS Client,"
                         + " Accounting.AccountingTime AS Time, "
                         + " AccountingPosition.AccountingItemType AS ItemType,"
			             + " AccountingPosition.FeatureID AS Feature,"
                         + " AccountingPosition.Amount AS Amount,"
                         + " AccountingPosition.FeatureProfile AS FProfile,"
			             + " Accounting.Status AS Status"
			             + " FROM Accounting"
                         + " INNER JOIN AccountingPosition"
			             + " ON AccountingPosition.AccountingID = Accounting.AccountingID"
                         + " WHERE Accounting.AccountingID"
			             + " IN (SELECT AccountingID FROM ReportAccountings WHERE ReportID = @REPORTID)"
                         + " ORDER BY Accounting.ClientID, Accounting.AccountingDay";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));
            // The connection is left open when this method succeeds, because the returned reader
            // still needs it. The caller must close the reader and then call SqlConnectionClose
            // before using this instance again.
            sqlConnection.Open();
            try
            {
                // ExecuteReader is called without CommandBehavior.CloseConnection, so closing the
                // reader alone does not close the connection.
                return cmd.ExecuteReader();
            }
            catch (Exception e)
            {
                // On failure there is no reader to hand back, so the connection is closed here
                // before the exception propagates.
                sqlConnection.Close();
                throw e;
            }
        }

        /// <summary>
        /// Gets accounting data for failed accounting.
        /// </summary>
        /// <param name="a_scReportId">The report's Guid.</param>
        /// <returns>The reader for the data.</returns>
        public SqlDataReader AccountingDataReaderRawForFailedAccounting(System.Guid  a_scReportId)
        {
            // Same open-reader contract as AccountingDataReaderRaw. It yields one row per failed
            // accounting of the report, with the aliases Client and Time, ordered by client but
            // not by time within a client.
            ms_cTrace.TraceVerbose("AccountingDataReaderRawForFailedAccounting(" + a_scReportId + ")");

            string sql = "SELECT ClientID AS Client,"
                         + " AccountingTime AS Time "
                         + " FROM Accounting"
			             + " WHERE Status = @STATUS"
                         + " AND AccountingID"
                         + " IN (SELECT AccountingID FROM ReportAccountings WHERE ReportID = @REPORTID)"
                         + " ORDER BY ClientID";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@STATUS", AccountingStatus.FAILED));
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));
            // The connection stays open after a successful call, and the caller closes it with
            // SqlConnectionClose.
            sqlConnection.Open();
            try
            {
                return cmd.ExecuteReader();
            }
            catch (Exception e)
            {
                // Closes the connection only on failure, as in AccountingDataReaderRaw.
                sqlConnection.Close();
                throw e;
            }
        }

        /// <summary>
        /// Gets accounting data for the client checks.
        /// </summary>
        /// <param name="a_scReportId">The report's Guid.</param>
        /// <returns>The reader for the data.</returns>
        public SqlDataReader AccountingDataReaderRawForClientChecks(System.Guid  a_scReportId)
        {
            // Same open-reader contract as AccountingDataReaderRaw. It yields Client and
            // ClientAccess for every accounting row of the report, ordered by ClientID only, so a
            // client's rows come together but in no guaranteed time order.
            ms_cTrace.TraceVerbose("AccountingDataReaderRawForClientChecks(" + a_scReportId + ")");

            string sql = "SELECT ClientID AS Client,"
			             + " ClientAccess"
                         + " FROM Accounting"
			             + " WHERE AccountingID"
                         + " IN (SELECT AccountingID FROM ReportAccountings WHERE ReportID = @REPORTID)"
                         + " ORDER BY ClientID";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));
            // The connection is left open for the returned reader and must be released through
            // SqlConnectionClose.
            sqlConnection.Open();
            try
            {
                return cmd.ExecuteReader();
            }
            catch (Exception e)
            {
                // Closes the connection only on failure, as in the other reader methods.
                sqlConnection.Close();
                throw e;
            }
        }

        /// <summary>
        /// Undoes the effect of AccountingDataReader*().
        /// </summary>
        public void SqlConnectionClose()
        {
            // Closes the shared connection that the AccountingDataReaderRaw* methods leave open,
            // and should follow closing the returned reader. SqlConnection.Close on a connection
            // that is already closed does nothing, so an extra call does no harm.
            sqlConnection.Close();
        }


        /// <summary>
        /// Sets status and send time(s) for the report document with the
        /// given id.
        /// </summary>
        /// <param name="a_scReportDocId">Identifies the report.</param>
        /// <param name="a_bSetSendDateFirst">Whether the SendDateFirst field must be set as well.</param>
        public void SetSendStati(System.Guid   a_scReportDocId,
                                 bool          a_bSetSendDateFirst)
        {
            // Marks a document as sent in three separate updates on one connection: optionally
            // SendDateFirst, then always SendDateLast, then Status set to ReportDocStatus.Sent. No
            // transaction wraps them, so a failure partway through can leave the dates written
            // while the status is unchanged.
            ms_cTrace.TraceVerbose("SetSendStati(" + a_scReportDocId + ", " + a_bSetSendDateFirst + ")");

            string commandString;
            SqlCommand cmd;

            // One UTC timestamp is taken before any update, so SendDateFirst and SendDateLast get
            // identical values when both are set in the same call.
            DateTime scSend = DateTime.UtcNow;
            // The custom format drops fractions of a second. For example, 14:05:09.750 is stored
            // as 14:05:09.
            string sTimeString = scSend.ToString("yyyyMMdd HH:mm:ss");


            sqlConnection.Open();
            try
            {
                // Callers pass true only for the first send, so that later resends update
                // SendDateLast but keep the original SendDateFirst.
                if (a_bSetSendDateFirst)
                {
                    commandString = "UPDATE ReportDoc SET SendDateFirst = @DATETIME"
                                    + " WHERE ReportDocID = @REPORTDOCID";
                    cmd = new SqlCommand(commandString, sqlConnection);
                    cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));
                    cmd.Parameters.Add(new SqlParameter("@DATETIME", sTimeString));
        
                    cmd.ExecuteNonQuery();
                }

                // SendDateLast is written on every call, whether or not SendDateFirst was set.
                commandString = "UPDATE ReportDoc SET SendDateLast = @DATETIME"
                                + " WHERE ReportDocID = @REPORTDOCID";
                cmd = new SqlCommand(commandString, sqlConnection);
                cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));
                cmd.Parameters.Add(new SqlParameter("@DATETIME", sTimeString));

                cmd.ExecuteNonQuery();


                // The status update comes last, after both date updates.
                commandString = "UPDATE ReportDoc SET Status = @STATUS"
                                + " WHERE ReportDocID = @REPORTDOCID";
                cmd = new SqlCommand(commandString, sqlConnection);
                cmd.Parameters.Add(new SqlParameter("@STATUS", ReportDocStatus.Sent));
                cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_scReportDocId));

                cmd.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed even when one of the updates throws.
                sqlConnection.Close();
            }
        }
       
        /// <summary>
        /// Gets the email address for the reseller of the given report.
        /// </summary>
        /// <param name="a_scReportId">Report id.</param>
        /// <returns>Email address of the reseller; empty if there's none.</returns>
        public string GetProviderEmailAddressByReportId(System.Guid   a_scReportId)
        {
            // Follows Report.ResellerID to Reseller.Email in a single query. A missing report, a
            // missing reseller or a NULL Email all lead to an empty string. RecipientAddress
            // relies on this method and opens no connection while calling it.
            ms_cTrace.TraceVerbose("GetProviderEmailAddressByReportId(" + a_scReportId + ")");

            string commandString = "SELECT Email FROM Reseller"
                                   + " WHERE ResellerID = (SELECT ResellerID FROM Report"
                                   + " WHERE ReportID = @REPORTID)";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // Null from no matching row and DBNull from a NULL Email both fail this test.
            if (result is string)
            {
                ms_cTrace.TraceVerbose("reseller's email address: " + (string)result);
                return (string)result;
            }
            else
            {
                ms_cTrace.TraceWarning("No reseller email address");
                return "";
            }
        }

        /// <summary>
        /// Gets whether the report is manually induced.
        /// </summary>
        /// <param name="a_scReportId">Report id.</param>
        /// <returns>true: manual; false: scheduled.</returns>
        public bool IsReportManual(System.Guid   a_scReportId)
        {
            // Reports whether a report is manual by comparing its stored type with
            // ReportType.ForwardingManual.
            ms_cTrace.TraceVerbose("IsReportManual(" + a_scReportId + ")");

            string commandString = "SELECT Reporttype FROM Report"
                                   + " WHERE ReportID = @REPORTID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // Only ReportType.ForwardingManual counts as manual. A missing report or a NULL type
            // returns true, so unknown reports are treated as manual rather than scheduled.
            if (result is short)
            {
                ms_cTrace.TraceVerbose("manual report: " + ((int)ReportType.ForwardingManual == (short)result));
                // The short is promoted to int for the comparison, so a stored value equal to the
                // enum's number matches.
                return ((int)ReportType.ForwardingManual == (short)result);
            }
            else
            {
                ms_cTrace.TraceWarning("Report type unknown");
                return true;
            }
        }

        /// <summary>
        /// Gets the start time for the given report.
        /// </summary>
        /// <param name="a_scReportId">Report id.</param>
        /// <returns>The start time.</returns>
        public System.DateTime StartTime(System.Guid   a_scReportId)
        {
            // Returns PeriodBegin marked as UTC, or SqlDateTime.MinValue when the report or the
            // value is missing. GetReportPeriod reads the same column but throws in that case
            // instead.
            ms_cTrace.TraceVerbose("StartTime(" + a_scReportId + ")");

            string commandString = "SELECT PeriodBegin FROM Report"
                                   + " WHERE ReportID = @REPORTID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // Null from a missing report and DBNull from a NULL PeriodBegin both lead to the
            // sentinel.
            if (result is DateTime)
            {
                DateTime scReturn = DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);

                ms_cTrace.TraceVerbose("start time: " + scReturn);
                return scReturn;
            }
            else
            {
                ms_cTrace.TraceInfo("No start time");
                return SqlDateTime.MinValue.Value;
            }
        }

        /// <summary>
        /// Gets the end time for the given report.
        /// </summary>
        /// <param name="a_scReportId">Report id.</param>
        /// <returns>The end time.</returns>
        public System.DateTime EndTime(System.Guid   a_scReportId)
        {
            // Mirrors StartTime for PeriodEnd. The sentinel for a missing value is
            // SqlDateTime.MaxValue, so an open end compares later than every real time.
            ms_cTrace.TraceVerbose("EndTime(" + a_scReportId + ")");

            string commandString = "SELECT PeriodEnd FROM Report"
                                   + " WHERE ReportID = @REPORTID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            if (result is DateTime)
            {
                DateTime scReturn = DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);
                
                // The "r" format prints the value with a GMT suffix without converting it, which
                // matches because the value has just been marked UTC.
                ms_cTrace.TraceVerbose("end time: " + scReturn.ToString("r"));
                return scReturn;
            }
            else
            {
                ms_cTrace.TraceInfo("No end time");
                return SqlDateTime.MaxValue.Value;
            }
        }

        /// <summary>
        /// Returns the name of the server the client belongs to.
        /// </summary>
        /// <param name="a_scClientId">The client's guid.</param>
        /// <returns>The name of the IP-PBX server.</returns>
        public string Server(System.Guid a_scClientId)
        {
            // Looks up one client's Server. An unknown client or a NULL server yields an empty
            // string. ClientInfos returns the same column for all clients at once.
            ms_cTrace.TraceVerbose("Server(" + a_scClientId + ")");

            string commandString = "SELECT Server FROM Client"
 	                               + " WHERE ClientID = @CLIENTID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@CLIENTID", a_scClientId));

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            // Null from a missing client and DBNull from a NULL column both end in the
            // empty-string branch.
            if (result is string)
            {
                ms_cTrace.TraceVerbose("server: " + (string)result);
                return (string)result;
            }
            else
            {
                ms_cTrace.TraceWarning("No server name");
                return "";
            }
        }

        /// <summary>
        /// Creates a new report document.
        /// </summary>
        /// <param name="a_scReportId">The Guid of the report for which to create a report document.</param>
        /// <param name="a_bRecipientIsVelvodex">Determines whether the report is for the reseller (=> false) or Velvodex (=> true).</param>
        /// <param name="a_sMailRecipient">The reseller's email address</param>
        /// <param name="a_sSubject">The email's subject.</param>
        /// <param name="a_sMailBody">The email's mail body.</param>
        /// <param name="a_aAttachment">The email's attachment (the report as csv file).</param>
        /// <param name="a_rscReportDocId">The new report document's Guid.</param>
        public void CreateReportDoc(System.Guid    a_scReportId,
                                    bool           a_bRecipientIsVelvodex,
		                            string         a_sMailRecipient,
                                    string         a_sSubject,
                                    string         a_sMailBody,
                                    byte []        a_aAttachment,
                                    out System.Guid   a_rscReportDocId)
        {
            // The trace records only the lengths of subject and body, never their text, and notes
            // null for either one.
            ms_cTrace.TraceVerbose("CreateReportDoc(" + a_scReportId + ", " + a_sMailRecipient
                                 +  (a_bRecipientIsVelvodex ? " (Velvodex)" : " (Reseller)")
                                 + ", subject " + (a_sSubject == null ? "(null)" : "(len " + a_sSubject.Length + ")")
                                 + ", mail body " + (a_sMailBody == null ? "(null)" : "(len " + a_sMailBody.Length + ")")
                                 + ", ...)");
            // The ID is generated here rather than by the database, so it is known without reading
            // it back after the insert.
            a_rscReportDocId = System.Guid.NewGuid();

            // The flag maps onto exactly two enum values, Recipient.Velvodex or Recipient.Other.
            // RecipientAddress and GetRecipient later read this column back to route the mail.
            Recipient nRecipient = (a_bRecipientIsVelvodex ? Recipient.Velvodex : Recipient.Other);

            // New documents are inserted with status ReportDocStatus.Generated, and SetSendStati
            // later changes them to Sent together with the send dates.
            SqlCommand cmd = new SqlCommand("INSERT INTO ReportDoc ("
                               +	" ReportDocID,"
                               +	" ReportID,"
                               +	" Status,"
                               +	" Recipient,"
                               +	" MailSubject,"
                               +	" MailBody,"
                               +	" MailAttachment,"
                               +    " Signature,"
                               +    " MailRecipient"
                               + " )"
                               +"VALUES ("
                               +	" @REPORTDOCID,"
                               +	" @REPORTID,"
                               +	" @STATUS,"
                               +	" @RECIPIENT,"
                               +    " @SUBJECT,"
                               +	" @BODY,"
                               +	" @ATTACHMENT,"
                               +    " @SIGNATURE,"
                               +    " @MAILRECIPIENT"
                               + " )",
                               sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTDOCID", a_rscReportDocId));
	        cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));
            // ReportDocStatus.Generated marks a document that has been created but not yet sent.
            cmd.Parameters.Add(new SqlParameter("@STATUS", ReportDocStatus.Generated));
	        // The value is cast to short so the parameter matches the smallint column, which
	        // GetRecipient and RecipientAddress read back as short.
	        cmd.Parameters.Add(new SqlParameter("@RECIPIENT", (short)nRecipient));
            // Subject, body, attachment and mail recipient must be non-null. A parameter whose
            // Value is null counts as not supplied, and the insert fails; a SQL NULL would need
            // DBNull.Value.
            cmd.Parameters.Add(new SqlParameter("@SUBJECT", a_sSubject));
	        cmd.Parameters.Add(new SqlParameter("@BODY", a_sMailBody));
	        cmd.Parameters.Add(new SqlParameter("@ATTACHMENT", a_aAttachment));
            // Signature is written as a zero-length byte array rather than NULL.
            cmd.Parameters.Add(new SqlParameter("@SIGNATURE", new byte[0]));
            cmd.Parameters.Add(new SqlParameter("@MAILRECIPIENT", a_sMailRecipient));

            sqlConnection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed whether or not the insert succeeds.
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Gets the reseller's name.
        /// </summary>
        /// <param name="a_scResellerId">Reseller id.</param>
        /// <returns>The name of the reseller; empty if none was found.</returns>
        public string GetResellerName(System.Guid a_scResellerId)
        {
            // Returns Reseller.Name for the given ID, or an empty string when there is no row or
            // the name is NULL.
            ms_cTrace.TraceVerbose("GetResellerName(" + a_scResellerId + ")");

            string commandString = "SELECT Name FROM Reseller"
		                           + " WHERE ResellerID = @RESELLERID";
            SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@RESELLERID", a_scResellerId));

            sqlConnection.Open();
            object result = null;
            try
            {
                result = cmd.ExecuteScalar();
            }
            finally
            {
                sqlConnection.Close();
            }
            if (result is string)
            {
                ms_cTrace.TraceVerbose("reseller name: " + (string)result);
                return (string)result;
            }
            else
            {
                ms_cTrace.TraceWarning("No reseller name");
                return "";
            }
        }

        /// <summary>
        /// Gets the report period for the given report.
        /// </summary>
        /// <param name="a_scReportId">Report id.</param>
        /// <param name="a_rscPeriodStart">The start of the report period.</param>
        /// <param name="a_rscPeriodEnd">The end of the report period.</param>
        public void GetReportPeriod(System.Guid     a_scReportId,
                                    out DateTime    a_rscPeriodStart,
                                    out DateTime    a_rscPeriodEnd)
        {
            // Reads PeriodBegin and PeriodEnd with two queries on one opening of the connection
            // and returns both marked as UTC. Unlike StartTime and EndTime, it throws when either
            // value is missing or not a datetime, including when no report has this ID.
            ms_cTrace.TraceVerbose("GetReportPeriod(" + a_scReportId + ")");

            sqlConnection.Open();
            try
            {
                // start
                string commandString = "SELECT PeriodBegin FROM Report"
                                       + " WHERE ReportID = @REPORTID";
                SqlCommand cmd = new SqlCommand(commandString, sqlConnection);
                cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

                object result = null;
                result = cmd.ExecuteScalar();
                // A missing report gives null and a NULL column gives DBNull; both end in the
                // throwing branch.
                if (result is DateTime)
                {
                    a_rscPeriodStart = DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);

                    ms_cTrace.TraceVerbose("report start time: " + a_rscPeriodStart.ToString("r"));
                }
                else
                {
                    ms_cTrace.TraceError("Table 'Report' column 'PeriodBegin' is not of type DateTime.");
                    // The exception leaves through the finally block, which closes the connection.
                    // The out parameters are not usable by the caller in that case.
                    throw new Exception("Table 'Report' column 'PeriodBegin' is not of type DateTime.");
                }

                // end
                commandString = "SELECT PeriodEnd FROM Report"
                                + " WHERE ReportID = @REPORTID";
                cmd = new SqlCommand(commandString, sqlConnection);
                cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

                result = null;
                result = cmd.ExecuteScalar();
                // The end is read only after the start succeeded, so a report lacking both values
                // reports the missing PeriodBegin.
                if (result is DateTime)
                {
                    a_rscPeriodEnd = DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc);
                    
                    ms_cTrace.TraceVerbose("report end time: " + a_rscPeriodEnd.ToString("r"));
                }
                else
                {
                    ms_cTrace.TraceError("Table 'Report' column 'PeriodEnd' is not of type DateTime.");
                    // Thrown after the error is traced, so the cause appears in the log as well as
                    // in the exception.
                    throw new Exception("Table 'Report' column 'PeriodEnd' is not of type DateTime.");
                }
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Gets the data for the sender of a report's email.
        /// </summary>
        /// <param name="a_scReportId">The report.</param>
        /// <param name="a_sReseller">The reseller's name to set (empty on failure).</param>
        /// <param name="a_sStreet">The reseller's street to set (empty on failure).</param>
        /// <param name="a_sZipCode">The reseller's ZIP code to set (empty on failure).</param>
        /// <param name="a_sCity">The reseller's city to set (empty on failure).</param>
        public void GetResellerData(System.Guid    a_scReportId,
                                    out string     a_sReseller,
                                    out string     a_sStreet,
                                    out string     a_sZipCode,
                                    out string     a_sCity)
        {
            // Fetches the reseller's name and address for a report through the Report.ResellerID
            // subquery. Each field falls back to an empty string with a warning when it is NULL,
            // and all four are empty, with an error trace, when no reseller row matches.
            ms_cTrace.TraceVerbose("GetResellerData(report: " + a_scReportId + ", ...)");

            string sql = "SELECT Name, Street, ZIPCode, City FROM Reseller"
                         + " WHERE ResellerID = (SELECT ResellerID From Report"
                         + " WHERE ReportID = @REPORTID)";
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.Add(new SqlParameter("@REPORTID", a_scReportId));

            sqlConnection.Open();
            try
            {
                // A single reader fetches all four columns at once, rather than one scalar query
                // per field as in MailData.
                SqlDataReader reader = cmd.ExecuteReader();
                int colName    = reader.GetOrdinal("Name");
                int colStreet  = reader.GetOrdinal("Street");
                int colZipCode = reader.GetOrdinal("ZIPCode");
                int colCity    = reader.GetOrdinal("City");
                // Only the first row is read. Since ResellerID identifies one reseller, at most
                // one row is expected.
                if (reader.Read())
                {
                    // Each column is checked for NULL before GetString, because GetString throws
                    // on NULL.
                    if(reader.IsDBNull(colName))
                    {
                        ms_cTrace.TraceWarning("GetResellerData(" + a_scReportId + "): missing name");
                        a_sReseller = "";
                    }
                    else
                    {
                        a_sReseller  = reader.GetString(colName);
                    }

                    if (reader.IsDBNull(colStreet))
                    {
                        ms_cTrace.TraceWarning("GetResellerData(" + a_scReportId + "): missing street");
                        a_sStreet = "";
                    }
                    else
                    {
                        a_sStreet = reader.GetString(colStreet);
                    }

                    if (reader.IsDBNull(colZipCode))
                    {
                        ms_cTrace.TraceWarning("GetResellerData(" + a_scReportId + "): missing ZIP code");
                        a_sZipCode = "";
                    }
                    else
                    {
                        a_sZipCode = reader.GetString(colZipCode);
                    }

                    if (reader.IsDBNull(colCity))
                    {
                        ms_cTrace.TraceWarning("GetResellerData(" + a_scReportId + "): missing city");
                        a_sCity = "";
                    }
                    else
                    {
                        a_sCity = reader.GetString(colCity);
                    }
                }
                else
                {
                    // Every out parameter is assigned on this path too, as the compiler requires
                    // for out parameters.
                    a_sReseller  = "";
                    a_sStreet  = "";
                    a_sZipCode = "";
                    a_sCity    = "";
                    ms_cTrace.TraceError("GetResellerData(" + a_scReportId + "): reseller not found");
                }
                // The reader is closed before the connection, while the finally block still closes
                // the connection if reading throws.
                reader.Close();
            }
            finally
            {
                sqlConnection.Close();
            }
        }
    }
}

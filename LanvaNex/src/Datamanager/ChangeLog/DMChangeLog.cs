using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager.ChangeLog
{
    /// <summary>
    /// Collects change log entries of one user (who made the changes) and writes them in one
    /// batch to the table ChangeLog. Written from its callers: the change detectors in
    /// SDMChangeLog.cs and the server's change logging.
    /// </summary>
    public class DMChangeLog
    {
        /// <summary>One collected change.</summary>
        public class LogEntry
        {
            public DateTime Date;
            public KindOfChange Kind;
            public string OwnerName;
            public string ItemName;
            public string AttributeName;
            public string OldValue;
            public string NewValue;
        }

        private readonly List<LogEntry> m_Entries = new List<LogEntry>();
        private readonly SqlConnection m_ExternalConnection;

        public DMChangeLog() : this(Environment.UserName) { }

        public DMChangeLog(string sUserName)
        {
            UserName = sUserName ?? string.Empty;
        }

        /// <summary>Entries are written through connection, which the caller opened.</summary>
        public DMChangeLog(string sUserName, SqlConnection connection) : this(sUserName)
        {
            m_ExternalConnection = connection;
        }

        /// <summary>Who made the changes.</summary>
        public string UserName { get; private set; }

        /// <summary>The entries collected and not yet written.</summary>
        public IList<LogEntry> Entries { get { return m_Entries.AsReadOnly(); } }

        public void AddLogEntry(KindOfChange kind, string ownerName, string itemName, string attributeName, string oldValue, string newValue)
        {
            m_Entries.Add(new LogEntry
            {
                Date = DateTime.UtcNow,
                Kind = kind,
                OwnerName = ownerName ?? string.Empty,
                ItemName = itemName ?? string.Empty,
                AttributeName = attributeName ?? string.Empty,
                OldValue = oldValue,
                NewValue = newValue
            });
        }

        /// <summary>
        /// An entry of the change detectors: the changed item with its old and new value (null
        /// where there is none). bLog false drops the entry.
        /// </summary>
        protected void AddLogEntry(bool bLog, KindOfChange kind, string itemName, string oldValue, string newValue)
        {
            if (!bLog) return;
            AddLogEntry(kind, string.Empty, itemName, string.Empty, oldValue, newValue);
        }

        /// <summary>Writes the collected entries in one transaction and forgets them.</summary>
        public void WriteLogEntries()
        {
            if (m_Entries.Count == 0) return;
            SqlConnection connection = m_ExternalConnection;
            bool own = connection == null;
            if (own)
            {
                connection = new SqlConnection(LanvaNex.Config.DBConfig.getDBConnectionString());
                connection.Open();
            }
            try
            {
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    foreach (LogEntry entry in m_Entries)
                    {
                        using (var cmd = new SqlCommand(
                            "INSERT INTO ChangeLog ([Date], [User], Kind, OwnerName, ItemName, AttributeName, OriginalValue, ModifiedValue) " +
                            "VALUES (@Date, @UserName, @Kind, @OwnerName, @ItemName, @AttributeName, @OldValue, @NewValue)", connection, transaction))
                        {
                            cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = entry.Date;
                            cmd.Parameters.Add("@UserName", SqlDbType.NVarChar, 256).Value = UserName;
                            cmd.Parameters.Add("@Kind", SqlDbType.Int).Value = (int)entry.Kind;
                            cmd.Parameters.Add("@OwnerName", SqlDbType.NVarChar, 256).Value = entry.OwnerName;
                            cmd.Parameters.Add("@ItemName", SqlDbType.NVarChar, 256).Value = entry.ItemName;
                            cmd.Parameters.Add("@AttributeName", SqlDbType.NVarChar, 256).Value = entry.AttributeName;
                            cmd.Parameters.Add("@OldValue", SqlDbType.NVarChar, -1).Value = (object)entry.OldValue ?? DBNull.Value;
                            cmd.Parameters.Add("@NewValue", SqlDbType.NVarChar, -1).Value = (object)entry.NewValue ?? DBNull.Value;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
                m_Entries.Clear();
            }
            finally
            {
                if (own) connection.Dispose();
            }
        }

        /// <summary>Runs the action on the caller's connection, or on one of its own.</summary>
        private T OnConnection<T>(Func<SqlConnection, T> action)
        {
            if (m_ExternalConnection != null)
                return action(m_ExternalConnection);
            using (SqlConnection connection = new SqlConnection(LanvaNex.Config.DBConfig.getDBConnectionString()))
            {
                connection.Open();
                return action(connection);
            }
        }

        /// <summary>The select of the ChangeLog table's columns (as DataSetChangeLog holds them), with the condition.</summary>
        internal static string SelectChangeLog(string where)
        {
            return DMAdapters.Select(new DataSetChangeLog().ChangeLog, "ChangeLog", where) + " ORDER BY [Date]";
        }

        private void fill(DataSetChangeLog ds, string where, params SqlParameter[] parameters)
        {
            OnConnection(connection =>
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(DMAdapters.Command(connection, SelectChangeLog(where), parameters)))
                    return adapter.Fill(ds.ChangeLog);
            });
        }

        /// <summary>Fills the entries of the period (start inclusive, end exclusive), oldest first.</summary>
        public void fillDataSet(DataSetChangeLog ds, DateTime start, DateTime end)
        {
            fill(ds, "([Date] >= @Start) AND ([Date] < @End)",
                new SqlParameter("@Start", SqlDbType.DateTime) { Value = start }, new SqlParameter("@End", SqlDbType.DateTime) { Value = end });
        }

        /// <summary>Fills the entries the user made, oldest first.</summary>
        public void fillDataSet(DataSetChangeLog ds, string user)
        {
            fill(ds, "([User] = @User)", new SqlParameter("@User", SqlDbType.NVarChar) { Value = user });
        }

        /// <summary>Deletes the entries of the period (start inclusive, end exclusive); returns how many.</summary>
        public int DeletePeriod(DateTime start, DateTime end)
        {
            return OnConnection(connection =>
            {
                using (SqlCommand cmd = DMAdapters.Command(connection, "DELETE FROM ChangeLog WHERE ([Date] >= @Start) AND ([Date] < @End)",
                    new SqlParameter("@Start", SqlDbType.DateTime) { Value = start }, new SqlParameter("@End", SqlDbType.DateTime) { Value = end }))
                    return cmd.ExecuteNonQuery();
            });
        }

        /// <summary>The dates of the oldest and the newest entry; both now when the log is empty.</summary>
        public void GetMinAndMaxDate(out DateTime datefrom, out DateTime dateuntil)
        {
            DateTime[] range = OnConnection(connection =>
            {
                using (SqlCommand cmd = DMAdapters.Command(connection, "SELECT MIN([Date]), MAX([Date]) FROM ChangeLog"))
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    DateTime now = DateTime.Now;
                    if (!reader.Read() || reader.IsDBNull(0))
                        return new[] { now, now };
                    return new[] { reader.GetDateTime(0), reader.GetDateTime(1) };
                }
            });
            datefrom = range[0];
            dateuntil = range[1];
        }

        /// <summary>The conference users (by UserID) with their number of internal numbers.</summary>
        public Dictionary<int, ConferenceUser> GetConferenceUserFromDatabase()
        {
            using (var connection = new SqlConnection(LanvaNex.Config.DBConfig.getDBConnectionString()))
            {
                connection.Open();
                return ReadConferenceUsers(connection, null);
            }
        }

        public Dictionary<int, ConferenceUser> GetConferenceUserFromDatabase(ConnectionManager cm)
        {
            cm.open();
            try
            {
                return ReadConferenceUsers(cm.Connection, cm.Transaction);
            }
            finally
            {
                cm.close();
            }
        }

        private static Dictionary<int, ConferenceUser> ReadConferenceUsers(SqlConnection connection, SqlTransaction transaction)
        {
            var users = new Dictionary<int, ConferenceUser>();
            using (var cmd = new SqlCommand(
                "SELECT Users.UserID, Users.Name, COUNT(InternalNumbers.InternalNumberID) FROM Users " +
                "LEFT JOIN InternalNumbers ON InternalNumbers.UserID = Users.UserID " +
                "WHERE Users.ConferenceUser = @ConferenceUser GROUP BY Users.UserID, Users.Name", connection, transaction))
            {
                cmd.Parameters.Add("@ConferenceUser", SqlDbType.Bit).Value = true;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int id = reader.GetInt32(0);
                        users[id] = new ConferenceUser(id, reader.IsDBNull(1) ? string.Empty : reader.GetString(1), reader.GetInt32(2));
                    }
                }
            }
            return users;
        }
    }

    /// <summary>
    /// A conference user and its number of rooms (internal numbers), as read and as changed since.
    /// </summary>
    public class ConferenceUser
    {
        public ConferenceUser(int userID, string name, int numberRooms)
        {
            UserID = userID;
            Name = name;
            OrigNumberRooms = numberRooms;
            NumberRooms = numberRooms;
        }

        public int UserID { get; private set; }
        public string Name { get; private set; }
        public int OrigNumberRooms { get; private set; }
        public int NumberRooms { get; private set; }

        /// <summary>True when the room count differs from the one read.</summary>
        public bool HasBeenChanged { get { return NumberRooms != OrigNumberRooms; } }

        public void AddRoom() { NumberRooms++; }

        public void RemoveRoom() { NumberRooms--; }
    }
}

/*
 * Reads the parts of a SQL Server connection string into this connection's properties, and queries
 * the dbo.SchemaVersion table for the newest recorded schema version and the time it was recorded.
 * Both schema properties go through ExecuteScalar, which opens a fresh connection on every call
 * and throws when the query returns nothing. The version and the date therefore come from separate
 * queries and can disagree if a row is added between the two calls.
 */
using System;
using System.Data.SqlClient;

namespace SWConfigDataSharedLib.Config
{
    public partial class SDBConnection
    {
        /// <summary>The database a connection string names.</summary>
        public SDBConnection(string a_sConnectionString)
        {
            // SqlConnectionStringBuilder throws on a malformed string, so a bad string fails here
            // rather than at the first query; any key the string omits takes the builder's
            // default.
            var cBuilder = new SqlConnectionStringBuilder(a_sConnectionString);
            DBInstance = cBuilder.DataSource;
            DBName = cBuilder.InitialCatalog;
            IntegratedSecurity = cBuilder.IntegratedSecurity;
            UserName = cBuilder.UserID;
            Password = cBuilder.Password;
            ConnectTimeout = cBuilder.ConnectTimeout;
        }

        /// <summary>The connection string of the database (see ConnectionString(bool, bool)).</summary>
        public string ConnectionString(bool a_bHidePassword)
        {
            return ConnectionString(a_bHidePassword, false);
        }

        /// <summary>The latest schema version the database records (table SchemaVersion).</summary>
        public int SchemaVersion
        {
            get
            {
                // When several rows share the latest DateTime, ExecuteScalar returns the Version
                // of the first row the server sends back.
                return Convert.ToInt32(ExecuteScalar("SELECT Version FROM dbo.SchemaVersion WHERE DateTime = (SELECT MAX(DateTime) FROM dbo.SchemaVersion)"));
            }
        }

        /// <summary>When the latest schema version was recorded.</summary>
        public DateTime SchemaDate
        {
            get
            {
                return Convert.ToDateTime(ExecuteScalar("SELECT MAX(DateTime) FROM dbo.SchemaVersion"));
            }
        }

        private object ExecuteScalar(string a_sSql)
        {
            using (SqlConnection cConnection = new SqlConnection(ConnectionString(false, false)))
            using (SqlCommand cCommand = new SqlCommand(a_sSql, cConnection))
            {
                cConnection.Open();
                object oResult = cCommand.ExecuteScalar();
                if (oResult == null || oResult == DBNull.Value)
                    throw new InvalidOperationException("The database records no schema version.");
                return oResult;
            }
        }
    }
}

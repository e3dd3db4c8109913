using System;
using System.Data;
using System.Data.SqlClient;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// One SQL Server database of the product: instance, database name and the credentials to
    /// reach it (Windows authentication unless a SQL login is set).
    /// </summary>
    public partial class SDBConnection
    {
        public const int DefaultConnectTimeout = 15;

        public SDBConnection(string a_sInstance, string a_sDBName)
        {
            DBInstance = a_sInstance;
            DBName = a_sDBName;
            IntegratedSecurity = true;
            ConnectTimeout = DefaultConnectTimeout;
        }

        /// <summary>Seconds a connection attempt waits for the server.</summary>
        public int ConnectTimeout { get; set; }

        /// <summary>SQL Server instance, e.g. "server\SQLEXPRESS" or ".".</summary>
        public string DBInstance { get; set; }

        public string DBName { get; set; }

        /// <summary>True: Windows authentication; false: the SQL login UserName/Password.</summary>
        public bool IntegratedSecurity { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Builds the connection string. a_bHidePassword replaces the password by asterisks (for
        /// display and traces); a_bMasterDatabase connects to "master" instead of DBName (for work
        /// that must not run inside the product database, e.g. creating or restoring it).
        /// </summary>
        public string ConnectionString(bool a_bHidePassword, bool a_bMasterDatabase)
        {
            SqlConnectionStringBuilder cBuilder = new SqlConnectionStringBuilder();
            cBuilder.DataSource = DBInstance ?? "";
            cBuilder.InitialCatalog = a_bMasterDatabase ? "master" : (DBName ?? "");
            cBuilder.IntegratedSecurity = IntegratedSecurity;
            if (!IntegratedSecurity)
            {
                cBuilder.UserID = UserName ?? "";
                cBuilder.Password = a_bHidePassword ? "****" : (Password ?? "");
            }
            cBuilder.ConnectTimeout = ConnectTimeout;
            return cBuilder.ConnectionString;
        }

        /// <summary>
        /// Opens and closes a connection. a_bMasterDatabase tests the server only (database
        /// "master"). On failure the reason is in a_sError.
        /// </summary>
        public bool TestConnection(bool a_bMasterDatabase, out string a_sError)
        {
            a_sError = "";
            try
            {
                using (SqlConnection cConnection = new SqlConnection(ConnectionString(false, a_bMasterDatabase)))
                {
                    cConnection.Open();
                }
                return true;
            }
            catch (Exception e)
            {
                a_sError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the server's product version (e.g. "13.0.5026.0"), product level (e.g. "SP2") and
        /// the process id of the server.
        /// </summary>
        public void ReadServerInformations(out string a_sProductVersion, out string a_sProductLevel, out int a_iProcessId)
        {
            using (SqlConnection cConnection = new SqlConnection(ConnectionString(false, true)))
            {
                cConnection.Open();
                using (SqlCommand cCommand = new SqlCommand(ServerInformationQuery, cConnection))
                using (SqlDataReader cReader = cCommand.ExecuteReader(CommandBehavior.SingleRow))
                {
                    if (!cReader.Read())
                        throw new InvalidOperationException("The server returned no product information.");
                    a_sProductVersion = Convert.ToString(cReader.GetValue(0));
                    a_sProductLevel = Convert.ToString(cReader.GetValue(1));
                    a_iProcessId = cReader.IsDBNull(2) ? 0 : Convert.ToInt32(cReader.GetValue(2));
                }
            }
        }

        internal const string ServerInformationQuery =
            "SELECT SERVERPROPERTY('ProductVersion'), SERVERPROPERTY('ProductLevel'), SERVERPROPERTY('ProcessID')";

        public override string ToString()
        {
            return ConnectionString(true, false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// The database work the setup (ZenmeDor) and the server core (RenviLix) do through a connection: the
    /// database's existence, kind, schema version and options; logins, users and roles; the
    /// connection kept encrypted in the registry. Values always go to SQL Server as parameters;
    /// names that SQL takes only as identifiers are quoted (QUOTENAME).
    /// </summary>
    public partial class SDBConnection
    {
        /// <summary>Registry values (below <see cref="Config.ConfigDataStoreRegistryPath"/>) of the encrypted connections.</summary>
        public const string DBConnectionValueName = "DBConnectionData";
        public const string ReportDBConnectionValueName = "ReportDBConnectionData";

        /// <summary>The database role the production login is a member of.</summary>
        public const string ProductionRole = "IpPbxUser";

        #region Registry

        private static string ValueName(ConnectionType type)
        {
            switch (type)
            {
                case ConnectionType.Default: return DBConnectionValueName;
                case ConnectionType.Report: return ReportDBConnectionValueName;
                default: return type.ToString() + "ConnectionData";
            }
        }

        /// <summary>
        /// The connection of that kind as written by WriteToRegistry(key, type), decrypted with
        /// key. A product database configured only by instance and name (values DBInstance and
        /// DBName) is returned with Windows authentication. Throws SConfigException when none is
        /// configured.
        /// </summary>
        public static SDBConnection FromRegistry(string key, ConnectionType type)
        {
            using (RegistryKey options = Registry.LocalMachine.OpenSubKey(Config.ConfigDataStoreRegistryPath, false))
            {
                string crypted = options == null ? null : options.GetValue(ValueName(type)) as string;
                if (!string.IsNullOrEmpty(crypted))
                    return FromCryptedString(key, crypted);
                if (type == ConnectionType.Default && options != null)
                {
                    string instance = options.GetValue(Config.DBInstanceValueName) as string;
                    string name = options.GetValue(Config.DBNameValueName) as string;
                    if (!string.IsNullOrEmpty(instance) && !string.IsNullOrEmpty(name))
                        return new SDBConnection(instance, name);
                }
            }
            throw new SConfigException("No " + type + " database connection is configured on this machine", true);
        }

        /// <summary>The connection written by WriteToRegistry(key, valueName).</summary>
        public static SDBConnection FromRegistry(string key, string valueName)
        {
            using (RegistryKey options = Registry.LocalMachine.OpenSubKey(Config.ConfigDataStoreRegistryPath, false))
            {
                string crypted = options == null ? null : options.GetValue(valueName) as string;
                if (string.IsNullOrEmpty(crypted))
                    throw new SConfigException("No database connection '" + valueName + "' is configured on this machine", true);
                return FromCryptedString(key, crypted);
            }
        }

        /// <summary>Writes this as the product database's connection.</summary>
        public void WriteToRegistry(string key)
        {
            WriteToRegistry(key, ConnectionType.Default);
        }

        /// <summary>
        /// Writes this connection, encrypted with key, as the connection of that kind; for the
        /// product database also its instance and name (DBInstance, DBName).
        /// </summary>
        public void WriteToRegistry(string key, ConnectionType type)
        {
            WriteToRegistry(key, ValueName(type));
            if (type == ConnectionType.Default)
            {
                using (RegistryKey options = Registry.LocalMachine.CreateSubKey(Config.ConfigDataStoreRegistryPath))
                {
                    options.SetValue(Config.DBInstanceValueName, DBInstance ?? "");
                    options.SetValue(Config.DBNameValueName, DBName ?? "");
                }
            }
        }

        /// <summary>Writes this connection, encrypted with key, as the value valueName.</summary>
        public void WriteToRegistry(string key, string valueName)
        {
            using (RegistryKey options = Registry.LocalMachine.CreateSubKey(Config.ConfigDataStoreRegistryPath))
                options.SetValue(valueName, ToCryptedString(key));
        }

        /// <summary>
        /// The connection string with its password, encrypted with key (AES over a key derived
        /// from it) as base64.
        /// </summary>
        public string ToCryptedString(string key)
        {
            using (Aes aes = CreateAes(key))
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(ConnectionString(false, false));
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>The connection that ToCryptedString(key) made.</summary>
        public static SDBConnection FromCryptedString(string key, string crypted)
        {
            byte[] data = Convert.FromBase64String(crypted);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return new SDBConnection(Encoding.UTF8.GetString(plain));
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        /// <summary>The connection string with its password replaced by asterisks.</summary>
        public static string ForTracing(string connectionString)
        {
            try
            {
                var builder = new SqlConnectionStringBuilder(connectionString);
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "****";
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                return "(invalid connection string)";
            }
        }

        #endregion

        #region Database

        private object Scalar(bool master, string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString(false, master)))
            using (var cmd = new SqlCommand(sql, connection))
            {
                cmd.Parameters.AddRange(parameters);
                connection.Open();
                object result = cmd.ExecuteScalar();
                return result == DBNull.Value ? null : result;
            }
        }

        private void Execute(bool master, string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString(false, master)))
            using (var cmd = new SqlCommand(sql, connection))
            {
                cmd.Parameters.AddRange(parameters);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private SqlParameter DatabaseName
        {
            get { return new SqlParameter("@Database", DBName ?? ""); }
        }

        /// <summary>True when the server holds the database DBName.</summary>
        public bool Exist
        {
            get { return Convert.ToInt32(Scalar(true, "SELECT COUNT(*) FROM sys.databases WHERE name = @Database", DatabaseName)) > 0; }
        }

        /// <summary>
        /// Which of the product's databases this is, told by its tables: the configuration
        /// database (RedialItems), the reporting database (Accounting), else Undefined.
        /// </summary>
        public ConnectionType GetDatabaseType()
        {
            int kind = Convert.ToInt32(Scalar(false,
                "SELECT CASE WHEN OBJECT_ID(N'dbo.RedialItems', N'U') IS NOT NULL THEN 1 WHEN OBJECT_ID(N'dbo.Accounting', N'U') IS NOT NULL THEN 2 ELSE 0 END"));
            return kind == 1 ? ConnectionType.IpPbx : kind == 2 ? ConnectionType.Reporting : ConnectionType.Undefined;
        }

        /// <summary>
        /// The version of the database package last deployed (the newest SchemaVersion row's
        /// DacPackVersion); 0.0 when none is recorded.
        /// </summary>
        public Version GetCurrentDacPackVersion()
        {
            object value = Scalar(false, "SELECT TOP 1 DacPackVersion FROM dbo.SchemaVersion ORDER BY Version DESC, DateTime DESC");
            Version version;
            return value != null && Version.TryParse(value.ToString(), out version) ? version : new Version(0, 0);
        }

        /// <summary>
        /// ALTER DATABASE ... SET option ON/OFF, e.g. ("AUTO_CLOSE", false). The option is one of
        /// SQL Server's database option keywords (letters and underscores only).
        /// </summary>
        public void SetDatabaseOption(string option, bool on)
        {
            foreach (char c in option ?? "")
                if (!(char.IsLetter(c) || c == '_'))
                    throw new SArgumentException("Not a database option: " + option);
            Execute(true, "DECLARE @sql nvarchar(400) = N'ALTER DATABASE ' + QUOTENAME(@Database) + N' SET " + option.ToUpperInvariant() +
                (on ? " ON" : " OFF") + "'; EXEC (@sql)", DatabaseName);
        }

        public bool IsReadCommittedSnapshotOn()
        {
            return Convert.ToBoolean(Scalar(true, "SELECT is_read_committed_snapshot_on FROM sys.databases WHERE name = @Database", DatabaseName) ?? false);
        }

        /// <summary>True when the database property (DATABASEPROPERTYEX, e.g. "IsAutoShrink") is 1.</summary>
        public bool IsDatabaseOptionSet(string property)
        {
            return Convert.ToInt32(Scalar(true, "SELECT CAST(DATABASEPROPERTYEX(@Database, @Property) AS int)", DatabaseName, new SqlParameter("@Property", property)) ?? 0) == 1;
        }

        /// <summary>
        /// Product name and edition, product and file version, file size and used size (KB),
        /// whether the edition limits the database size (Express), the major version and that
        /// limit (KB; 0 without one).
        /// </summary>
        public void ReadServerInformations(out string productName, out string edition, out string productVersion, out string productLevel,
            out long fileSizeKB, out long usedSizeKB, out bool isThrottled, out int majorVersion, out int maxFileSizeKB)
        {
            using (var connection = new SqlConnection(ConnectionString(false, false)))
            using (var cmd = new SqlCommand(
                "SELECT LEFT(@@VERSION, CHARINDEX(CHAR(10), @@VERSION + CHAR(10)) - 1), CAST(SERVERPROPERTY('Edition') AS nvarchar(128))," +
                " CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)), CAST(SERVERPROPERTY('ProductLevel') AS nvarchar(128))," +
                " CAST(SERVERPROPERTY('EngineEdition') AS int)," +
                " (SELECT SUM(CAST(size AS bigint)) * 8 FROM sys.database_files WHERE type = 0)," +
                " (SELECT SUM(CAST(FILEPROPERTY(name, 'SpaceUsed') AS bigint)) * 8 FROM sys.database_files WHERE type = 0)", connection))
            {
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new InvalidOperationException("The server returned no product information.");
                    productName = reader.IsDBNull(0) ? "" : reader.GetString(0).Trim();
                    edition = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    productVersion = reader.IsDBNull(2) ? "" : reader.GetString(2);
                    productLevel = reader.IsDBNull(3) ? "" : reader.GetString(3);
                    isThrottled = !reader.IsDBNull(4) && reader.GetInt32(4) == 4;
                    fileSizeKB = reader.IsDBNull(5) ? 0 : reader.GetInt64(5);
                    usedSizeKB = reader.IsDBNull(6) ? 0 : reader.GetInt64(6);
                }
            }
            Version version;
            majorVersion = Version.TryParse(productVersion, out version) ? version.Major : 0;
            // Express editions limit a database to 10 GB.
            maxFileSizeKB = isThrottled ? 10 * 1024 * 1024 : 0;
        }

        /// <summary>The name of the machine SQL Server runs on.</summary>
        public string GetServerPropertyMachineName()
        {
            return Convert.ToString(Scalar(true, "SELECT CAST(SERVERPROPERTY('MachineName') AS nvarchar(128))"));
        }

        #endregion

        #region Logins, users and roles

        /// <summary>The server's SQL logins; windowsLogins adds the Windows users and groups.</summary>
        public string[] GetLogins(bool windowsLogins)
        {
            var result = new List<string>();
            using (var connection = new SqlConnection(ConnectionString(false, true)))
            using (var cmd = new SqlCommand("SELECT name FROM sys.server_principals WHERE type = 'S' OR (@Windows = 1 AND type IN ('U', 'G')) ORDER BY name", connection))
            {
                cmd.Parameters.AddWithValue("@Windows", windowsLogins);
                connection.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                        result.Add(reader.GetString(0));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Creates the SQL login with that password, or gives an existing login that password; false when the
        /// server refuses it.
        /// </summary>
        public bool CreateLogin(string login, string password)
        {
            try
            {
                Execute(true,
                    "DECLARE @sql nvarchar(max);" +
                    " IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = @Login)" +
                    "  SET @sql = N'CREATE LOGIN ' + QUOTENAME(@Login) + N' WITH PASSWORD = ' + QUOTENAME(@Password, '''') + N', CHECK_POLICY = OFF, DEFAULT_DATABASE = ' + QUOTENAME(@Database)" +
                    " ELSE SET @sql = N'ALTER LOGIN ' + QUOTENAME(@Login) + N' WITH PASSWORD = ' + QUOTENAME(@Password, '''');" +
                    " EXEC (@sql)",
                    new SqlParameter("@Login", login), new SqlParameter("@Password", password), DatabaseName);
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        private const string MapUserSql =
            "DECLARE @sql nvarchar(max);" +
            " IF @Revoke = 1 AND EXISTS (SELECT * FROM sys.database_principals WHERE name = @Login)" +
            " BEGIN SET @sql = N'DROP USER ' + QUOTENAME(@Login); EXEC (@sql) END;" +
            " IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = @Login)" +
            " BEGIN SET @sql = N'CREATE USER ' + QUOTENAME(@Login) + N' FOR LOGIN ' + QUOTENAME(@Login); EXEC (@sql) END;";

        private const string AddRoleSql =
            "DECLARE @sql nvarchar(max);" +
            " IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = @Role AND type = 'R')" +
            " BEGIN SET @sql = N'CREATE ROLE ' + QUOTENAME(@Role); EXEC (@sql) END;" +
            " IF ISNULL(IS_ROLEMEMBER(@Role, @Login), 0) <> 1" +
            " BEGIN SET @sql = N'ALTER ROLE ' + QUOTENAME(@Role) + N' ADD MEMBER ' + QUOTENAME(@Login); EXEC (@sql) END;";

        private static readonly string[] ProductionRoles = { ProductionRole, "db_datareader", "db_datawriter" };
        private static readonly string[] MaintenanceRoles = { "db_datareader", "db_backupoperator", "db_ddladmin" };

        private void MapUser(string login, bool revokeBefore, string[] roles)
        {
            Execute(false, MapUserSql, new SqlParameter("@Login", login), new SqlParameter("@Revoke", revokeBefore));
            AddRoles(login, roles);
        }

        private void AddRoles(string login, string[] roles)
        {
            foreach (string role in roles)
                Execute(false, AddRoleSql, new SqlParameter("@Login", login), new SqlParameter("@Role", role));
        }

        /// <summary>
        /// Maps the login to a user of this database (dropping an existing user first with
        /// revokeBefore) and makes it a member of the production role, db_datareader and
        /// db_datawriter.
        /// </summary>
        public void GrantAccess(string login, bool revokeBefore)
        {
            MapUser(login, revokeBefore, ProductionRoles);
        }

        /// <summary>Maps the maintenance login to a user that may read, back up and maintain the database.</summary>
        public void GrantMaintenanceAccess(string login, bool revokeBefore)
        {
            MapUser(login, revokeBefore, MaintenanceRoles);
        }

        /// <summary>Makes the existing database user a member of the production roles it lacks.</summary>
        public void CheckUserRoles(string login)
        {
            AddRoles(login, ProductionRoles);
        }

        /// <summary>True when this connection opens its database and its user is in the production role.</summary>
        public bool HasProductionAccess()
        {
            try
            {
                return Convert.ToInt32(Scalar(false, "SELECT ISNULL(IS_ROLEMEMBER(@Role), 0)", new SqlParameter("@Role", ProductionRole)) ?? 0) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>True when this connection opens the server as a member of sysadmin.</summary>
        public bool HasAdminAccess()
        {
            try
            {
                return Convert.ToInt32(Scalar(true, "SELECT ISNULL(IS_SRVROLEMEMBER('sysadmin'), 0)") ?? 0) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}

/*
 * Supplies one process-wide SQL connection string, read lazily from shared configuration on first
 * access unless SetConnectionString already installed one, and builds SqlClient connections from
 * any string. Initialize creates the config-backed instance once under a write lock, while
 * SetConnectionString swaps the instance directly without that lock.
 */
using System.Data.Common;
using System.Threading;

namespace IpPbx.Web.Controller.Common
{
    public class ConnectionManager
    {
        private static ConnectionManager singleton = null;
        private static ReaderWriterLockSlim lockObj = new ReaderWriterLockSlim();
        private static string additionalKey = "Ippbx ConfigDataStore Configuration";
        private string productionConnection;

        public static string ConnectionString
        {
            get
            {
                Initialize();
                return singleton.productionConnection;
            }
        }

        protected ConnectionManager()
        {
            productionConnection = SWConfigDataSharedLib.Config.Config.readDBConnectionString(additionalKey);
        }

        private ConnectionManager(string connectionString)
        {
            productionConnection = connectionString;
        }

        public static void SetConnectionString(string connectionString)
        {
            singleton = new ConnectionManager(connectionString);
        }

        private static void Initialize()
        {
            if (singleton == null)
            {
                lockObj.EnterWriteLock();
                try
                {
                    // Checked again inside the lock because another thread may have created the
                    // instance between the outer check and acquiring the lock; without it
                    // configuration could be read twice.
                    if (singleton == null)
                    {
                        singleton = new ConnectionManager();
                    }
                }
                finally
                {
                    lockObj.ExitWriteLock();
                }
            }
        }

        public static DbConnection CreateDbConnection(string connectionString)
        {
            // The provider is resolved by its invariant name, and the connection is returned
            // unopened, so the caller opens and disposes it.
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SqlClient");
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }
    }
}

using System.Data.SqlClient;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataSharedLib.Config
{
    public partial class Config
    {
        /// <summary>
        /// Connection string of the product database as configured on this machine (integrated
        /// security). a_sApplicationName names the connecting component to SQL Server. Throws
        /// SConfigException when no database is configured here.
        /// </summary>
        public static string readDBConnectionString(string a_sApplicationName)
        {
            string sInstance;
            string sDBName;
            GetCurrentDatabaseConfiguration(out sInstance, out sDBName);
            if (string.IsNullOrEmpty(sInstance) || string.IsNullOrEmpty(sDBName))
            {
                throw new SConfigException("No configuration database is configured on this machine", true);
            }

            var cBuilder = new SqlConnectionStringBuilder(new SDBConnection(sInstance, sDBName).ConnectionString(false, false));
            if (!string.IsNullOrEmpty(a_sApplicationName))
            {
                cBuilder.ApplicationName = a_sApplicationName;
            }
            return cBuilder.ConnectionString;
        }
    }
}

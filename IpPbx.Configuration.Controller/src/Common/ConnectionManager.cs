/*
 * Supplies the database connection string used across the controller and builds SQL Server
 * connections from it. A single shared instance holds the string. SetConnectionString installs one
 * directly; otherwise the first read of ConnectionString builds one from the configured store
 * using the fixed key. CreateDbConnection and CreateLocalDbConnection only create connection
 * objects through the SqlClient provider factory and set their strings, so opening them is left to
 * callers.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Threading;

namespace IpPbx.Configuration.Controller.Common
{
  public class ConnectionManager
  {
    /// <summary>
    /// Shared instance, null until SetConnectionString or the first ConnectionString read fills it;
    /// each SetConnectionString call replaces it outright.
    /// </summary>
    static ConnectionManager singleton = null;
    static ReaderWriterLockSlim lockObj = new ReaderWriterLockSlim();
    string productionConnection;
    static string additionalKey = "Ippbx ConfigDataStore Configuration";

    public ConnectionManager()
    {
      this.productionConnection = SWConfigDataSharedLib.Config.Config.readDBConnectionString( additionalKey) ;
    }

    private ConnectionManager( string connectionString)
    {
      this.productionConnection = connectionString;
    }

    public static void SetConnectionString( string connectionString)
    {
      singleton = new ConnectionManager( connectionString);
    }

    /// <summary>
    /// The first check skips the lock once the instance exists, and the second check under the
    /// write lock ensures that two threads racing on first use build only one instance.
    /// </summary>
    static void Initialize()
    {
      if (singleton != null)
        return;

      lockObj.EnterWriteLock();
      try
      {
        if (singleton != null)
          return;
        singleton = new ConnectionManager();
      }
      finally
      {
        lockObj.ExitWriteLock();
      }
    }
    public static string ConnectionString
    {
       get
       {
          Initialize();
          return singleton.productionConnection;
       }
    }

    public static System.Data.Common.DbConnection CreateDbConnection(string connectionString)
    {
      System.Data.Common.DbConnection connection = System.Data.Common.DbProviderFactories.GetFactory( "System.Data.SqlClient").CreateConnection();
      connection.ConnectionString = connectionString;
      return connection;
    }

    internal static System.Data.Common.DbConnection CreateLocalDbConnection(string localDbName)
    {
      System.Data.Common.DbConnection connection = System.Data.Common.DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
      // The file named by localDbName is attached through AttachDBFilename, and access uses
      // Windows integrated authentication.
      connection.ConnectionString = "Data Source=(LocalDb)\\v11.0;Initial Catalog=ippbx;Integrated Security=SSPI;AttachDBFilename=" + localDbName;
      return connection;
    }

    public static string GetLocalConnectionString(string localDbName)
    {
      return String.Format("Data Source=(localdb)\\Projects;Initial Catalog=ippbxtest;Integrated Security=True;Connect Timeout=30;Encrypt=False;TrustServerCertificate=False");
    }
  }
}

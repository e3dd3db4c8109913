using System.Data.SqlClient;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace LanvaNexTests
{
    // DBConfig's connection string is process-wide: the tests that set it run one at a time.
    [Collection("DBConfig")]
    public class ConnectionKindTests
    {
        [Fact]
        public void CallDataStoreLicensingAndNetClientConnectToTheProductDatabase()
        {
            // Nothing listens on port 1: only a connection made with the product database's string fails with a
            // SqlException (one without a string fails with "The ConnectionString property has not been initialized").
            DBConfig.setDBConnectionString("Data Source=127.0.0.1,1;Initial Catalog=IpPbx;Connect Timeout=2");
            try
            {
                // IpPbxReport's wait (ConfigDataStoreService), RegistrationManager and MailManager (RenviLix).
                Assert.False(ConnectionManager.TestConnection(out string message, out bool sqlError, SDBConnection.ConnectionType.CallDataStore));
                Assert.True(sqlError, message);
                Assert.Throws<UserDbException>(() => new DMGlobalConfig(SDBConnection.ConnectionType.LicensingConnection).ReadGlobalConfigItem("Server", "Licensing", "ProviderID", null));
                Assert.Throws<UserDbException>(() => new DMGlobalConfig(SDBConnection.ConnectionType.NetClient).ReadGlobalConfigItem("Server", "Mail", "SMTPServer", null));
            }
            finally
            {
                DBConfig.setDBConnectionString(null);
            }
        }

        [Fact]
        public void ManagerMadeForADesignerContainerConnectsToTheProductDatabase()
        {
            DBConfig.setDBConnectionString("Data Source=127.0.0.1,1;Initial Catalog=IpPbx;Connect Timeout=2");
            try
            {
                Assert.Throws<UserDbException>(() => new DMGlobalConfig(new System.ComponentModel.Container()).ReadGlobalConfigItem("Server", "Mail", "SMTPServer", null));
            }
            finally
            {
                DBConfig.setDBConnectionString(null);
            }
        }
    }
}

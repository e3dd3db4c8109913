using Microsoft.Win32;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;
using ZenmeDor.UpdateDACFx;

namespace ZenmeDor.Tests
{
    // The database configuration in the registry (HKLM, kept by Mono in the run's own store, see
    // test.runsettings): written as the setup writes it once its SQL checks passed, read as the
    // setup and the service read it.
    public class DatabaseConfigurationTests
    {
        // The key the setup encrypts the product and reporting connections with.
        internal const string SetupKey = "Ippbx ConfigDataStore Configuration";

        internal static SDBConnection Production()
        {
            return new SDBConnection(@"sqlhost\PBX", "IpPbxCfg") { IntegratedSecurity = false, UserName = "IpPbxLogin", Password = "p'w;d=1" };
        }

        [Fact]
        public void ConnectionsWrittenToTheRegistryAreTheOnesTheSetupReads()
        {
            using (RegistryKey options = Registry.LocalMachine.CreateSubKey(Config.ConfigDataStoreRegistryPath))
                options.DeleteValue(SDBConnection.ReportDBConnectionValueName, false);
            Assert.Throws<SConfigException>(() => Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.Reporting));

            Production().WriteToRegistry(SetupKey);
            new SDBConnection("reporthost", "IpPbxReporting") { IntegratedSecurity = false, UserName = "Reporter", Password = "r" }
                .WriteToRegistry(SetupKey, SDBConnection.ConnectionType.Reporting);

            SDBConnection product = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx);
            Assert.Equal(new[] { @"sqlhost\PBX", "IpPbxCfg", "IpPbxLogin", "p'w;d=1" }, new[] { product.DBInstance, product.DBName, product.UserName, product.Password });
            Assert.False(product.IntegratedSecurity);
            SDBConnection report = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.Reporting);
            Assert.Equal(new[] { "reporthost", "IpPbxReporting", "Reporter" }, new[] { report.DBInstance, report.DBName, report.UserName });

            // The service and the other tools find the product database by instance and name; the
            // password is kept only encrypted.
            string instance, name;
            Config.GetCurrentDatabaseConfiguration(out instance, out name);
            Assert.Equal(@"sqlhost\PBX", instance);
            Assert.Equal("IpPbxCfg", name);
            using (RegistryKey options = Registry.LocalMachine.OpenSubKey(Config.ConfigDataStoreRegistryPath))
                Assert.DoesNotContain("p'w;d=1", (string)options.GetValue(SDBConnection.DBConnectionValueName));
        }

        [Fact]
        public void TheMaintenanceConnectionIsKeptBesideTheProductConnection()
        {
            SDBConnection production = Production();
            production.WriteToRegistry(SetupKey);
            // As the static configuration writes the maintenance login's connection.
            new SDBConnection(production.ConnectionString(false)) { UserName = "IpPbxMaintenance", Password = "m" }
                .WriteToRegistry("CDSMaintenanceAccessKey", "DBMaintenanceData");

            Assert.Equal("IpPbxMaintenance", SDBConnection.FromRegistry("CDSMaintenanceAccessKey", "DBMaintenanceData").UserName);
            Assert.Equal("IpPbxLogin", Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx).UserName);
        }
    }
}

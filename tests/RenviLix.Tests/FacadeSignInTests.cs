using System;
using IpPbx.Web.Model;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// The facades a caller reaches before or without a sign-in of the service (setup, login,
    /// server registration) and the provider facade, which signs its caller in on every call.
    /// </summary>
    [Collection("Facade callers")]
    public class FacadeSignInTests
    {
        /// <summary>
        /// In setup mode ConfigDataStoreService hosts the setup facade without sign-in: the configuration tool hands
        /// the service its store (an encrypted connection string), which the data managers then use.
        /// </summary>
        [Fact]
        public void SetupHandsTheStoreToTheDataManagers()
        {
            FacadeCaller.UseStore();
            string store = "Data Source=127.0.0.1," + FacadeCaller.StorePort + ";Initial Catalog=IpPbxSetup;User ID=cds;Password=cds;Connect Timeout=1";
            using (var setup = new HostedFacade<ISetupFacade>(typeof(CSetupFacadeImpl), FacadeCaller.NextPort()))
            {
                setup.Call(s => s.SetCryptedCDSDBConnectionString(new SDBConnection(store).ToCryptedString(DBConfig.CryptedConnectionKey)));
                setup.Call(s => s.SetIPAddress("127.0.0.1"));
                setup.Call(s => s.SetTCPPort(19700));

                Assert.Equal("IpPbxSetup", SDBConnection.FromCryptedString(DBConfig.CryptedConnectionKey, setup.Call(s => s.GetCryptedCDSDBConnectionString())).DBName);
                Assert.Equal("127.0.0.1", setup.Call(s => s.GetIPAddress()));
                Assert.Equal(19700, setup.Call(s => s.GetTCPPort()));
                Assert.Contains("Initial Catalog=IpPbxSetup", DBConfig.getDBConnectionString());
                Assert.Throws<UserDbException>(() => new DMGlobalConfig().ReadGlobalConfigItem("Server", "LicenseServer", "Host", "", false));
            }
            FacadeCaller.UseStore();
        }

        /// <summary>
        /// The login facade (no sign-in of its own) refuses credentials without a password before
        /// the store, and checks others against the store's users.
        /// </summary>
        [Fact]
        public void LoginChecksTheCredentialsAgainstTheStore()
        {
            FacadeCaller.UseStore();
            using (var login = new HostedFacade<ILogin>(typeof(CLoginImpl), FacadeCaller.NextPort()))
            {
                login.Call(l => l.Ping());
                login.Call(l => l.CheckVersion());

                TException refused = FacadeCaller.Fault(() => login.Call(l => l.AcquireToken(new Credentials { UserName = "alice", Password = "" })));
                Assert.Equal(typeof(SSecurityAccessException).FullName, refused.ExceptionType);
                Assert.Equal(SSecurityAccessException.AccessErr.UserOrPasswordError.ToString(), refused.ErrorCode);

                FacadeCaller.AssertReachedStore(FacadeCaller.Fault(() => login.Call(l => l.AcquireToken(new Credentials { UserName = "alice", Password = "secret" }))));
            }
        }

        /// <summary>
        /// The registration facade of the reporting server: without the licence a client is not
        /// registered (the licence check stays in force); its reporting periods are read from the
        /// reporting store.
        /// </summary>
        [Fact]
        public void ServerRegistrationNeedsTheLicenceAndReadsTheReportingStore()
        {
            FacadeCaller.UseStore();
            using (var registration = new HostedFacade<IServerRegistrationFacade>(typeof(CServerRegistrationFacadeImpl), FacadeCaller.NextPort()))
            {
                registration.Call(r => r.TestConnection());

                Guid reseller = Guid.NewGuid();
                bool granted = true;
                string serial = "unset";
                string client = new SDBConnection("Data Source=127.0.0.1," + FacadeCaller.StorePort + ";Initial Catalog=Tenant7;User ID=cds;Password=cds").ToCryptedString("client key");
                Assert.Equal(Guid.Empty, registration.Call(r => r.RegisterClient(Guid.NewGuid(), Guid.Empty, "tenant7", "pbx7", client, out reseller, out granted, out serial)));
                Assert.False(granted);

                FacadeCaller.AssertReachedStore(FacadeCaller.Fault(() => registration.Call(r => r.GetReportingPeriods(Guid.NewGuid()))));
            }
        }

        /// <summary>
        /// The provider facade signs its caller in on each call: a user without the super
        /// administrator role is told so; with it, the call goes on to the reporting store, whose
        /// failure the facade reports as its own.
        /// </summary>
        [Fact]
        public void ProviderFacadeNeedsTheSuperAdministrator()
        {
            using (var provider = new HostedFacade<ISDCProviderFacade>(typeof(CSDCProviderFacadeImpl), FacadeCaller.NextPort()))
            {
                bool known = false;
                string error = null;
                FacadeCaller.SignIn(FacadeCaller.User("carol", 11, "secret", BuildInRoles.Administrator));
                Assert.False(provider.Call(p => p.IsContainerKnown("carol", "secret", "TENANT7", out known, out error)));
                Assert.Equal("User carol has not the required administration role.", error);

                FacadeCaller.SignIn(FacadeCaller.User("dave", 12, "secret", BuildInRoles.IpPbxSuperAdministrator));
                Assert.False(provider.Call(p => p.IsContainerKnown("dave", "secret", "TENANT7", out known, out error)));
                Assert.Equal("Failed on server site", error);
            }
        }
    }
}

/*
 * Hosts the setup and login facades on loopback net.tcp without security, calls them through plain
 * channels, and exercises the store's user-name and token validators. IssueToken applies the STS
 * certificate and issues a token for user 11. The login and validator tests therefore get past the
 * signature check and end where the user store's SQL fails, which shows up as SNI_ERROR in the
 * fault. Hand-made tokens with a foreign signature, an expired lifetime or another issuer must be
 * refused without reaching the store.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using IpPbx.Certificate;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.Services;
using LanvaNex.Config;
using Microsoft.IdentityModel.Tokens;
using RenviLix.Security;
using RenviLix.Security.WCF;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// The setup and login facades as ConfigDataStoreService hosts them (net.tcp without security) and the validators ConfigDataStoreService
    /// installs: the user-name/password check and the JSON web token the store issues and validates.
    /// </summary>
    [Collection(ServerJobs.Collection)]
    public class SetupLoginTests
    {
        /// <summary>
        /// Setup and login each get their own port, and both hosts share one metadata port.
        /// </summary>
        static readonly int SetupPort = TestPorts.Free(), LoginPort = TestPorts.Free(), MexPort = TestPorts.Free();

        /// <summary>The certificate the store signs its tokens with once it is activated (StsCertCredentials).</summary>
        static readonly X509Certificate2 StsCertificate = Certificate("sts");

        /// <summary>
        /// A self-signed certificate whose key is exportable, usable for signing tokens.
        /// </summary>
        static X509Certificate2 Certificate(string name)
        {
            var generator = new X509CertGenerator();
            generator.SetDistinguishedNames(name, "", "", "", "test", "");
            return generator.CreateRootCert(X509KeyStorageFlags.Exportable);
        }

        /// <summary>A token for user 11 ("ann"), issued by the store.</summary>
        static string IssueToken()
        {
            // The certificate is applied before issuing, so the token is signed with the key the
            // validators later check against.
            StsCertCredentials.ApplyCertificate(StsCertificate);
            var user = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "ann"), new Claim(ClaimTypes.NameIdentifier, "11"),
                new Claim("AdminProfile", ""), new Claim("tenant_domain", "a.example") }));
            return CalleNex.GetSecurityToken(new SPowerCloudPrincipal(user, string.Empty), TimeSpan.FromMinutes(5));
        }

        static WCFHosting Host(Type service, Type contract, int port)
        {
            // AuthentificationType.None matches the clients' SecurityMode.None binding.
            var config = new WCFHosting.ServiceBindConfig(service, contract, false, true, false, WCFHosting.tTcpReceiveTimeout)
                { AuthentificationType = WCFHosting.AuthentificationType.None, MachineName = "localhost" };
            var hosting = new WCFHosting(new[] { config }, "ConfigDatastore", port, MexPort);
            hosting.Start(false);
            return hosting;
        }

        static T Client<T>(int port, string service)
        {
            // The address is the hosting's "ConfigDatastore" base path followed by the
            // implementation's type name.
            return new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress($"net.tcp://localhost:{port}/ConfigDatastore/{service}")).CreateChannel();
        }

        [Fact]
        public void SetupFacadeKeepsTheAddressPortAndDatabaseTheSetupToolGivesAndLoginEndsAtTheUserStore()
        {
            StoreDatabase.AtThisMachine();
            // ConfigDataStoreService in setup mode: the setup and login facades only, on net.tcp without authentication. ConfigDataStoreService puts both
            // on one port; Mono's net.tcp hands every connection of a port to the first host, so each gets its own.
            CSetupFacadeImpl.SetupModusEnabled = true;
            ServerJobs.OnOwnThread(HostAndCallSetupAndLogin);
        }

        static void HostAndCallSetupAndLogin()
        {
            var setupHosting = Host(typeof(CSetupFacadeImpl), typeof(ISetupFacade), SetupPort);
            var loginHosting = Host(typeof(CLoginImpl), typeof(ILogin), LoginPort);
            try
            {
                var setup = Client<ISetupFacade>(SetupPort, "CSetupFacadeImpl");
                Assert.True(setup.IsSetupModusEnabled());
                setup.SetIPAddress("127.0.0.1");
                // The setup port is stored, so the read-back below compares with a known value.
                setup.SetTCPPort((ushort)SetupPort);
                string crypted = new SDBConnection(StoreDatabase.ConnectionString).ToCryptedString(DBConfig.CryptedConnectionKey);
                setup.SetCryptedCDSDBConnectionString(crypted);
                Assert.Equal(("127.0.0.1", (ushort)SetupPort), (setup.GetIPAddress(), setup.GetTCPPort()));
                // Compares the decrypted connection strings rather than the encrypted text.
                Assert.Equal(new SDBConnection(StoreDatabase.ConnectionString).ConnectionString(false),
                    SDBConnection.FromCryptedString(DBConfig.CryptedConnectionKey, setup.GetCryptedCDSDBConnectionString()).ConnectionString(false));

                var login = Client<ILogin>(LoginPort, "CLoginImpl");
                login.Ping();
                // the user's password is checked against the store: here the call ends at its SQL
                var refused = Assert.Throws<FaultException<TException>>(() => login.AcquireToken(new Credentials { UserName = "ann", Password = "secret" }));
                // The SQL error may be carried in the fault detail or in the message, so both are
                // searched.
                Assert.Contains("SNI_ERROR", refused.Detail.Message + refused.Message);
                // a token this store issued passes the signature check and ends at the user's roles in the store
                Assert.False(login.ValidateAccessToken(IssueToken(), out string details));
                Assert.Contains("SNI_ERROR", details);
            }
            finally
            {
                // Both hosts are stopped and the setup flag cleared even when an assert fails.
                setupHosting.Stop();
                loginHosting.Stop();
                CSetupFacadeImpl.SetupModusEnabled = false;
            }
        }

        [Fact]
        public void UserNameAndPasswordAreCheckedAgainstTheStore()
        {
            StoreDatabase.AtThisMachine();
            var validator = new SWCFUserNameValidator();
            // A null password is rejected with ArgumentNullException before the store is asked.
            Assert.Throws<ArgumentNullException>(() => validator.Validate("ann", null));
            var e = Assert.Throws<FaultException>(() => validator.Validate("ann", "secret"));
            Assert.Contains("SNI_ERROR", e.Message);
        }

        [Fact]
        public void IssuedTokenIsValidatedByItsSignatureBeforeTheUserIsLookedUp()
        {
            StoreDatabase.AtThisMachine();
            string token = IssueToken();

            var claims = CalleNex.GetClaimsPrincipal("ann", token);
            // The claims carry the NameIdentifier as user id 11 and the Name as "ann".
            Assert.Equal((11, "ann"), (CalleNex.GetUserID(claims), CalleNex.GetUserName(claims)));
            // The validator goes on to look the user up, which ends at the store's SQL.
            var e = Assert.Throws<FaultException>(() => new JasonWebTokenValidator().Validate("ann", token));
            Assert.Contains("SNI_ERROR", e.Message);
        }

        [Theory]
        [InlineData("foreign signature")]
        [InlineData("expired")]
        [InlineData("other issuer")]
        public void TokensTheStoreDidNotIssueOrThatExpiredAreRefused(string kind)
        {
            StsCertCredentials.ApplyCertificate(StsCertificate);
            // Only "foreign signature" signs with a certificate the store did not apply.
            var signer = kind == "foreign signature" ? Certificate("other") : StsCertificate;
            var now = DateTime.UtcNow;
            var handler = new JwtSecurityTokenHandler();
            string token = handler.WriteToken(handler.CreateToken(new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "ann"), new Claim(ClaimTypes.NameIdentifier, "11") }),
                Issuer = kind == "other issuer" ? "Other.STS" : "IpPbxCDS",
                Audience = "http://www.example.com",
                NotBefore = kind == "expired" ? now.AddHours(-2) : now.AddMinutes(-1),
                Expires = kind == "expired" ? now.AddHours(-1) : now.AddMinutes(5),
                SigningCredentials = new X509SigningCredentials(signer),
            }));

            // ThrowsAny, because each kind fails with a different SecurityTokenException subtype.
            Assert.ThrowsAny<SecurityTokenException>(() => CalleNex.GetClaimsPrincipal("ann", token));
            var e = Assert.Throws<FaultException>(() => new JasonWebTokenValidator().Validate("ann", token));
            // No SQL error in the fault shows the token was refused before any user lookup.
            Assert.DoesNotContain("SNI_ERROR", e.Message);
        }
    }
}

/*
 * Loads single configuration tasks through ConfigurationEngine from a small configuration file and
 * checks what they derive from their parameters, mostly by calling their non-public methods
 * through reflection. Load writes the file, creates a fresh engine with its own OEM value and
 * returns the named task, so each test starts from its own engine; Call invokes a method on an
 * instance or, given a Type, a static one, and rethrows what the method threw. Calls to the store
 * are only checked to fail against a local port where nothing listens, so no store is needed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml;
using IpPbxConfigurationEngine;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.FaxServerConfig;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace ConfigurationTasks.Tests
{
    /// <summary>
    /// The tasks that work through the store's client library: what each applies to its input before it calls
    /// the store (or another host), loaded as the configuration program loads them.
    /// </summary>
    public class StoreTaskTests : IDisposable
    {
        /// <summary>
        /// There is one temporary file per test, because xUnit builds a new instance for each test;
        /// Dispose deletes the file afterwards.
        /// </summary>
        readonly string file = Path.GetTempFileName();
        ConfigurationEngine engine;

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>
        /// Every file also declares UtilityMethodsTask, which tests fetch from the same engine; the
        /// task's Type names the class of that name in the ConfigurationTasks assembly, and the as
        /// cast gives null if the loaded task is not a T.
        /// </summary>
        T Load<T>(string task, string content = "") where T : class
        {
            File.WriteAllText(file, "<IpPbxConfiguration xmlns=\"http://www.oblero.de/schemas/2008/IpPbxConfiguration\">"
                + "<Task Id=\"UtilityMethodsTask\" Type=\"ConfigurationTasks.UtilityMethodsTask, ConfigurationTasks\" />"
                + "<Task Id=\"" + task + "\" Type=\"ConfigurationTasks." + task + ", ConfigurationTasks\">" + content + "</Task>"
                + "</IpPbxConfiguration>");
            engine = new ConfigurationEngine();
            // A new GUID in its 32-hex-digit N format gives each load its own OEM value.
            engine.Parameters.Add("OEM", "Oem" + Guid.NewGuid().ToString("N"));
            engine.Parameters.Add("Culture", "en-US");
            engine.LoadTaskConfiguration(file, true);
            return engine.GetTask(task) as T;
        }

        static object Call(object target, string method, params object[] arguments)
        {
            // A Type as target means a static method, invoked with a null instance; for any other
            // target the method is looked up on its runtime type.
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
                    .Invoke(target is Type ? null : target, arguments);
            }
            catch (TargetInvocationException ex)
            {
                // Unwrapping lets a test assert on the method's own exception, such as
                // IpPbxConfigTaskException, rather than on the reflection wrapper.
                throw ex.InnerException;
            }
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped at once,
            // so the port is known to be free and nothing listens there when the test connects.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void LicenseTask_ReadsItsLicenseParameterElement()
        {
            var task = Load<LicenseTask>("LicenseTask",
                "<l:LicenseParameter xmlns:l=\"http://www.oblero.de/schemas/2008/IpPbxConfiguration/LicenseTask\">"
                + "<l:LicenseMode>Cloud</l:LicenseMode><l:LicenseServer>lic.example.invalid</l:LicenseServer><l:LicenseUser></l:LicenseUser>"
                + "<l:LimitedLicenses><l:LicenseKey>AB-12-CD</l:LicenseKey><l:LicenseKey></l:LicenseKey></l:LimitedLicenses>"
                + "<l:PermanentLicenses><l:LicenseFile>a.lic</l:LicenseFile></l:PermanentLicenses></l:LicenseParameter>");

            Assert.Equal("Cloud", task.Parameters["LicenseMode"]);
            Assert.Equal("lic.example.invalid", task.Parameters["LicenseServer"]);
            // an empty optional element is not stored, so validation reports it missing for the modes needing it
            Assert.False(task.Parameters.ContainsKey("LicenseUser"));
            // the activation key is always there, empty when not given
            Assert.Equal(string.Empty, task.Parameters["LicenseActivationKey"]);
            // keys and files are numbered from 1 in document order, empty keys kept
            Assert.Equal("AB-12-CD", task.Parameters["LicenseKey1"]);
            Assert.Equal(string.Empty, task.Parameters["LicenseKey2"]);
            Assert.Equal("a.lic", task.Parameters["PermanentLicenseFile1"]);
        }

        [Fact]
        public void DefaultLibManager_SignsInAtANamedServerAndTheTasksCallItsStore()
        {
            // Loading DcfConfigTask also loads UtilityMethodsTask into the same engine, and the
            // next line fetches it from there.
            var dcf = Load<DcfConfigTask>("DcfConfigTask");
            var utility = (UtilityMethodsTask)engine.GetTask("UtilityMethodsTask");

            LibManager windows = utility.GetDefaultLibManager("pbx");
            Assert.Equal("pbx", windows.WSBaseUrl);
            Assert.Equal(SProxyObject.AuthenticationMode.Windows, windows.AuthenticationMode);
            Assert.Equal(SProxyObject.BaseProtocol.HTTPTCP, windows.BaseProtocol);
            // a user name without a password keeps Windows sign-in
            Assert.Equal(SProxyObject.AuthenticationMode.Windows, utility.GetDefaultLibManager("pbx", "admin", " ").AuthenticationMode);
            LibManager user = utility.GetDefaultLibManager("pbx", "admin", "secret");
            Assert.Equal(SProxyObject.AuthenticationMode.UsernamePassword, user.AuthenticationMode);
            Assert.Equal("admin", user.Username);
            Assert.Equal("secret", user.Password);

            // the dcfPool user is looked up in the store at the configured server: nothing listens there
            string server = "localhost:" + FreePort();
            dcf.Parameters["IpPbxServerName"] = server;
            // Record.Exception returns what Run threw, or null if it threw nothing, and null would
            // fail the assignability check.
            Assert.IsAssignableFrom<SBaseException>(Record.Exception(() => dcf.Run()));
            // as is the server type of another server, through its admin facade
            Assert.IsAssignableFrom<SBaseException>(Record.Exception(() => utility.GetServerType(server)));
        }

        [Fact]
        public void FaxServer_DefaultsFillOnlyUnsetSettings()
        {
            var task = Load<FaxSrvConfigTask>("FaxSrvConfigTask");
            var fresh = new FaxServerConfigEntry();
            // Three settings an administrator might have changed show which defaults overwrite a
            // set value and which keep it.
            var changed = new FaxServerConfigEntry { H323Alias = "Old", QueueScanInterval = 30, CoverFontFace = "Courier" };

            Call(task, "ApplyDefaultSettings", fresh);
            Call(task, "ApplyDefaultSettings", changed);

            Assert.Equal("Fax", fresh.H323Alias);
            Assert.Equal(10, fresh.QueueScanInterval);
            Assert.Equal("Arial", fresh.CoverFontFace);
            Assert.Equal("Cover.txt", fresh.CoverPageFile);
            Assert.Equal(EActivityLogType.File, fresh.ActivityLogType);
            Assert.True(fresh.TxConfAllowAttachEntireFax);
            // The defaults also set the right text margin, so it is no longer null.
            Assert.False(fresh.IsDefaultTextMarginRightNull);
            // what an administrator set survives, but the alias is the fax user's again
            Assert.Equal("Fax", changed.H323Alias);
            Assert.Equal(30, changed.QueueScanInterval);
            Assert.Equal("Courier", changed.CoverFontFace);
        }

        [Fact]
        public void ServerSettings_NewGlobalConfigurationGetsTheTaskParameters()
        {
            var task = Load<IpPbxSrvConfigTask>("IpPbxSrvConfigTask",
                "<Parameter Name=\"DefaultHoldmusicFile\">C:\\Music\\Hold.wav</Parameter>"
                + "<Parameter Name=\"DefaultChargingUnitCurrency\">EUR</Parameter>"
                + "<Parameter Name=\"DefaultChargingUnitValue\">0.06</Parameter>"
                + "<Parameter Name=\"LocationCountryCode\">49</Parameter>"
                + "<Parameter Name=\"SMTPServerName\">mail.example.invalid</Parameter>"
                + "<Parameter Name=\"SMTPServerFromAddress\">pbx@example.invalid</Parameter>"
                + "<Parameter Name=\"SMTPServerAuthenticationUser\">pbx</Parameter>"
                + "<Parameter Name=\"SMTPServerAuthenticationPassword\">secret</Parameter>");
            var entry = new GlobalConfigEntry();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so parsing "0.06" by the current culture would
            // not give 0.06; finally restores the culture so other tests on this thread are
            // unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Call(task, "SetGlobalHoldMusicParameter", entry, true);
                Call(task, "SetGlobalISDNChargesParameter", entry, true);
                Call(task, "SetGlobalVoicemailParameter", entry, true);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // only the hold music's file name is stored
            Assert.Equal("Hold.wav", entry.HoldMusicFile);
            // Volume 100 and port 25 are not among the parameters, so they come from the task
            // itself.
            Assert.Equal(100, entry.HoldmusicVolume);
            Assert.Equal("EUR", entry.ChargingUnitCurrency);
            // the value is read with a decimal point whatever the machine's culture
            Assert.Equal(0.06f, entry.ChargingUnitValue);
            // least cost routing needs its feature installed (no product here)
            Assert.False(entry.LCREnabled);
            Assert.Equal("mail.example.invalid", entry.MailServer);
            Assert.Equal("pbx@example.invalid", entry.VoiceMailSenderAddress);
            Assert.True(entry.UseSMTPAuthentication);
            Assert.Equal("pbx", entry.SMTPUser);
            Assert.Equal(25, entry.SmtpPort);
            // with a mail server the voicemail greeting is the one that records
            Assert.Equal("Voicemail.wav", entry.DefaultVoiceMailFile);

            // A second pass with no SMTP user and an empty server name turns authentication off,
            // leaves the user null and chooses the greeting that does not record.
            entry = new GlobalConfigEntry();
            task.Parameters.Remove("SMTPServerAuthenticationUser");
            task.Parameters["SMTPServerName"] = string.Empty;
            Call(task, "SetGlobalVoicemailParameter", entry, true);
            Assert.False(entry.UseSMTPAuthentication);
            Assert.True(entry.IsSMTPUserNull);
            Assert.Equal("VoicemailNoRecording.wav", entry.DefaultVoiceMailFile);
        }

        [Theory]
        [InlineData("Admin", "admin.login", "Passw0rd!", true)]
        [InlineData("Ad@min", "admin", "Passw0rd!", false)]
        [InlineData("Admin", "ad!min", "Passw0rd!", false)]
        [InlineData("Admin", "admin", "password", false)]
        [InlineData("Admin", "admin", "Pa0!", false)]
        public void UsersGroups_AdministratorNameLoginAndPasswordRules(string name, string login, string password, bool valid)
        {
            var task = Load<UsersGroupsConfigTask>("UsersGroupsConfigTask");
            // && stops at the first check that fails; each false row changes one input of a valid
            // one: the name's @, the login's !, a password without digit or symbol, a password too
            // short.
            bool result = (bool)Call(task, "ValidateCharacters", name, true)
                && (bool)Call(task, "ValidateCharacters", login, false)
                && (bool)Call(task, "IsPasswordValid", password);
            Assert.Equal(valid, result);
        }

        [Fact]
        public void Database_FileStorageAccountIsSplitIntoDomainAndUser()
        {
            string Split(string account)
            {
                // The out parameters come back through the arguments array, so after the call
                // slots 1 and 2 hold the domain and the user.
                var arguments = new object[] { account, null, null };
                Call(typeof(IpPbxDBConfigTask), "ExtractDomainAndUserName", arguments);
                return arguments[1] + "|" + arguments[2];
            }

            Assert.Equal("CORP|files", Split(@"CORP\files"));
            Assert.Equal("corp.example|files", Split("files@corp.example"));
            // With neither a backslash nor an @, the domain is this machine's name.
            Assert.Equal(Environment.MachineName + "|files", Split("files"));
            // With two backslashes the account cannot be split, and the method throws.
            Assert.Throws<IpPbxConfigTaskException>(() => Split(@"a\b\c"));
        }

        [Fact]
        public void ManagementService_ForbiddenRolesMustAllBeRoles()
        {
            var task = Load<ManagementServiceConfigTask>("ManagementServiceConfigTask");
            Assert.True((bool)Call(task, "AreValidForbiddenRoles", "Tenant,ServiceProvider"));
            // Empty entries between commas are accepted, so a list of only commas passes.
            Assert.True((bool)Call(task, "AreValidForbiddenRoles", ",,"));
            // One name that is not a role is enough to reject the whole list.
            Assert.False((bool)Call(task, "AreValidForbiddenRoles", "Tenant,Operator"));
        }

        [Fact]
        public void Firmware_ShippedInformationFileMatchesItsSchema()
        {
            var task = Load<FirmwareConfigTask>("FirmwareConfigTask");
            // The method takes no arguments; it finds and loads the shipped information file by
            // itself.
            var document = (XmlDocument)Call(task, "LoadFirmwareInformationDocument");
            var names = new XmlNamespaceManager(document.NameTable);
            // The file's elements are in this default namespace, and XPath matches them only
            // through a prefix bound to it.
            names.AddNamespace("f", "http://www.oblero.de/schemas/2008/IpPbxFirmwareInfo");
            Assert.NotNull(document.SelectSingleNode("/f:FirmwareInfo/f:FirmwareServer/f:FtpServerName", names));
            Assert.NotNull(document.SelectSingleNode("/f:FirmwareInfo/f:FirmwareFiles", names));
        }
    }
}

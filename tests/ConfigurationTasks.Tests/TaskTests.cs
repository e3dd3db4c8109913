/*
 * Runs configuration tasks the way the configuration program does. Each test writes a task
 * configuration file naming task types, loads it into a fresh ConfigurationEngine that carries an
 * OEM and a culture parameter, and checks the result through ValidateQueuedTaskParameter and the
 * messages the engine logs. Load always puts UtilityMethodsTask in front of the given tasks, and
 * the server-type and hosted-setup tests fetch it from the engine. Registry options go under a
 * per-instance OEM key in HKLM, and Dispose removes that key and the temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ConfigurationTasks;
using IpPbxConfigurationEngine;
using Microsoft.Win32;
using Xunit;

namespace ConfigurationTasks.Tests
{
    /// <summary>
    /// The tasks as the configuration program runs them: loaded by their Type= names from a configuration file
    /// into IpPbxConfigurationEngine's engine, with the OEM and culture the program adds.
    /// </summary>
    public class TaskTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own
        /// SOFTWARE\&lt;oem&gt; key and can't see option values written by another test.
        /// </summary>
        readonly string oem = "Oem" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// GetTempFileName creates an empty file; Load overwrites it on every call and Dispose
        /// deletes it.
        /// </summary>
        readonly string file = Path.GetTempFileName();
        /// <summary>
        /// Collects every message the engine logs; the validation tests search it for the exact
        /// text of the failing parameter check.
        /// </summary>
        readonly List<string> log = new List<string>();
        // A task holds its engine by a weak reference: the caller keeps the engine, as the program does.
        ConfigurationEngine engine;

        public void Dispose()
        {
            File.Delete(file);
            // The false argument stops DeleteSubKeyTree from throwing when a test never wrote an
            // option and the key doesn't exist.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\" + oem, false);
        }

        /// <summary>
        /// The Id doubles as the class name. For example, Task("RestartServicesTask") gives
        /// Type="ConfigurationTasks.RestartServicesTask, ConfigurationTasks" with an empty body.
        /// </summary>
        static string Task(string id, string parameters = "")
        {
            return "<Task Id=\"" + id + "\" Type=\"ConfigurationTasks." + id + ", ConfigurationTasks\">" + parameters + "</Task>";
        }

        /// <summary>
        /// Name and value are concatenated without XML escaping, so test values must not contain
        /// markup characters.
        /// </summary>
        static string Parameter(string name, string value)
        {
            return "<Parameter Name=\"" + name + "\">" + value + "</Parameter>";
        }

        /// <summary>
        /// Each call replaces both the file and the engine field, so a test can load twice. The log
        /// handler is attached before LoadTaskConfiguration, so messages raised while loading are
        /// captured too.
        /// </summary>
        ConfigurationEngine Load(string tasks)
        {
            File.WriteAllText(file, "<IpPbxConfiguration xmlns=\"http://www.oblero.de/schemas/2008/IpPbxConfiguration\">"
                + Task("UtilityMethodsTask") + tasks + "</IpPbxConfiguration>");
            engine = new ConfigurationEngine();
            engine.MessageLogged += (sender, e) => log.Add(e.Message);
            engine.Parameters.Add("OEM", oem);
            engine.Parameters.Add("Culture", "en-US");
            engine.LoadTaskConfiguration(file, true);
            return engine;
        }

        /// <summary>
        /// CreateSubKey opens the key path or creates it, so the first option written for a service
        /// creates HKLM\SOFTWARE\&lt;oem&gt;\&lt;service&gt;\CurrentVersion\Options. Writing under
        /// HKLM needs write access to that hive.
        /// </summary>
        void SetOption(string service, string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\" + oem + @"\" + service + @"\CurrentVersion\Options"))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Each row supplies only one parameter, given, set to "x". Validation must fail, and the
        /// log must name missing, a required parameter that was not supplied.
        /// </summary>
        [Theory]
        [InlineData("DeleteCdrsConfigTask", "DeleteCdrsUserName", "DeleteCdrsPassword")]
        [InlineData("RestartServicesTask", "Service2", "Service1")]
        [InlineData("TraceToolConfigTask", "UploadPartnerUrl", "CustomTraceLevelFile")]
        [InlineData("DependentSvcConfigTask", "ServerName", "IpPbxServerName")]
        [InlineData("DcfConfigTask", "Service1", "IpPbxServerName")]
        [InlineData("MEMConfigTask", "Service1", "IpPbxServerName")]
        [InlineData("UsersGroupsConfigTask", "AdministratorAccountLogin", "IpPbxServerName")]
        [InlineData("IMConfigurationTask", "IpPbxServerName", "UseNewIMService")]
        [InlineData("ManagementServiceConfigTask", "IpPbx.Mgmt.Port", "UpgradeCode")]
        public void Validation_NamesTheMissingParameter(string task, string given, string missing)
        {
            var engine = Load(Task(task, Parameter(given, "x")));

            Assert.False(engine.ValidateQueuedTaskParameter());
            Assert.Contains("IpPbxConfigurationEngine.BaseConfigurationTask.IsParameterPresent: Parameter '" + missing + "' is missing", log);
        }

        [Fact]
        public void PhoneWhitelistUpdate_CreateScheduledTaskMustBeBoolean()
        {
            // "maybe" is not one of the six accepted spellings, so validation fails and logs which
            // values are allowed.
            var engine = Load(Task("PhoneWhitelistUpdateConfigTask", Parameter("CreateScheduledTask", "maybe")));
            Assert.False(engine.ValidateQueuedTaskParameter());
            Assert.Contains(log, m => m.EndsWith("Parameter 'CreateScheduledTask', value maybe is not a boolean value. Use 'true', 'false', '1', '0', 'yes' or 'no'.", StringComparison.Ordinal));

            engine = Load(Task("PhoneWhitelistUpdateConfigTask", Parameter("CreateScheduledTask", "no")));
            // An accepted value is converted in place: the text "no" is stored as the bool false
            // checked below.
            Assert.True(engine.ValidateQueuedTaskParameter());
            // DoWork reads the parameter as a bool.
            Assert.Equal(false, engine.GetTask("PhoneWhitelistUpdateConfigTask").Parameters["CreateScheduledTask"]);
        }

        /// <summary>
        /// The StandbyType option under IpPbxSrv decides the result regardless of case: "master"
        /// gives Master, "STANDBY" gives Standby, and an empty value gives Standalone.
        /// </summary>
        [Theory]
        [InlineData("master", UtilityMethodsTask.ServerType.Master)]
        [InlineData("STANDBY", UtilityMethodsTask.ServerType.Standby)]
        [InlineData("", UtilityMethodsTask.ServerType.Standalone)]
        public void ServerType_OfThisComputerComesFromTheServerOptions(string standbyType, UtilityMethodsTask.ServerType expected)
        {
            var utility = (UtilityMethodsTask)Load(string.Empty).GetTask("UtilityMethodsTask");
            // Under a fresh OEM no option key exists yet, so the call throws instead of defaulting
            // to Standalone.
            Assert.Throws<IpPbxConfigTaskException>(() => utility.GetServerType(string.Empty));

            SetOption("IpPbxSrv", "StandbyType", standbyType);
            // The same instance returns a value once the option is written, so the value is read
            // from the registry on each call rather than cached.
            Assert.Equal(expected, utility.GetServerType(string.Empty));
        }

        [Fact]
        public void HostedSetup_IsInstallationTypeOne()
        {
            var utility = (UtilityMethodsTask)Load(string.Empty).GetTask("UtilityMethodsTask");
            // This makes the General options key exist without an InstallationType value, which
            // still counts as not hosted; only InstallationType "1" makes IsHostedSetup true.
            SetOption("General", "Other", "x");
            Assert.False(utility.IsHostedSetup());

            SetOption("General", "InstallationType", "1");
            Assert.True(utility.IsHostedSetup());
        }
    }
}

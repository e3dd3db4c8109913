/*
 * Runs the IpPbxConfig executable as a child process under mono and checks its exit code and
 * console text for help, validation, configuration and an invalid switch combination. xUnit
 * creates one instance per test, so each test gets its own temporary home folder, which serves as
 * working directory, HOME and registry store and is deleted again in Dispose. Run builds the
 * command line, closes input at once, collects all output and returns the exit code. Example
 * copies the shipped example configuration into that folder with one text edit, so a single task
 * rule or schema element can be broken. The last test calls the private AskYesNo method by
 * reflection inside the test process instead of starting the program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace IpPbxConfig.Tests
{
    /// <summary>Starts IpPbxConfig.exe under Mono with a switch and reads its exit code and output.</summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so repeated or parallel test
        /// instances never share a folder or its registry data.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "ippbxconfig_" + Guid.NewGuid().ToString("N"));

        public ProgramTests()
        {
            Directory.CreateDirectory(home);
        }

        public void Dispose()
        {
            // Recursive, so the registry folder and any trace files the program wrote inside the
            // home folder go with it.
            Directory.Delete(home, true);
        }

        static string Bin(string file)
        {
            // IpPbxConfig.exe and the example IpPbxConfiguration.xml are expected beside the test
            // assembly in its base directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        int Run(string arguments, out string output)
        {
            // Only the executable path is quoted here; arguments are appended unchanged, so
            // callers quote paths that may contain spaces themselves.
            var start = new ProcessStartInfo("mono", "\"" + Bin("IpPbxConfig.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                WorkingDirectory = home
            };
            // The program's registry and trace files stay in this test's folder.
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "registry");
            // Asks mono to map file paths case-insensitively and across path separators, so
            // Windows-style paths used by the program still resolve.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                // Closing input before reading means any prompt sees end of input at once and
                // cannot block the test; the AskYesNo test shows that this answers No.
                process.StandardInput.Close();
                // Reading everything before WaitForExit keeps the child from blocking on a full
                // output pipe while the test waits for it to end.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        string Example(Func<string, string> change)
        {
            string file = Path.Combine(home, "config.xml");
            // The change function receives the whole example XML and returns the edited text,
            // which is written to config.xml in the test's home folder.
            File.WriteAllText(file, change(File.ReadAllText(Bin("IpPbxConfiguration.xml"))));
            return file;
        }

        /// <summary>
        /// Each of these argument lines must print the full help text and end with
        /// ExitCode.Success.
        /// </summary>
        [Theory]
        [InlineData("/?")]
        [InlineData("-?")]
        [InlineData("/y /verbose")]
        public void Help_ListsEverySwitchWithItsText(string arguments)
        {
            string output;
            Assert.Equal((int)ExitCode.Success, Run(arguments, out output));
            Assert.Contains("Changes the IpPbx configuration.", output);
            Assert.Contains("  /vc \"Config File\"          Validate configuration file. Does not execute the file", output);
            // A "\n" in a description continues under the text column.
            Assert.Contains("When filename is not set an unique filename will be used", output);
            // Carriage returns are dropped so the check works for both line endings; the continued
            // line must follow a newline with exactly 29 spaces, the width of the switch column.
            Assert.Matches(@"\n {29}When filename", output.Replace("\r", string.Empty));
        }

        [Fact]
        public void ValidateConfigurationFile_TheExampleIsValid()
        {
            string output;
            // With /verbose the output traces each task's ValidateParameter result and the task
            // queue's progress up to 100.
            Assert.Equal((int)ExitCode.Success, Run("/vc \"" + Bin("IpPbxConfiguration.xml") + "\" /verbose", out output));
            Assert.Contains("ConfigurationTasks.DeleteCdrsConfigTask.ValidateParameter: done, result=True", output);
            Assert.Contains("TaskQueue progress 100", output);
        }

        [Fact]
        public void ValidateConfigurationFile_ATaskRuleFails()
        {
            // Removing the Service1 parameter keeps the XML valid against the schema but breaks a
            // task's parameter rule, which ends with InvalidConfigurationFile.
            string file = Example(xml => xml.Replace("<Parameter Name=\"Service1\">IpPbxCDS</Parameter>", string.Empty));
            string output;
            Assert.Equal((int)ExitCode.InvalidConfigurationFile, Run("/vc " + file, out output));
            Assert.Contains("Parameter 'Service1' is missing", output);
        }

        [Fact]
        public void ValidateConfigurationFile_TheSchemaFails()
        {
            // Dropping the Id attribute breaks the schema itself; that ends with
            // ExitCode.Exception and the validator's message instead.
            string file = Example(xml => xml.Replace("<Task Id=\"RestartServicesTask\" ", "<Task "));
            string output;
            Assert.Equal((int)ExitCode.Exception, Run("/vc " + file, out output));
            Assert.Contains("The required attribute 'Id' is missing.", output);
        }

        [Fact]
        public void Configure_RunsTheTasksUpToTheTaskScheduler()
        {
            // The example is cut just before the DependentSvcConfigTask element, one
            // PhoneWhitelistUpdateConfigTask with CreateScheduledTask=false is appended and the
            // root element is closed again; the ordinal search does not depend on culture.
            string file = Example(xml => xml.Substring(0, xml.IndexOf("  <Task Id=\"DependentSvcConfigTask\"", StringComparison.Ordinal))
                + "  <Task Id=\"PhoneWhitelistUpdateConfigTask\" Type=\"ConfigurationTasks.PhoneWhitelistUpdateConfigTask, ConfigurationTasks\">"
                + "<Parameter Name=\"CreateScheduledTask\">false</Parameter></Task>\n</IpPbxConfiguration>");
            string output;
            Assert.Equal((int)ExitCode.Success, Run("/c " + file + " /verbose", out output));
            Assert.Contains("PhoneWhitelistUpdateConfigTask.DoWork: CreateScheduledTask=False", output);
            // The old task is removed through Task Scheduler, which Mono cannot reach (no ole32).
            Assert.Contains("Could not delete scheduled task 'PhoneWhitelistUpdate'", output);
            Assert.Contains("Finished running tasks.", output);
        }

        [Fact]
        public void Configure_AFailingTaskEndsWithException()
        {
            string output;
            // The full example runs with an extra /cp switch; the run reaches
            // DependentSvcConfigTask, and that task's exception makes the whole program end with
            // ExitCode.Exception.
            Assert.Equal((int)ExitCode.Exception, Run("/c \"" + Bin("IpPbxConfiguration.xml") + "\" /cp \"Service3=QueueManager\"", out output));
            // DependentSvcConfigTask asks the service manager for the installed services.
            Assert.Contains("Exception in Task 'DependentSvcConfigTask'", output);
            Assert.Contains("IpPbxConfig failed, Exception:", output);
        }

        [Fact]
        public void BackupWithRestore_IsAnInvalidCombination()
        {
            string output;
            // Both invalid combinations are reported in the same run, each with its own message,
            // and the exit code is InvalidParameter.
            Assert.Equal((int)ExitCode.InvalidParameter, Run("/backup /restore", out output));
            Assert.Contains("/backup only allows /file, /ex and /verbose", output);
            Assert.Contains("/restore requires /file", output);
        }

        [Fact]
        public void AskYesNo_EndOfInputAnswersNo()
        {
            // AskYesNo is private and static in IpPbxConfig.Program, so it is found through the
            // assembly of the public ExitCode type.
            MethodInfo ask = typeof(ExitCode).Assembly.GetType("IpPbxConfig.Program").GetMethod("AskYesNo", BindingFlags.NonPublic | BindingFlags.Static);
            TextReader input = Console.In;
            // An empty reader makes the first read return end of input; the finally block restores
            // the real console input for later tests in the same process.
            Console.SetIn(new StringReader(string.Empty));
            try
            {
                // Running on a task with a 10 second limit turns a hang into a failed assertion
                // instead of a test run that never ends.
                Task<bool> answer = Task.Run(() => (bool)ask.Invoke(null, new object[] { "Restart the services" }));
                Assert.True(answer.Wait(10000));
                Assert.False(answer.Result);
            }
            finally
            {
                Console.SetIn(input);
            }
        }
    }
}

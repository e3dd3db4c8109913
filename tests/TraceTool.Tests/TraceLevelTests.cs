/*
 * Runs the trace tool end to end against an Installation: first the default trace level set, then
 * a custom XML set loaded from a file. After each run it checks the registry tracing key, the
 * service .config switches and the tool's list of applied sets.
 */
using System.IO;
using Microsoft.Win32;
using TraceTool.Classes;
using Xunit;

namespace TraceTool.Tests
{
    /// <summary>
    /// Joins the Installation collection, whose definition below turns off parallel runs, because
    /// every Installation uses the same HKLM key and settings file.
    /// </summary>
    [Collection("Installation")]
    public class TraceLevelTests
    {
        /// <summary>
        /// The trace level job: the default set replaces every module level in the registry and in the
        /// .config; a custom set then adds its levels on top, and the tool lists it as applied.
        /// </summary>
        [Fact]
        public void DefaultThenCustomSet_AreWrittenToRegistryAndConfigFile()
        {
            using (Installation installation = new Installation())
            {
                string output;
                // Passing output as the message shows the tool's text whenever the exit code is
                // not 0.
                Assert.True(installation.Run(out output, "/silent", "/default") == 0, output);

                using (RegistryKey tracing = installation.OpenTracingKey())
                {
                    // The defaults replace QueueMgr 7 with 4, drop Extra (which the default set
                    // does not name) and add Options.
                    Assert.Equal(4, tracing.GetValue("QueueMgr"));
                    Assert.Null(tracing.GetValue("Extra"));
                    Assert.Equal(182, tracing.GetValue("Options"));
                }
                // In the .config the module ID switch goes from 4 to 3 and CDSWebServices is
                // removed, the same replace-all rule as in the registry.
                Assert.Equal("3", installation.Switch("CDSServiceModuleID"));
                Assert.Null(installation.Switch("CDSWebServices"));
                // A fresh TraceToolSettings reads the file the tool just wrote; Assert.Single also
                // proves the list holds exactly one entry.
                Assert.Equal("Default", Assert.Single(new TraceToolSettings().AppliedTraceLevels).name);

                string custom = Path.Combine(installation.Root, "custom.xml");
                // The set includes Broken with Level -1, which must not be written, and
                // CDSWebServices 4, which lets the checks below show that the custom set adds on
                // top of the defaults.
                File.WriteAllText(custom,
                    "<TraceLevels xmlns=\"http://www.oblero.de/TraceTool/TraceLevels\" Name=\"Queue debugging\">" +
                    "<TraceApplication Name=\"QueueManager\"><Module Name=\"QueueMgr\" Level=\"9\" /><Module Name=\"Broken\" Level=\"-1\" /></TraceApplication>" +
                    "<TraceApplication Name=\"ConfigDataStoreService\"><Module Name=\"CDSWebServices\" Level=\"4\" /></TraceApplication>" +
                    "</TraceLevels>");
                Assert.True(installation.Run(out output, "/silent", "/load", custom) == 0, output);
                Assert.Contains("Queue debugging", output);

                using (RegistryKey tracing = installation.OpenTracingKey())
                {
                    Assert.Equal(9, tracing.GetValue("QueueMgr"));
                    Assert.Null(tracing.GetValue("Broken"));
                }
                // The module ID switch is still 3 after the custom load, which shows the load adds
                // to the defaults instead of replacing them.
                Assert.Equal("3", installation.Switch("CDSServiceModuleID"));
                Assert.Equal("4", installation.Switch("CDSWebServices"));
                // Index 1 because Default stays at index 0 and the custom set is appended after
                // it.
                AppliedTraceLevel applied = new TraceToolSettings().AppliedTraceLevels[1];
                Assert.Equal("Queue debugging", applied.name);
                Assert.Equal(custom, applied.file);
                Assert.Equal(AppliedTraceLevel.Applied.Add, applied.applied);

                // A /load with no file name must fail with exit code 2.
                Assert.Equal(2, installation.Run(out output, "/silent", "/load"));
            }
        }
    }

    /// <summary>
    /// DisableParallelization keeps tests in this collection from running alongside any other
    /// collection.
    /// </summary>
    [CollectionDefinition("Installation", DisableParallelization = true)]
    public class InstallationCollection
    {
    }
}

/*
 * Runs the trace tool's clean-up as its scheduled task would, against a temporary installation
 * with trace and dump folders, and checks which files remain. Limits are set through AutoCleanUp
 * before each run, and the run itself gets only the silent and clean-up switches. The Installation
 * collection keeps these tests, which set the same clean-up limits, from running at once.
 */
using System.IO;
using TraceTool.Classes;
using Xunit;

namespace TraceTool.Tests
{
    [Collection("Installation")]
    public class CleanUpTests
    {
        /// <summary>
        /// What the scheduled task runs; returns the files it deleted.
        /// </summary>
        private static string CleanUp(Installation installation)
        {
            string output;
            // A non-zero exit fails the test with the tool's output as the message; trimming lets
            // an empty report equal an empty string.
            Assert.True(installation.Run(out output, "/silent", "/cleanup") == 0, output);
            return output.Trim();
        }

        /// <summary>
        /// Clean-up by number: of each trace (its name without the date) the newest files stay, in the trace
        /// and the dump folder; other traces keep theirs.
        /// </summary>
        [Fact]
        public void LimitByFiles_KeepsTheNewestFilesOfEachTrace()
        {
            using (Installation installation = new Installation())
            {
                string t = installation.TraceFolder;
                // The third argument is the file's age in days, as the day-limit test relies on;
                // the zipped file counts in the same QueueManager trace as the plain logs.
                string old = installation.AddFile(t, "QueueManager-20261201.log", 5);
                string older = installation.AddFile(t, "QueueManager-20261130.log.zip", 6);
                string newest = installation.AddFile(t, "QueueManager-20261205.log", 0);
                string second = installation.AddFile(t, "QueueManager-20261204.log", 1);
                string other = installation.AddFile(t, "IpPbxSrv-20261101.log", 30);
                string dumpOld = installation.AddFile(installation.DumpFolder, "IpPbxSrv-1.dmp", 3);
                string dumpNew = installation.AddFile(installation.DumpFolder, "IpPbxSrv-2.dmp", 2);

                AutoCleanUp cleanUp = new AutoCleanUp();
                cleanUp.LimitSchema = TraceToolSettings.CleanUpLimit.Files;
                cleanUp.LimitValue = 2;
                // With two kept, the files aged 0 and 1 stay and those aged 5 and 6 go; the single
                // IpPbxSrv trace and both dump files are within the limit.
                CleanUp(installation);

                Assert.True(File.Exists(newest) && File.Exists(second) && File.Exists(other));
                Assert.False(File.Exists(old) || File.Exists(older));
                Assert.True(File.Exists(dumpNew) && File.Exists(dumpOld));

                // Lowering the limit to one leaves only the newest of each group; the two dumps
                // form one group, so the three-day-old one goes.
                cleanUp.LimitValue = 1;
                CleanUp(installation);
                Assert.False(File.Exists(second) || File.Exists(dumpOld));
                Assert.True(File.Exists(newest) && File.Exists(dumpNew));
            }
        }

        /// <summary>
        /// Clean-up by age deletes what was last written before the limit; unlimited deletes nothing.
        /// </summary>
        [Fact]
        public void LimitByDays_DeletesOlderFiles_UnlimitedKeepsAll()
        {
            using (Installation installation = new Installation())
            {
                string t = installation.TraceFolder;
                string today = installation.AddFile(t, "QueueManager-a.log", 0);
                string yesterday = installation.AddFile(t, "QueueManager-b.log", 1);
                string old = installation.AddFile(t, "QueueManager-c.log", 10);
                string oldDump = installation.AddFile(installation.DumpFolder, "x.dmp", 10);

                AutoCleanUp cleanUp = new AutoCleanUp();
                cleanUp.LimitSchema = TraceToolSettings.CleanUpLimit.Unlimited;
                // Unlimited deletes nothing, so the report is empty.
                Assert.Equal("", CleanUp(installation));

                cleanUp.LimitSchema = TraceToolSettings.CleanUpLimit.Days;
                cleanUp.LimitValue = 2;
                // Files one day old or newer stay; the ten-day-old trace and dump are deleted in
                // both folders.
                CleanUp(installation);
                Assert.True(File.Exists(today) && File.Exists(yesterday));
                Assert.False(File.Exists(old) || File.Exists(oldDump));
            }
        }
    }
}

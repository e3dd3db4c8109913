/*
 * Checks tracing and the mapping of exceptions to client faults. The trace test puts a file
 * listener first, writes through a module trace source at changing switch levels and reads the
 * file back; the finally block removes and closes the listener before deleting its folder, since
 * an open listener would hold the file. The second test turns library exceptions into TException
 * details and checks that the fault helper passes faults through and wraps anything else.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using Xunit;

namespace SWConfigDataSharedLib.Tests
{
    public class TracingTests
    {
        [Fact]
        public void TraceLinesGoToTheConfiguredTraceFileAsTheSwitchAllows()
        {
            // A GUID keeps each run's folder apart, so the line count starts from an empty file.
            string folder = Path.Combine(Path.GetTempPath(), "swtrace-" + Guid.NewGuid().ToString("N"));
            // the form the application's .config gives the listener: "<name>, <folder>"
            var listener = new STraceListener("UnitTest, " + folder);
            // first, so it is the trace file the library reports even when tracing was set up before
            Trace.Listeners.Insert(0, listener);
            try
            {
                var trace = new STraceInfo(TraceModules.CTI, typeof(TracingTests));
                trace.TraceInfo("Run", "value {0}", 5);
                // The switch starts below Verbose, so this line is not written and the file ends
                // up with three lines.
                trace.TraceVerbose("Run", "hidden at the default level");
                trace.TraceSwitch.Level = TraceLevel.Verbose;
                trace.TraceVerbose("Run", "shown at verbose");
                trace.TraceSwitch.Level = TraceLevel.Info;
                trace.TraceException(new InvalidOperationException("outer", new ArgumentException("inner")));
                // Flush before reading, or buffered lines may be missing from the file.
                listener.Flush();

                Assert.Equal(folder, STrace.GetCurrentTraceFolder().FullName);
                string[] lines = File.ReadAllLines(listener.CurrentFile);
                Assert.Equal(3, lines.Length);
                Assert.EndsWith(" INFO [CTI] TracingTests.Run: value 5", lines[0]);
                Assert.EndsWith(" VERB [CTI] TracingTests.Run: shown at verbose", lines[1]);
                // An error line starts with *ERR, names only the type, and chains the inner
                // exception after an arrow.
                Assert.EndsWith("*ERR [CTI] TracingTests: System.InvalidOperationException: outer ---> System.ArgumentException: inner", lines[2]);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                listener.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExceptionsReachTheClientAsTExceptionWithTheMessageIdAsText()
        {
            var access = new SSecurityAccessException(SSecurityAccessException.AccessErr.PermissionDenied, SMessageResources.SvcPermissionDeniedForChange, "alice", 3);
            TException detail = SSoapException.CreateTException(access);
            // The message is the resource name followed by the arguments joined by commas, and the
            // detail carries the arguments as strings.
            Assert.Equal("SvcPermissionDeniedForChange: alice, 3", access.Message);
            Assert.Equal(typeof(SSecurityAccessException).FullName, detail.ExceptionType);
            Assert.Equal("SvcPermissionDeniedForChange", detail.MessageResource);
            Assert.Equal(new[] { "alice", "3" }, detail.Arguments);

            // Here the error code is the name of the enum member.
            Assert.Equal("DbAccessFailed", new UserDbException(UserDbException.Err.DbAccessFailed, "timeout").CreateTException().ErrorCode);

            // a fault passes through unchanged; any other exception is traced and wrapped
            var fault = new FaultException<TException>(detail);
            Assert.Same(fault, SSoapException.getException(fault, null));
            // Anything that is not already a fault comes back as a new fault whose detail carries
            // the original message.
            var wrapped = Assert.IsType<FaultException<TException>>(SSoapException.getException(new IOException("disk"), null));
            Assert.Equal("disk", wrapped.Detail.Message);
        }
    }
}

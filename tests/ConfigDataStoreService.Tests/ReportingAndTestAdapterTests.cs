/*
 * Drives services and the test adapter of the config data store in this process through
 * ServiceRun, then checks what they write to the trace and the event log. The two service tests
 * point the registry at a loopback database where nothing listens and create the
 * LicensingAndReporting service by reflection. Each starts it, waits for its first failed database
 * check and stops it, expecting no hosting to follow. The third test starts TestAdapter against an
 * unreachable SQL Server and expects it to fail and to clear its connection string on Stop.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace ConfigDataStoreService.Tests
{
    /// <summary>
    /// Tests of one xunit collection run one after another; these share registry values and the
    /// process-wide trace listeners, so parallel runs would mix their traces.
    /// </summary>
    [Collection("IpPbxCDSService")]
    public class ReportingAndTestAdapterTests
    {
        [Fact]
        public void IpPbxReportWaitsForItsDatabaseBeforeHostingTheRegistrationFacade()
        {
            ServiceRun.ConfigureDatabase(true);
            const string Source = "IpPbxLicensingAndReporting";
            // The type is fetched by name from the ConfigDataStore assembly; passing true lets
            // Activator use a non-public constructor.
            var service = (ServiceBase)Activator.CreateInstance(typeof(ConfigDataStore).Assembly.GetType("ConfigDataStoreService.LicensingAndReporting"), true);
            using (var run = new ServiceRun())
            {
                // OnStart returns at once; its worker tests the product database (the registry's instance, where
                // nothing listens) every 5 seconds.
                run.Start(service);
                // Polls the trace every 200 ms for up to 60 seconds; the trace is passed as the
                // message so that a failure shows what was logged.
                Assert.True(run.WaitFor("Checking Database Access Failed: ", 1, TimeSpan.FromSeconds(60)), run.Trace);
                Assert.Contains("Information ServiceStarted: ", run.Events(Source));
                // While the database is down, the worker must neither report success nor go on to
                // host the registration facade.
                Assert.DoesNotContain("Checking Database Access Succeeded", run.Trace);
                Assert.DoesNotContain("The ConnectionString property has not been initialized", run.Trace);
                Assert.DoesNotContain("RegistrationManager Initialization", run.Trace);

                run.Stop(service);
                Assert.Contains("Stopping IpPbxCDSReport", run.Trace);
                Assert.Contains("Information ServiceStopped: ", run.Events(Source));
            }
        }

        [Fact]
        public void IpPbxReportStoppedWhileWaitingForItsDatabaseEndsItsWait()
        {
            ServiceRun.ConfigureDatabase(true);
            var service = (ServiceBase)Activator.CreateInstance(typeof(ConfigDataStore).Assembly.GetType("ConfigDataStoreService.LicensingAndReporting"), true);
            // The private start worker is read here so its IsBusy can be watched after the stop.
            var worker = (BackgroundWorker)service.GetType().GetField("backgroundWorkerStart", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
            using (var run = new ServiceRun())
            {
                run.Start(service);
                Assert.True(run.WaitFor("Checking Database Access Failed: ", 1, TimeSpan.FromSeconds(60)), run.Trace);
                run.Stop(service);

                // The start worker ends instead of polling on and hosting after the stop.
                Assert.True(SpinWait.SpinUntil(() => !worker.IsBusy, TimeSpan.FromSeconds(30)), run.Trace);
                Assert.DoesNotContain("RegistrationManager Initialization", run.Trace);
            }
        }

        [Fact]
        public void TestAdapterStartsOnLoopbackUpToTheConfigurationDatabase()
        {
            // The in-process host's first SQL Server call reads the remote connector's host names (for the
            // URL reservations and the SSL certificate): no SQL Server answers on this machine.
            var database = new SDBConnection("127.0.0.1,14330", "IpPbx") { ConnectTimeout = 2 };
            using (var run = new ServiceRun())
            {
                Assert.Throws<UserDbException>(() => TestAdapter.Start(ServiceRun.Certificate("127.0.0.1"), database, 19094, 19100, 19101, 19200));
                Assert.False(TestAdapter.IsRunning);
                // The logged string shows that Start got as far as the database with these
                // settings.
                Assert.Contains("DBconnection: " + database.ConnectionString(true), run.Trace);

                TestAdapter.Stop();
                // Stop after a failed Start still clears the shared connection string, so later
                // runs begin without one.
                Assert.Equal("", IpPbx.Configuration.Controller.Common.ConnectionManager.ConnectionString);
            }
        }
    }
}

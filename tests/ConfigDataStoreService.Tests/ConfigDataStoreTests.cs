/*
 * Starts the IpPbxCDS service object in-process through ServiceRun in three ways and checks its
 * trace, the entries run.Events returns for its source, and the facades it hosts. A normal start
 * with the database configured repeats the database check until it gives up and stops the service;
 * the setup and mex start arguments skip that check and host facades that a client reaches over
 * net.tcp until the service is stopped. Each test calls ServiceRun.ConfigureDatabase before it
 * creates its ServiceRun, and the shared collection keeps the tests from running together, since
 * they use fixed ports.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using IpPbxCDSSharedServiceLib.Services;
using RenviLix.WebServices.Interfaces;
using Xunit;

namespace ConfigDataStoreService.Tests
{
    // IpPbxCDS started as the service is, with its start arguments, on this machine's name: net.tcp 9094,
    // metadata over HTTP 8094, REST 9100 (the ports the service fixes; the test projects run one at a time).
    [Collection("IpPbxCDSService")]
    public class ConfigDataStoreTests
    {
        const string Source = "IpPbxConfigDataStore";
        /// <summary>
        /// This prefix begins each failed database check in the trace; the text after "Failed: " is
        /// the reason that the error event has to repeat.
        /// </summary>
        const string Failed = "ConfigDataStore.OnStart: Checking Database Access Failed: ";

        [Fact]
        public void NormalStartTestsTheDatabaseEightTimesThenStopsAndSaysWhy()
        {
            ServiceRun.ConfigureDatabase(true);
            using (var run = new ServiceRun())
            {
                // Stop from OnStart runs OnStop, which stops every manager; the fax server manager's first use
                // reads the global configuration from SQL Server and throws here, out of OnStart.
                try
                {
                    // Only a TargetInvocationException wrapping a TypeInitializationException is
                    // swallowed; any other exception from Start fails the test.
                    run.Start(new ConfigDataStore());
                }
                catch (TargetInvocationException stop) when (stop.InnerException is TypeInitializationException)
                {
                }

                // There are eight failure lines, the last one reporting no retries left, before
                // the service gives up.
                Assert.Equal(8, run.Count(Failed));
                Assert.Contains("ConfigDataStore.OnStart: Checking Database Access Retrys Left: 0", run.Trace);
                string reason = run.Trace.Split('\n').Last(line => line.Contains(Failed));
                // Adding 8 skips "Failed: " itself, so a line ending "Failed: Login timeout"
                // leaves the reason "Login timeout", which the ConfigModuleMissingError event has
                // to start with.
                reason = reason.Substring(reason.IndexOf("Failed: ", StringComparison.Ordinal) + 8);
                Assert.Contains(run.Events(Source), e => e.StartsWith("Error ConfigModuleMissingError: " + reason, StringComparison.Ordinal));
                // When the database check fails, the service never reports itself started.
                Assert.DoesNotContain(run.Events(Source), e => e.Contains("InformationalProcessStarted"));
                Assert.Contains("Stopping IpPbxCDS", run.Trace);
                Assert.Contains("LoginIDManager stopped", run.Trace);
            }
        }

        [Fact]
        public void SetupModeHostsTheSetupFacadeWithoutDatabase()
        {
            ServiceRun.ConfigureDatabase(false);
            using (var run = new ServiceRun())
            {
                var service = new ConfigDataStore();
                run.Start(service, "setup");
                try
                {
                    Assert.True(ServiceRun.Facade<ISetupFacade>(9094, "CSetupFacadeImpl").IsSetupModusEnabled());
                    Assert.DoesNotContain("ConfigDataStore.OnStart: Checking Database Access", run.Trace);
                    Assert.Contains("Information InformationalProcessStarted: ", run.Events(Source));
                }
                finally
                {
                    // Stopping in finally tears the hosted facade down even when an assert fails,
                    // so the next test finds the port free.
                    run.Stop(service);
                }
                Assert.DoesNotContain("Stopping manager", run.Trace);
                Assert.Contains("Information InformationalProcessStopping: ", run.Events(Source));
                // Once the service has stopped, nothing answers on 9094, so the facade call has to
                // throw.
                Assert.ThrowsAny<Exception>(() => ServiceRun.Facade<ISetupFacade>(9094, "CSetupFacadeImpl").IsSetupModusEnabled());
            }
        }

        [Fact]
        public void MexModeHostsTheFacadesWithMetadataAndTheRestServices()
        {
            ServiceRun.ConfigureDatabase(false);
            using (var run = new ServiceRun())
            {
                var service = new ConfigDataStore();
                // The machine's certificate CN=IpPbx (user-name and JWT endpoints), handed in as TestAdapter does.
                WCFHosting.ServiceCertificate = ServiceRun.Certificate("IpPbx");
                run.Start(service, "mex");
                try
                {
                    Assert.True(ServiceRun.Facade<ISetupFacade>(9094, "CSetupFacadeImpl").IsSetupModusEnabled());
                    using (var web = new WebClient())
                    {
                        string wsdl = web.DownloadString(string.Format("http://{0}:8094/ConfigDatastore/CSetupFacadeImpl?wsdl", Environment.MachineName));
                        Assert.Contains("ISetupFacade", wsdl);
                        Assert.Contains("IsSetupModusEnabled", wsdl);

                        // The REST login service answers; its other version calls need WebFaultException<T>, which
                        // Mono lacks.
                        string version = web.DownloadString(string.Format("http://{0}:9100/ippbx/client/v1.0/login/apiversion", Environment.MachineName));
                        Assert.Equal("{\"Build\":0,\"Major\":1,\"Minor\":0,\"Revision\":6}", version);
                    }
                    Assert.DoesNotContain("Starting manager", run.Trace);
                }
                finally
                {
                    run.Stop(service);
                }
                Assert.Contains("Information InformationalProcessStopping: ", run.Events(Source));
            }
        }
    }

    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other test
    /// collection, because its tests share the fixed ports.
    /// </summary>
    [CollectionDefinition("IpPbxCDSService", DisableParallelization = true)]
    public class ServiceCollection
    {
    }
}

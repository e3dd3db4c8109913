using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Certificate;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using SWConfigDataSharedLib.Config;

namespace ConfigDataStoreService.Tests
{
    // Starts and stops a service of IpPbxCDSService.exe in this process as the service control manager (or
    // mono-service) does: OnStart with the start arguments, OnStop. Collects the trace lines written meanwhile
    // and reads the event log entries of the run (Mono's local event log, see test.runsettings).
    internal sealed class ServiceRun : IDisposable
    {
        static readonly MethodInfo OnStartMethod = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo OnStopMethod = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly Collector collector = new Collector();
        // the event log's entries written before the run (none before the first entry makes the log); a run reads
        // only those after them
        readonly int before = EventLog.Exists("Application") ? new EventLog("Application").Entries.Count : 0;

        public ServiceRun()
        {
            System.Diagnostics.Trace.Listeners.Add(collector);
        }

        public string Trace { get { return collector.Text; } }

        public int Count(string text)
        {
            return Trace.Split('\n').Count(line => line.Contains(text));
        }

        public void Start(ServiceBase service, params string[] args)
        {
            // On the service control manager's thread there is no synchronization context (xunit's would wait
            // for IpPbxReport's start worker, which runs until the database answers).
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                OnStartMethod.Invoke(service, new object[] { args });
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        public void Stop(ServiceBase service)
        {
            OnStopMethod.Invoke(service, null);
        }

        /// <summary>Waits until the trace holds the text count times.</summary>
        public bool WaitFor(string text, int count, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Count(text) < count && DateTime.Now < end)
                Thread.Sleep(200);
            return Count(text) >= count;
        }

        /// <summary>The run's event log entries of a source: "type text" each.</summary>
        public List<string> Events(string source)
        {
            var log = new EventLog("Application");
            return log.Entries.Cast<EventLogEntry>()
                .Skip(before).Where(e => e.Source == source)
                .Select(e => e.EntryType + " " + e.Message).ToList();
        }

        public void Dispose()
        {
            System.Diagnostics.Trace.Listeners.Remove(collector);
        }

        /// <summary>The configured product database: on this machine, where no SQL Server answers.</summary>
        public static void ConfigureDatabase(bool configured)
        {
            using (RegistryKey options = Registry.LocalMachine.CreateSubKey(Config.ConfigDataStoreRegistryPath))
            {
                if (configured)
                {
                    options.SetValue(Config.DBInstanceValueName, "127.0.0.1,14330");
                    options.SetValue(Config.DBNameValueName, "IpPbx");
                }
                else
                {
                    options.DeleteValue(Config.DBInstanceValueName, false);
                    options.DeleteValue(Config.DBNameValueName, false);
                }
            }
        }

        /// <summary>A self-signed certificate made by IpPbx.Certificate, as TestAdapter's callers and the setup make them.</summary>
        public static X509Certificate2 Certificate(string commonName)
        {
            var generator = new X509CertGenerator();
            generator.SetDistinguishedNames(commonName, "", "", "", "", "");
            return generator.CreateSelfSignedCert();
        }

        /// <summary>A client of a facade the store hosts on net.tcp without security.</summary>
        public static T Facade<T>(int port, string implementation)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress(string.Format("net.tcp://{0}:{1}/ConfigDatastore/{2}", Environment.MachineName, port, implementation)));
            return factory.CreateChannel();
        }

        sealed class Collector : TraceListener
        {
            readonly StringBuilder text = new StringBuilder();

            public string Text { get { lock (text) return text.ToString(); } }

            public override void Write(string message) { lock (text) text.Append(message); }

            public override void WriteLine(string message) { lock (text) text.Append(message).Append('\n'); }
        }
    }
}

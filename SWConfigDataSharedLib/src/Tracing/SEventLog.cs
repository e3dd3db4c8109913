using System;
using System.Diagnostics;
using System.Globalization;
using SWConfigDataSharedLib.Globalization;

namespace SWConfigDataSharedLib.Tracing
{
    /// <summary>
    /// Writes the product's entries to the Windows application event log, one event source per
    /// service, and the same text to the trace.
    /// </summary>
    public static partial class SEventLog
    {
        /// <summary>The services (event sources) that write events.</summary>
        public enum IpPbxService
        {
            CDSService,
            ConfigDataStore,
            DcfSyncMangager,
            HSWReportingAccounting,
            IpPbxPresMgr,
            IpPbxServiceCDS,
            LicensingAndReporting,
            NotRunning,
            PresenceManager,
            ProfileManager,
            RegistrationService,
            SConfigDataWS,
            SDataCollectorService,
            Service,
            Unknown,
            WSConfigDataStore,
        }

        /// <summary>The event log the sources write to.</summary>
        public const string LogName = "Application";

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.CDSServiceModuleID, typeof(SEventLog));

        /// <summary>The event source of a service.</summary>
        public static string SourceName(IpPbxService service)
        {
            return "IpPbx" + service;
        }

        /// <summary>Registers the event sources of all services (needs administrative rights).</summary>
        public static void InitEventSources()
        {
            foreach (IpPbxService service in Enum.GetValues(typeof(IpPbxService)))
            {
                string source = SourceName(service);
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, LogName);
                }
            }
        }

        public static void Log(IpPbxService service, EventLogEntryType type, string message)
        {
            Write(service, type, 0, message);
        }

        public static void Log(IpPbxService service, EventLogEntryType type, EventCategoryConfigDataStore.MessageIDs messageId)
        {
            Write(service, type, messageId, messageId.ToString());
        }

        /// <summary>Writes the message id's entry; its text is the id's name followed by the arguments.</summary>
        public static void Log(IpPbxService service, EventLogEntryType type, EventCategoryConfigDataStore.MessageIDs messageId, params object[] args)
        {
            string text = messageId.ToString();
            if (args != null && args.Length > 0)
            {
                text += ": " + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture)));
            }
            Write(service, type, messageId, text);
        }

        private static void Write(IpPbxService service, EventLogEntryType type, EventCategoryConfigDataStore.MessageIDs messageId, string text)
        {
            TraceLevel level = type == EventLogEntryType.Error || type == EventLogEntryType.FailureAudit ? TraceLevel.Error
                : type == EventLogEntryType.Warning ? TraceLevel.Warning : TraceLevel.Info;
            ClassTrace.Write(level, "Log", string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}: {3}", SourceName(service), type, (uint)messageId & 0xFFFF, text));
            try
            {
                EventLog.WriteEntry(SourceName(service), text, type, (int)((uint)messageId & 0xFFFF));
            }
            catch (Exception ex)
            {
                // No event log (or no right to its source): the trace line above stays the record.
                ClassTrace.TraceWarning("Log", "Event log not written: {0}", ex.Message);
            }
        }
    }
}

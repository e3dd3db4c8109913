/*
 * Fax server change detection is split across up to three helpers (channels, server, clients) that
 * all write to one shared change log, and that log is written once after each detection pass. The
 * constructor decides which helpers exist: the whole data set with its enum builds all three, a
 * server row with its entry builds channels and server, and a client row builds only clients. Each
 * DetectChanges overload skips any helper left null. To find anything, call the overload that
 * matches the kind of input the detector was built from.
 */
using System;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.FaxServerConfig;
using RenviLix.WebSockets;

namespace RenviLix.ChangeManagement.Detection
{
    public class FaxServerConfigEnumChangeDetector
    {
        /// <summary>
        /// Shared by every helper, so a single WriteChangeLog covers all entries gathered in one
        /// pass.
        /// </summary>
        private FaxServerChangeLog changeLog;
        private FaxServerChangeDetection server;

        private FaxChannelChangeDetection channels;
        private FaxClientChangeDetection clients;

        public FaxServerConfigEnumChangeDetector(DataSetFaxServer ds, TFaxServerConfigEnum tEnum)
        {

            changeLog = new FaxServerChangeLog();

            //create all wonderful helper
            StopWatch watch = new StopWatch();
            channels = new FaxChannelChangeDetection(ds, tEnum, changeLog);
            server = new FaxServerChangeDetection(ds, tEnum, changeLog);
            clients = new FaxClientChangeDetection(ds, changeLog);
            // Times helper construction for the whole data set and passes a 200 ms value and the
            // "()" label to the class trace.
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }

        public FaxServerConfigEnumChangeDetector(DataSetFaxServer.FaxServerConfigRow serverRow, TFaxServerConfigEnum.TFaxServerConfigEntry tEntry)
        {
            changeLog = new FaxServerChangeLog();

            //create all wonderful helper
            channels = new FaxChannelChangeDetection(serverRow, tEntry, changeLog);
            server = new FaxServerChangeDetection(serverRow, tEntry, changeLog);
            // A server row carries no client data, so client detection is turned off for this
            // detector.
            clients = null;
        }

        public FaxServerConfigEnumChangeDetector(DataSetFaxServer.FaxClientLocalConfigRow clientRow)
        {
            changeLog = new FaxServerChangeLog();
            clients = new FaxClientChangeDetection(clientRow, changeLog);
            server = null;
            channels = null;
        }


        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="ds">Enum Data Set</param>
        public void DetectChanges(DataSetFaxServer ds)
        {
            if (channels != null) {
                channels.DetectChanges(ds);
            }
            if (server != null) {
                server.DetectChanges(ds);
            }
            if (clients != null) {
                clients.DetectChanges(ds);
            }
            // Runs only after every helper has finished, so all of their entries go out in one
            // write.
            changeLog.WriteChangeLog();
        }

        public void DetectChanges(DataSetFaxServer.FaxServerConfigRow serverRow)
        {
            if (server != null) {
                server.DetectChanges(serverRow);
            }
            if (channels != null) {
                channels.DetectChanges(serverRow);
            }
            changeLog.WriteChangeLog();
        }
        /// <summary>
        /// Finds changes only if the detector was built from a client row; otherwise clients is
        /// null and only the log is written.
        /// </summary>
        public void detectChanges(DataSetFaxServer.FaxClientLocalConfigRow clientRow)
        {
            if (clients != null) {
                clients.DetectChanges(clientRow);
            }
            changeLog.WriteChangeLog();
        }

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CONFIGMAINTENANCE, typeof(FaxServerConfigEnumChangeDetector));
    }
}

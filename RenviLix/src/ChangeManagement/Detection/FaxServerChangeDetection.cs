/*
 * Holds a snapshot of the fax server configuration, built from a DataSetFaxServer row, and reports
 * whether a later row differs from it. getConfig applies a row to a fresh TFaxServerConfig.
 * changedFaxServerConfig applies a newer row onto the same snapshot while a ChangeTracker listens
 * to PropertyChanged, so the result tells whether any property moved and the snapshot keeps the
 * new values.
 */
using RenviLix.Transport.FaxServerConfig;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement.Detection
{
    public class FaxServerChangeDetection
    {
        private Transport.FaxServerConfig.TFaxServerConfig faxServerConfig;

        private FaxServerChangeLog changeLog;

        

        public FaxServerChangeDetection(LanvaNex.Datamanager.DataSetFaxServer ds, Transport.FaxServerConfig.TFaxServerConfigEnum tEnum, FaxServerChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // Each row replaces the snapshot, so with several rows only the last one is kept as
            // the baseline.
            foreach (var row in ds.FaxServerConfig)
            {
                this.faxServerConfig = FaxServerChangeDetection.getConfig(row);
            }
        }

        public FaxServerChangeDetection(LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow serverRow, Transport.FaxServerConfig.TFaxServerConfigEnum.TFaxServerConfigEntry server, FaxServerChangeLog changeLog)
        {
            this.changeLog = changeLog;
            this.faxServerConfig = FaxServerChangeDetection.getConfig(serverRow);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow serverRow)
        {
            changedFaxServerConfig(this.faxServerConfig, serverRow);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFaxServer ds)
        {  
            foreach (var row in ds.FaxServerConfig)
            {
                this.DetectChanges(row);
            }

        }  

        internal static Transport.FaxServerConfig.TFaxServerConfig getConfig(LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow row)
        {
            var ret = new Transport.FaxServerConfig.TFaxServerConfig();

            applyEntry(ret, row);

            return ret;
        }

        private static void applyEntry(Transport.FaxServerConfig.TFaxServerConfig config, LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }

        internal bool changedFaxServerConfig(RenviLix.Transport.FaxServerConfig.TFaxServerConfig config, LanvaNex.Datamanager.DataSetFaxServer.FaxServerConfigRow row)
        {
            var changeTracker = new ChangeTracker(false);

            this.changeLog.ClearCurrent();
            // Entries are keyed by the server ID taken from the snapshot, under the fixed name
            // used for every server change.
            this.changeLog.CurrentID = config.ServerID;
            this.changeLog.CurrentName = "Fax Server";

            config.Log = changeLog;

            // The handler is attached only for the duration of applyEntry, so the returned flag
            // reflects this row alone.
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;

            applyEntry(config, row);

            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();

            return changeTracker.HasBeenChanged;
        }

    }
}

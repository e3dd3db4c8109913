/*
 * Keeps a snapshot of a fax client's local configuration, taken from a DataSetFaxServer row, and
 * later reports whether a newer row differs from it. getConfig builds the snapshot by applying a
 * row to a fresh TFaxClientLocalConfig. changedFaxClientConfig applies a newer row onto that same
 * snapshot while the change log is attached and a ChangeTracker listens to PropertyChanged, so the
 * result shows whether any property moved and the snapshot ends up holding the new values.
 */
using RenviLix.Transport.FaxClientLocalConfig;
using RenviLix.ChangeManagement.Logging;

namespace RenviLix.ChangeManagement.Detection
{
    public class FaxClientChangeDetection
    {
        private Transport.FaxClientLocalConfig.TFaxClientLocalConfig faxClientConfig;

        private FaxServerChangeLog changeLog;

        public FaxClientChangeDetection(LanvaNex.Datamanager.DataSetFaxServer ds, FaxServerChangeLog changeLog)
        {
            this.changeLog = changeLog;
            // When the table holds several rows, each pass replaces the snapshot, so only the last
            // row's values are kept.
            foreach (var row in ds.FaxClientLocalConfig)
            {
                this.faxClientConfig = FaxClientChangeDetection.getConfig(row);
            }
        }

        public FaxClientChangeDetection(LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow row, FaxServerChangeLog changeLog)
        {
            this.changeLog = changeLog;
            this.faxClientConfig = FaxClientChangeDetection.getConfig(row);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow row)
        {
            changedFaxClientConfig(this.faxClientConfig, row);
        }

        public void DetectChanges(LanvaNex.Datamanager.DataSetFaxServer ds)
        {
            // Every row is compared against the one shared snapshot, and each comparison
            // overwrites it.
            foreach (var row in ds.FaxClientLocalConfig)
            {
                this.DetectChanges(row);
            }
        }  

        internal static Transport.FaxClientLocalConfig.TFaxClientLocalConfig getConfig(LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow row)
        {
            var ret = new Transport.FaxClientLocalConfig.TFaxClientLocalConfig();

            applyEntry(ret, row);

            return ret;
        }

        private static void applyEntry(Transport.FaxClientLocalConfig.TFaxClientLocalConfig config, LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }

        internal bool changedFaxClientConfig(RenviLix.Transport.FaxClientLocalConfig.TFaxClientLocalConfig config, LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow row)
        {
            var changeTracker = new ChangeTracker(false);

            // The log's current entry is reset and labelled with this user before any property is
            // applied, so the logged changes carry this user's ID and name.
            this.changeLog.ClearCurrent();
            this.changeLog.CurrentID = config.UserID;
            this.changeLog.CurrentName = ObjectNames.GetUserName(config.UserID);

            config.Log = changeLog;

            // The handler is attached only while applyEntry runs, so only differences from this
            // row are counted and the tracker is not left attached to the snapshot between calls.
            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;

            applyEntry(config, row);

            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();

            return changeTracker.HasBeenChanged;
        }

    }
}

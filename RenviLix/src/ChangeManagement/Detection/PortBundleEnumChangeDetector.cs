/*
 * Detects changes in port bundle configuration, either across the whole bundle dataset or for one
 * bundle row. Four sub-detectors cover host enablement, ports, routed numbers and routing time
 * slices, and all are given one shared port change log. A detectChanges call runs them in that
 * order and writes the log once at the end. No push notifications are sent from here.
 */
namespace RenviLix.ChangeManagement.Detection
{
    using System;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement.Logging;
    using RenviLix.Transport.PortBundle;

    public class PortBundleEnumChangeDetector
    {
        private PortHostEnabledChangeDetection portHostEnabled;
        private PortChangeDetection            portDetection;
        private RoutedNumbersChangeDetection   routedNumbers;
        private RoutingTimeSliceChangeDetection timeslices;

        /// <summary>
        /// Shared by all four sub-detectors and written after each detectChanges call.
        /// </summary>
        private PortChangeLog                  changeLog;

        public PortBundleEnumChangeDetector(DataSetPortBundle ds, TPortBundleEnum tEnum)
        {
            changeLog = new PortChangeLog();

            StopWatch timer = new StopWatch();

            portHostEnabled = new PortHostEnabledChangeDetection(ds, tEnum, changeLog);
            portDetection   = new PortChangeDetection           (ds, tEnum, changeLog);
            routedNumbers   = new RoutedNumbersChangeDetection  (ds, tEnum, changeLog);
            timeslices      = new RoutingTimeSliceChangeDetection(ds, tEnum, changeLog);

            // Construction time is traced together with the number of bundles in the dataset.
            timer.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200), string.Format("{0} PortBundles", ds.PortBundle.Count));
        }

        /// <summary>
        /// Single-bundle variant; each sub-detector receives both the row and its transport entry.
        /// </summary>
        public PortBundleEnumChangeDetector(
            DataSetPortBundle.PortBundleRow bundleRow,
            TPortBundleEnum.TPortBundleEntry tEntry)
        {
            changeLog = new PortChangeLog();

            portHostEnabled = new PortHostEnabledChangeDetection(bundleRow, tEntry, changeLog);
            portDetection   = new PortChangeDetection           (bundleRow, tEntry, changeLog);
            routedNumbers   = new RoutedNumbersChangeDetection  (bundleRow, tEntry, changeLog);
            timeslices      = new RoutingTimeSliceChangeDetection(bundleRow, tEntry, changeLog);
        }

        public void detectChanges(DataSetPortBundle ds)
        {
            StopWatch timer = new StopWatch();

            portHostEnabled.detectChanges(ds);
            portDetection  .DetectChanges(ds);
            routedNumbers  .DetectChanges(ds);
            timeslices     .DetectChanges(ds);

            timer.Stop(ClassTrace, "detectChanges", TimeSpan.FromMilliseconds(200), string.Format("{0} PortBundles", ds.PortBundle.Count));

            // Written only after all four detectors finish, so one write covers every change found
            // in the dataset.
            changeLog.WriteChangeLog();
        }

        /// <summary>
        /// Same order as the dataset overload for one bundle, without timing.
        /// </summary>
        public void detectChanges(DataSetPortBundle.PortBundleRow bundleRow)
        {
            portHostEnabled.detectChanges(bundleRow);
            portDetection  .DetectChanges(bundleRow);
            routedNumbers  .DetectChanges(bundleRow);
            timeslices     .DetectChanges(bundleRow);

            changeLog.WriteChangeLog();
        }

        #region tracing
        /// <summary>
        /// Trace module specification for PortBundleEnumChangeDetector class.
        /// </summary>
        private static STraceInfo ClassTrace =
            new STraceInfo(TraceModules.Services, typeof(PortBundleEnumChangeDetector));
        #endregion
    }
}

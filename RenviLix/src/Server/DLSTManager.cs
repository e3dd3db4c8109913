/*
 * Recalculates location data at most once per seven days and stores the time of the last run in
 * the global configuration, so the interval survives restarts. DLSTCalculation creates the
 * instance lazily and runs a check immediately. After that, a repeating timer fires every seven
 * days plus one minute and runs the same check. Each check compares the time elapsed since the
 * stored timestamp with seven days and skips the work if that time has not yet passed.
 */
using System;
using System.Threading;

using LanvaNex.Datamanager;
using LanvaNex.Factories;

using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using System.Timers;

namespace RenviLix.Server
{
    public class DLSTManager
    {
        private static readonly STraceInfo ClassTrace
          = new STraceInfo(TraceModules.QueueWorkerThread, typeof(DLSTManager));

        private static DLSTManager instance = null;

        private System.Timers.Timer m_Timer;
        private static TimeSpan ms_tInterval = new TimeSpan(7, 0, 0, 0);
        private DateTime m_LastDLSTCalculation;

        private DLSTManager()
        {
            DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
            // When no timestamp is stored, the default is 32 days ago, which exceeds the seven-day
            // interval, so the first check recalculates.
            m_LastDLSTCalculation = (DateTime)dmGlobalConfig.ReadGlobalConfigItem("CDS", "GlobalConfig", "LastDLSTCalc", DateTime.Now.Subtract(new TimeSpan(32, 0, 0, 0)), false);

            m_Timer = new System.Timers.Timer();
            m_Timer.AutoReset = true;
            m_Timer.Enabled = true;
            // The extra minute makes the elapsed time at each tick exceed seven days, so a run
            // started by the timer is not skipped for being a moment early.
            m_Timer.Interval = (System.TimeSpan.FromMinutes(1)).TotalMilliseconds + DLSTManager.ms_tInterval.TotalMilliseconds;
            m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(m_Timer_Elapsed);
            m_Timer.Start();
        }

        void m_Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                _DLSTCalculation();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("_DLSTCalculation", "_DLSTCalculation failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }

        private void _DLSTCalculation()
        {
            TimeSpan tDiff = System.DateTime.Now.Subtract(m_LastDLSTCalculation);
            if (tDiff > DLSTManager.ms_tInterval)
            {
                ClassTrace.TraceInfo("_DLSTCalculation", "() Last calcualtion was {0} ago. Start new calculation:", tDiff);
                DMLocation dmLocation = new DMLocation();
                var ds = new DataSetLocations();
                // Reads every location row and writes the data set back. The timestamp is stored
                // only after the write succeeds, so after a failure the next check tries again.
                dmLocation.fillDataSet(ref ds, new OrderBy[0] { }, DMLocation.SubtableNames.Location);
                dmLocation.updateDataSet(ds);

                m_LastDLSTCalculation = System.DateTime.Now;
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "LastDLSTCalc", m_LastDLSTCalculation);
                ClassTrace.Trace("DLSTCalculation", "DLST of location calculated");
            }
            else
            {
                ClassTrace.TraceInfo("_DLSTCalculation", "() Last calcualtion was {0} ago. Skip new calculation:", tDiff);
            }
        }

        /// <summary>
        /// Errors are traced and not rethrown, whether they come from creating the instance or from
        /// the check.
        /// </summary>
        public static void DLSTCalculation()
        {
            try
            {
                if (DLSTManager.instance == null)
                {
                    DLSTManager.instance = new DLSTManager();
                }
                DLSTManager.instance._DLSTCalculation();
            }
            catch (Exception exc)
            {
                DLSTManager.ClassTrace.TraceError("DLST of location calculation failed.");
                DLSTManager.ClassTrace.TraceException(exc);
            }
        }
    }
}

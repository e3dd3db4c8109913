/*
 * Registers, removes and opens Windows performance counters in a single-instance category named
 * IpPbxPresMgr. Setup builds the category with one counter per CounterName member.
 * CreatePerformanceCounter then opens a counter by that member's name, so Setup must have created
 * the category first or the open fails and yields null. Remove deletes the category together with
 * all its counters. Failures are written to the class's trace rather than thrown.
 */
namespace IpPbxCDSSharedServiceLib.Config
{
    using System.Diagnostics;
    using System;
    using SWConfigDataSharedLib.Tracing;

    public class SPerformanceCounterManager
    {
        /// <summary>
        /// Each member's ToString text is the counter name, both when creating and when opening.
        /// Renaming or adding a member therefore needs a matching entry in Setup and a rebuild of
        /// the category through Setup(true).
        /// </summary>
        public enum CounterName
        {
            SiteCount,
            SubscriptionCount,
            NotifyCounterPerSeconds,
            SubscriptionCountPerSecond,
            NotifyDataCountPerSeconds,
            NotifyPhoneBookStatePerSecond,
            PresentityContextCount,
            AllActionQueueLengthCounter,
            StateChangeCounterPerSecond,
            IntersiteNotifyCounterPerSeconds

        };

        /// <summary>
        /// Remove the presence manager counter category from the system
        /// </summary>
        public static void Remove()
        {
            // Deleting drops every counter in the category. A missing category is left alone.
            if (PerformanceCounterCategory.Exists("IpPbxPresMgr"))
            {
                PerformanceCounterCategory.Delete("IpPbxPresMgr");
            }
        }

        /// <summary>
        /// Registers presence manager performance counters with the system.
        /// </summary>
        /// <returns>true on success.</returns>
        public static bool Setup(bool bReplace)
        {
            try
            {
                // Setup handles three cases. With bReplace, an existing category is deleted and
                // rebuilt. Without it, an existing category is kept and reported as success. A
                // missing category is built in either case.
                if (PerformanceCounterCategory.Exists("IpPbxPresMgr") && bReplace == true)
                {
                    Remove();
                }

                // Existing counters are not compared with the list below, so a category whose
                // counters differ from it stays as it is unless bReplace is true.
                if (PerformanceCounterCategory.Exists("IpPbxPresMgr") && !bReplace)
                {
                    return true;
                }

                // The false at the end is returned only when the category still exists at this
                // check. That needs bReplace to be true and the removal above not to have taken
                // effect.
                if (!PerformanceCounterCategory.Exists("IpPbxPresMgr"))
                {
                    CounterCreationDataCollection CCDC = new CounterCreationDataCollection();
                    CounterCreationData counterData = null;

                    //// SiteCount
                    counterData = new CounterCreationData();
                    // NumberOfItems32 holds a current count that callers set or step. The
                    // per-second counters below use RateOfCountsPerSecond32: callers increment
                    // them, and readers see the increase divided by the elapsed seconds.
                    counterData.CounterType = PerformanceCounterType.NumberOfItems32;
                    counterData.CounterName = CounterName.SiteCount.ToString();
                    CCDC.Add(counterData);

                    //// SubscriptionCount
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.NumberOfItems32;
                    counterData.CounterName = CounterName.SubscriptionCount.ToString();
                    CCDC.Add(counterData);

                    //// PresentityContextCount
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.NumberOfItems32;
                    counterData.CounterName = CounterName.PresentityContextCount.ToString();
                    CCDC.Add(counterData);

                    //// NotifyCounterPerSeconds
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                    counterData.CounterName = CounterName.NotifyCounterPerSeconds.ToString();
                    CCDC.Add(counterData);

                    // NotifyPhoneBookStatePerSecond
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                    counterData.CounterName = CounterName.NotifyPhoneBookStatePerSecond.ToString();
                    CCDC.Add(counterData);

                    //// SubscriptionCountPerSecond
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                    counterData.CounterName = CounterName.SubscriptionCountPerSecond.ToString();
                    CCDC.Add(counterData);

                    //// NotifyDataCountPerSeconds
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                    counterData.CounterName = CounterName.NotifyDataCountPerSeconds.ToString();
                    CCDC.Add(counterData);

                    // AllActionQueueLengthCounter
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.NumberOfItems32;
                    counterData.CounterName = CounterName.AllActionQueueLengthCounter.ToString();
                    CCDC.Add(counterData);

                    // StateChangeCounterPerSecond
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                    counterData.CounterName = CounterName.StateChangeCounterPerSecond.ToString();
                    CCDC.Add(counterData);

                    // IntersiteNotifyCounterPerSeconds
                    counterData = new CounterCreationData();
                    counterData.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                    counterData.CounterName = CounterName.IntersiteNotifyCounterPerSeconds.ToString();
                    CCDC.Add(counterData);

                    // Create the category.
                    PerformanceCounterCategory.Create("IpPbxPresMgr", "Performance information from IpPbxPresMgr",
                        PerformanceCounterCategoryType.SingleInstance,
                        CCDC);

                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                // Any exception from Exists, Delete or Create ends here. When bReplace was true, a
                // false result may leave the category deleted but not rebuilt.
                ClassTrace.TraceException(exc);
                return false;
            }
        }

        /// <summary>
        /// Create Performance Counter Object
        /// </summary>
        /// <param name="name">CounterName</param>
        /// <param name="readOnly">Read Only</param>
        /// <returns>The counter object</returns>
        public static PerformanceCounter CreatePerformanceCounter(CounterName name, bool readOnly)
        {
            // Traces every request, including requests that go on to fail.
            ClassTrace.Trace("CreatePerformanceCounter", "({0},{1})", new object[] { name, readOnly });

            try
            {
                // Setting RawValue to 0 resets the shared value on every create. A read-only
                // counter cannot be written, so it is returned without that reset.
                PerformanceCounter counter = new PerformanceCounter("IpPbxPresMgr", name.ToString(), readOnly);
                if (!readOnly)
                {
                    counter.RawValue = 0;
                }
                return counter;
            }
            catch (Exception exc)
            {
                ClassTrace.Trace("CreatePerformanceCounter",
                    "({0},{1}) failed with {2}", new object[] { name, readOnly, exc.Message });

                // Returns null instead of throwing, for example when Setup has not created the
                // category or the name is missing from it. Callers must check the result before
                // use.
                return null;
            }
        }

        /// <summary>
        /// The trace sink for both Setup and CreatePerformanceCounter. As a static readonly field,
        /// it is initialized once for the class before its first use.
        /// </summary>
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.MODULE_SHAREDFILES, typeof(SPerformanceCounterManager));
    }
}

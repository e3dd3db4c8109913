/*
 * Registers a single-instance Windows performance counter category whose counter names are the
 * CounterName members, can delete it again, and hands out PerformanceCounter objects bound to it.
 * Setup builds the counter list from the enum in value order and creates the category only when it
 * is missing. CreatePerformanceCounter opens counters by member name and yields null while the
 * category or the counter is absent. Every public method catches its own exceptions, traces them
 * through ClassTrace and reports failure by its return value instead of throwing.
 */
using System;
using System.Diagnostics;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Config
{
    /// <summary>
    /// Performance counters of the data managers (category "IpPbxCDS DataManager"). Counters
    /// whose category is not registered on this machine are not available: callers get null.
    /// </summary>
    public class SPerformanceCounterManager
    {
        /// <summary>
        /// Setup, Remove and CreatePerformanceCounter all use this one name, so a category
        /// registered under any other name is never seen or deleted by them.
        /// </summary>
        public const string CategoryName = "IpPbxCDS DataManager";

        /// <summary>
        /// Each member's ToString() text is its registered counter name. Renaming a member
        /// therefore makes CreatePerformanceCounter ask for a counter the existing category lacks,
        /// and it returns null until the category is made anew.
        /// </summary>
        public enum CounterName
        {
            DataRowCacheCount,
            DataRowCacheDelta,
            // the configuration store server's (RenviLix) counters
            SubCount,
            SubPendingNotifies,
            SubNotifiesPerSec,
            UserSubCount,
            SubscriptionCount,
            PendingNotifies,
            NotifiesPerSecond,
            NotifyDropsPerSecond,
            AverageQueueDuration,
            AverageQueueDurationBase,
            WebSocketClients,
            Pending_PushNotifications,
            PushNotifications_persec,
            Average_Notification_Queue_Duraction_ms,
            Average_Notification_Queue_Duraction_ms_base,
            SWCDPPendingBlobActions,
            PendingActionCdr,
            ActionPerSecondCdr,
            DatabaseCurrentSizeKB,
            csxpbxCallEntryManagerPendingActions,
            csxpbxCallEntryManagerActionsPerSecond,
            CDSWSLocalRequests,
            CDSWSRemoteRequests
        }

        /// <summary>Registers the category with its counters; true on success.</summary>
        public static bool Setup()
        {
            try
            {
                // An existing category is kept as it stands even when the enum has gained members
                // since it was made, so a new member only appears after Remove followed by Setup.
                if (PerformanceCounterCategory.Exists(CategoryName))
                    return true;
                var counters = new CounterCreationDataCollection();
                counters.Add(new CounterCreationData(CounterName.DataRowCacheCount.ToString(), "Rows in the row cache", PerformanceCounterType.NumberOfItems32));
                counters.Add(new CounterCreationData(CounterName.DataRowCacheDelta.ToString(), "Rows added to the row cache per second", PerformanceCounterType.RateOfCountsPerSecond32));
                // Enum.GetValues lists members by ascending value, which here is declaration
                // order. So AverageQueueDurationBase (value 11) is added right after
                // AverageQueueDuration (value 10), the pairing the average counters depend on.
                foreach (CounterName name in Enum.GetValues(typeof(CounterName)))
                {
                    // These two were already added above with their own help texts; skipping them
                    // keeps each counter name in the collection once.
                    if (name == CounterName.DataRowCacheCount || name == CounterName.DataRowCacheDelta)
                        continue;
                    counters.Add(new CounterCreationData(name.ToString(), name.ToString(), CounterType(name)));
                }
                // Creating a category needs rights to write the performance counter registration;
                // without them this throws and Setup returns false.
                PerformanceCounterCategory.Create(CategoryName, "Data managers of the configuration store", PerformanceCounterCategoryType.SingleInstance, counters);
                return true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceException(exc);
                return false;
            }
        }

        /// <summary>Removes the category with its counters (Setup makes it anew); true when none is left.</summary>
        public static bool Remove()
        {
            try
            {
                // Remove also returns true when the category never existed, so a caller cannot
                // tell a deletion from a no-op.
                if (PerformanceCounterCategory.Exists(CategoryName))
                    PerformanceCounterCategory.Delete(CategoryName);
                return true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceException(exc);
                return false;
            }
        }

        /// <summary>Rates count per second, the averages' base follows its average (it must stand right after it).</summary>
        private static PerformanceCounterType CounterType(CounterName name)
        {
            // Any member not listed falls to NumberOfItems32, a plain current value:
            // PendingActionCdr is read as a level, while ActionPerSecondCdr is turned into a rate
            // from its increments.
            switch (name)
            {
                case CounterName.SubNotifiesPerSec:
                case CounterName.NotifiesPerSecond:
                case CounterName.NotifyDropsPerSecond:
                case CounterName.PushNotifications_persec:
                case CounterName.ActionPerSecondCdr:
                case CounterName.csxpbxCallEntryManagerActionsPerSecond:
                case CounterName.CDSWSLocalRequests:
                case CounterName.CDSWSRemoteRequests:
                    return PerformanceCounterType.RateOfCountsPerSecond32;
                case CounterName.AverageQueueDuration:
                case CounterName.Average_Notification_Queue_Duraction_ms:
                    return PerformanceCounterType.AverageCount64;
                case CounterName.AverageQueueDurationBase:
                case CounterName.Average_Notification_Queue_Duraction_ms_base:
                    return PerformanceCounterType.AverageBase;
                default:
                    return PerformanceCounterType.NumberOfItems32;
            }
        }

        /// <summary>The counter, reset to 0; null when it is not available.</summary>
        public static PerformanceCounter CreatePerformanceCounter(CounterName name, bool readOnly = false)
        {
            try
            {
                // Checking first keeps the not-registered case free of exceptions. A name missing
                // from an existing category still throws in the constructor below and ends in the
                // catch with null.
                if (!PerformanceCounterCategory.Exists(CategoryName))
                    return null;
                var counter = new PerformanceCounter(CategoryName, name.ToString(), readOnly);
                // A writable counter is zeroed on every creation. The single-instance value is
                // shared by every process using the category, so this also clears what other
                // writers have counted; read-only counters leave it untouched.
                if (!readOnly)
                    counter.RawValue = 0;
                return counter;
            }
            catch (Exception exc)
            {
                ClassTrace.Trace("CreatePerformanceCounter", "({0},{1}) failed with {2}", new object[] { name, readOnly, exc.Message });
                return null;
            }
        }

        /// <summary>
        /// Static field initializers run before any static method of the class first executes, so
        /// the catch blocks above can use this field although it is declared last.
        /// </summary>
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.Datastore, typeof(SPerformanceCounterManager));
    }
}

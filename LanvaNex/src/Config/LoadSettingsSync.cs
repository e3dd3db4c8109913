using System;
using System.Configuration;

namespace LanvaNex.Config
{
    /// <summary>
    /// Settings of the data managers, read once from the host's application configuration
    /// (appSettings) under a lock; keys that are missing keep their defaults.
    /// </summary>
    public class LoadSettingsSync
    {
        public class DataManagerSettings
        {
            /// <summary>Interval of the row cache's clean-up timer.</summary>
            public int GarbageCheckIntervalMS { get; set; } = 60 * 1000;

            /// <summary>Minutes after which cached DataSets count as old.</summary>
            public int DBDataSetTimeOutMinutes { get; set; } = 20;
        }

        private static readonly object s_Mutex = new object();
        private static DataManagerSettings s_Settings;

        public static DataManagerSettings GetSettings()
        {
            lock (s_Mutex)
            {
                if (s_Settings == null)
                {
                    var settings = new DataManagerSettings();
                    int value;
                    if (int.TryParse(ConfigurationManager.AppSettings["GarbageCheckIntervalMS"], out value) && value > 0)
                        settings.GarbageCheckIntervalMS = value;
                    if (int.TryParse(ConfigurationManager.AppSettings["DBDataSetTimeOutMinutes"], out value) && value > 0)
                        settings.DBDataSetTimeOutMinutes = value;
                    s_Settings = settings;
                }
                return s_Settings;
            }
        }
    }
}

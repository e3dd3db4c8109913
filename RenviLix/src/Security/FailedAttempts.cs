/*
 * Counts failed login attempts for one user against a maximum read from the global configuration
 * table, ignoring repeats that come within one second. Init loads that maximum into a static field
 * shared by every instance. Until Init runs, or when the table has no rows, the maximum stays -1,
 * and Increase then sets the count to 0 instead of raising it.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using System;

namespace RenviLix.Security
{
    public class FailedAttempts
    {
        private int userID;
        private int counter;
        private DateTime lastAttempt;

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.eSECURITY, typeof(FailedAttempts));

        // read configured number of max attempts from db
        internal static short MaxAttempts = -1;  // -1 --> not read from db jet
        public static void Init()
        {
            DMGlobalConfig dbAccess = new DMGlobalConfig();
            DataSetGlobalConfig datasetGC = new DataSetGlobalConfig();
            dbAccess.fillDataSet(ref datasetGC);
            // With no config row, MaxAttempts keeps its previous value, which is -1 on first use.
            if (datasetGC.GlobalConfig.Rows.Count > 0)
            {
                MaxAttempts = datasetGC.GlobalConfig[0].MaxFailedLoginAttempts;
            }
        }

        public FailedAttempts(int userID)
        {
            ClassTrace.TraceWarning("FailedAttempts","(UserID: {0}), Count: 1/{1}", userID, MaxAttempts);

            this.userID = userID;
            this.counter = 1;
            this.lastAttempt = DateTime.Now;
        }

        public int Value { get { return counter; } }

        /// <summary>
        /// Increases the attempt counter, if the last attempt is more than 1 second ago.
        /// </summary>
        public int Increase()
        {
            // Example: an instance created at t=0 has count 1; an Increase at t=0.5s returns 1
            // unchanged, and one at t=1.2s returns 2. Only a counted attempt moves lastAttempt, so
            // ignored calls do not restart the one-second window.
            if ((DateTime.Now.Subtract(lastAttempt)).TotalMilliseconds > 1000)
            {
                if (MaxAttempts > 0)
                {
                    counter ++;
                    lastAttempt = DateTime.Now;

                    ClassTrace.TraceWarning("Increase","() UserID: {0}, Count: {1}/{2}", userID, counter, MaxAttempts);
                }
                else
                {
                    counter = 0;
                }
            }

            return counter;
        }

        public void Reset()
        {
            counter = 0;
            lastAttempt = DateTime.Now;

            ClassTrace.TraceInfo("Reset","() UserID: {0}", userID);            
        }
    }
}

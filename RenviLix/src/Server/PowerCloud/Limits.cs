/*
 * Writes the conference-room and fax-channel maximums to the global configuration and records
 * every real change in the change log, with int.MaxValue standing for "unlimited". Both public
 * methods pass their own sub key and change-log label to WriteLimit, which reads the stored value,
 * normalizes both sides, and writes and logs only when they differ.
 */
namespace RenviLix.Server.PowerCloud
{
#region Using Directives
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using SWConfigDataSharedLib.Tracing;
using System;
using System.ServiceModel;
#endregion Using Directives


    #region Class Limits
    internal class Limits
    {
        #region ClassTrace
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.eIpPbxWebServicesLib, typeof(Instance));
        #endregion ClassTrace

        public static void WriteConferenceLimit(int? newLimit)
        {
            WriteLimit("ConferenceRooms", "MaximumNumber", newLimit, "Conference Room Limit");
        }

        public static void WriteFaxChannelLimit(int? newLimit)
        {
            WriteLimit("FaxChannel", "MaximumNumber", newLimit, "Fax Channel Limit");
        }

        private static void WriteLimit(string subKey, string valueName, int? newLimit, string changeLogName)
        {
            ClassTrace.Trace("WriteLimit", "SubKey: {0}, ValueName: {1}, Value: {2}", subKey, valueName, newLimit);

            string oldValueAsString = string.Empty;
            int oldValue = int.MaxValue;

            // A null limit means unlimited and is stored as int.MaxValue; for example null becomes
            // 2147483647, while 50 stays 50.
            int newValue = newLimit.HasValue ? newLimit.Value : int.MaxValue;

            DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
            object currentLimitFromDb = dmGlobalConfig.ReadGlobalConfigItem("Global", subKey, valueName, int.MaxValue, false);
            // A missing entry and a stored int.MaxValue are both treated as unlimited, so the
            // change log shows "unlimited" instead of the raw maximum.
            if (currentLimitFromDb == null || Convert.ToInt32(currentLimitFromDb) == int.MaxValue)
            {
                oldValueAsString = "unlimited";
                oldValue = int.MaxValue;
            }
            else
            {
                oldValueAsString = currentLimitFromDb.ToString();
                oldValue = (int)currentLimitFromDb;
            }

            string newValueAsString;
            if (newValue == int.MaxValue)
            {
                newValueAsString = "unlimited";
            }
            else
            {
                newValueAsString = newLimit.Value.ToString();
            }

            ClassTrace.Trace("WriteLimit", "OldValue: {0}, NewValue: {1}", oldValue, newValue);

            // The comparison uses the normalized ints. For example, null requested over an
            // unlimited entry writes nothing, while 10 stored and null requested writes
            // int.MaxValue and logs "10" to "unlimited".
            if (newValue != oldValue)
            {
                dmGlobalConfig.WriteGlobalConfigItem("Global", subKey, valueName, newValue);

                // write into changelogger
                DMChangeLog changeLogger = new DMChangeLog("VelvodexOn Backend");
                // AddLogEntry only queues the entry; it is persisted by the WriteLogEntries call
                // that follows.
                changeLogger.AddLogEntry(KindOfChange.License, string.Empty, changeLogName, "Maximum Number", oldValueAsString, newValueAsString);
                changeLogger.WriteLogEntries();
            }
        }
    }
    #endregion Class Limits
}

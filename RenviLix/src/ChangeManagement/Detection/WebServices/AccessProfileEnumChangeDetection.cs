/*
 * Detects changes to access profiles and their entries, either for a whole rights-profile dataset
 * or for one profile row. Both sub-detectors share one call profile change log. Each DetectChanges
 * call checks profiles, then entries, then writes that log once.
 */
namespace RenviLix.ChangeManagement.Detection.WebServices
{
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement.Logging;
    using RenviLix.Transport.AccessProfiles;

    public class AccessProfileEnumChangeDetection
    {
        private CallProfileChangeDetection profiles;
        private CallProfileChangeLog changeLog;
        /// <summary>
        /// Sub-detector for the entries within profiles; in the row form it alone receives the
        /// transport entry.
        /// </summary>
        private CallProfileProfileEntryChangeDetection items;

        public AccessProfileEnumChangeDetection(DataSetRightsProfile ds, TAccessProfileEnum tEnum)
        {
            changeLog = new CallProfileChangeLog();

            profiles = new CallProfileChangeDetection(ds, tEnum, changeLog);

            items = new CallProfileProfileEntryChangeDetection(ds, tEnum, changeLog);
        }

        public AccessProfileEnumChangeDetection(
            DataSetRightsProfile.ProfilesRow row,
            TAccessProfileEnum.TAccessProfileEntry tEntry)
        {
            changeLog = new CallProfileChangeLog();

            profiles = new CallProfileChangeDetection(row, changeLog);
            items = new CallProfileProfileEntryChangeDetection(row, tEntry, changeLog);
        }

        public void DetectChanges(DataSetRightsProfile ds)
        {
            profiles.DetectChanges(ds);
            items   .DetectChanges(ds);

            // One write covers both profile and entry changes.
            changeLog.WriteChangeLog();
        }

        public void DetectChanges(DataSetRightsProfile.ProfilesRow row)
        {
            profiles.DetectChanges(row);
            items   .DetectChanges(row);

            // Same order and single write, for one profile row.
            changeLog.WriteChangeLog();
        }

        #region tracing
        /// <summary>
        /// Trace module specification for AccessProfileEnumChangeDetection class.
        /// </summary>
        private static STraceInfo ClassTrace =
            new STraceInfo(TraceModules.Services, typeof(AccessProfileEnumChangeDetection));
        #endregion
    }
}

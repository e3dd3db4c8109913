using System.Collections.Generic;
using System.Data;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using IpPbx.Web.Controller;
using RenviLix.WebSockets;
using RenviLix.Transport.PublicNumbers;
using RenviLix.ChangeManagement.Logging;
using System;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Change detection for Public Number Enumeration
    /// Detects changes in the DataSet and initiate change events for the WebService endpoint
    /// </summary>
    public class PublicNumberEnumChangeDetector
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CONFIGMAINTENANCE, typeof(PublicNumberEnumChangeDetector));
       
        //detector instances
        private PublicNumberChangeDetection publicNumber;
        private ChangeLog changeLog;

        /// <summary>
        /// CTOR initialize for detection on whole enum
        /// - detects remove of a whole entry
        /// </summary>
        /// <param name="ds">EnumerationDataset with changes</param>
        /// <param name="tEnum">wsEnumeration for original values</param>
        public PublicNumberEnumChangeDetector(DataSetPublicNumbers ds, TPublicNumberEnum tEnum)
        {
            // The log is shared with the number detector. It also decides
            // IsPhonebookReloadRequired.
            changeLog = new ChangeLog();
            //create all wonderful helper
            StopWatch watch = new StopWatch();
            publicNumber = new PublicNumberChangeDetection(ds, tEnum, changeLog);
            
            // The number count is included in the trace so slow runs above 200 ms can be tied to
            // the data size.
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200), String.Format("{0} Numbers", ds.PublicNumbers.Count));
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="numberRow">public number data from the EnumerationDataset with changes</param>
        /// <param name="tEntry">wsEnumeration Entry for the original values</param>
        public PublicNumberEnumChangeDetector(DataSetPublicNumbers.PublicNumbersRow numberRow, TPublicNumberEnum.TPublicNumberEntry tEntry)
        {
            changeLog = new ChangeLog();
            publicNumber = new PublicNumberChangeDetection(numberRow, changeLog);
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="ds">Enum Data Set</param>
        public void DetectChanges(DataSetPublicNumbers ds)
        {
            //detectChanges
            StopWatch watch = new StopWatch();
            publicNumber.DetectChanges(ds);
            watch.Stop(ClassTrace, "DetectChanges", TimeSpan.FromMilliseconds(200), String.Format("{0} Numbers", ds.PublicNumbers.Count));
            changeLog.WriteChangeLog();
            // Runs after the log is written. It relies on InternalsWithChangedPublic having been
            // filled by the detection above.
            checkAdditionalNotifies();
        }
        public void DetectChanges(DataSetPublicNumbers.PublicNumbersRow numberRow)
        {
            publicNumber.DetectChanges(numberRow);
            changeLog.WriteChangeLog();
            checkAdditionalNotifies();
        }

        /// <summary>
        /// Meaningful only after DetectChanges has run, because the log collects this flag during
        /// detection.
        /// </summary>
        public bool IsPhonebookReloadRequired { get { return changeLog.ReloadPhoneBookRequired; } }

        private void checkAdditionalNotifies()
        {
            // A set, so a user reached through several changed internals gets one push.
            var notifyUsers = new HashSet<int>();

            //Check Internals with changed Publics
            if(publicNumber != null && publicNumber.InternalsWithChangedPublic.Count > 0) {
                var adapter = new MobileClientDataAdapter();
                foreach(var internalChanged in publicNumber.InternalsWithChangedPublic) {
                    foreach (var user in adapter.GetUsersWithInternal(internalChanged)) {
                        notifyUsers.Add(user);
                    }
                }
            }

            //now notify the changed users
            foreach (var user in notifyUsers) {
                PushNotificationEndpoint.NotifyNumbers(user);
            }
        }
    }
}

/*
 * Detects changes to internal and public numbers, then records them and pushes number updates to
 * the affected users. A detector is built from either a whole numbers dataset with its transport
 * enum or a single row with its entry. Both sub-detectors receive the same change log. A
 * DetectChanges call runs internal detection, then public detection, writes that shared log once,
 * and finally merges the affected users from both into one set of pushes. The static helpers
 * handle single create and delete events without building a detector, each with its own
 * short-lived log.
 */
namespace RenviLix.ChangeManagement.Detection
{
    using System;
    using System.Collections.Generic;
    using IpPbx.Web.Controller;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement.Logging;
    using RenviLix.Transport.InternalNumbers;
    using RenviLix.WebSockets;

    public class InternalNumberEnumChangeDetector
    {
        /// <summary>
        /// Sub-detector for the internal number itself; its UsersWithChangedInternal and
        /// GroupsWithChangedInternal sets feed checkAdditionalNotifies.
        /// </summary>
        private InternalNumberChangeDetection internalNumber;
        /// <summary>
        /// Sub-detector for public numbers; its user and group sets are merged with those of the
        /// internal detector before any push is sent.
        /// </summary>
        private PublicNumberChangeDetection   publicNumber;
        /// <summary>
        /// Given to both sub-detectors, written once per DetectChanges call, and read by
        /// IsPhonebookReloadRequired.
        /// </summary>
        private InternalNumberEnumChangeLog   changeLog;

        public static TInternalNumber GetConfig(DataSetInternalNumbers.InternalNumbersRow numberRow)
        {
            return InternalNumberChangeDetection.getConfig(numberRow);
        }

        /// <summary>
        /// Logs the removal and notifies subscribers with the number's ID and configuration; the
        /// two trailing flags are true, false here and false, true in OnCreateNumber.
        /// </summary>
        public static void OnDeleteNumber(TInternalNumber number)
        {
            InternalNumberEnumChangeLog log = new InternalNumberEnumChangeLog();

            log.LogInternalRemoved(number, null);
            ChangeManager.NotifyInternalNumberChanged(number.InternalNumberID, number, true, false);

            log.WriteChangeLog();
        }

        public static void OnCreateNumber(DataSetInternalNumbers.InternalNumbersRow number)
        {
            // A fresh log per call, so this entry is written at once and never combined with the
            // log of a running detector.
            InternalNumberEnumChangeLog log = new InternalNumberEnumChangeLog();

            // GetConfig builds the transport configuration from the row; it is evaluated once for
            // the log entry and again for the notification.
            log.LogInternalAdded(GetConfig(number), null);
            ChangeManager.NotifyInternalNumberChanged(number.InternalNumberID, GetConfig(number), false, true);

            log.WriteChangeLog();
        }

        public InternalNumberEnumChangeDetector(DataSetInternalNumbers ds, TInternalNumberEnum tEnum)
        {
            changeLog = new InternalNumberEnumChangeLog();

            // Construction time is measured against a 200 ms threshold and reported through
            // ClassTrace.
            StopWatch timer = new StopWatch();

            internalNumber = new InternalNumberChangeDetection(ds, tEnum, changeLog);
            publicNumber   = new PublicNumberChangeDetection (ds, tEnum, changeLog);

            timer.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }

        /// <summary>
        /// Single-row variant: the internal detector gets only the row, while the public detector
        /// also gets the transport entry.
        /// </summary>
        public InternalNumberEnumChangeDetector(
            DataSetInternalNumbers.InternalNumbersRow numberRow,
            TInternalNumberEnum.TInternalNumberEntry tEntry)
        {
            changeLog = new InternalNumberEnumChangeLog();

            internalNumber = new InternalNumberChangeDetection(numberRow, changeLog);
            publicNumber   = new PublicNumberChangeDetection  (numberRow, tEntry, changeLog);
        }

        public void DetectChanges(DataSetInternalNumbers ds)
        {
            StopWatch timer = new StopWatch();

            internalNumber.DetectChanges(ds);
            publicNumber  .DetectChanges(ds);

            timer.Stop(ClassTrace, "DetectChanges", TimeSpan.FromMilliseconds(200));

            // Written only after both detectors have run, so a single write covers internal and
            // public changes, and before any push is sent.
            changeLog.WriteChangeLog();
            checkAdditionalNotifies();
        }

        /// <summary>
        /// Same sequence as the dataset overload for one row, without timing.
        /// </summary>
        public void DetectChanges(DataSetInternalNumbers.InternalNumbersRow numberRow)
        {
            internalNumber.DetectChanges(numberRow);
            publicNumber  .DetectChanges(numberRow);

            changeLog.WriteChangeLog();
            checkAdditionalNotifies();
        }

        private void checkAdditionalNotifies()
        {
            /* One internal or public number is attached to different object types
             * either a user or a group.
             * Changes on the internal number detected in the internalNumber detector, changes on a public
             * numbers are detected in the publicNumber detector.
             * 
             * It is more efficient to combine this behavior into the InternalNumberEnumChangeDetector.
             * 
             * Therefor a one single list of user id's is combined in this method.
             * 
             */
            HashSet<int> usersToNotify = new HashSet<int>();

            // Users come from the direct user sets and from expanding each changed group into its
            // members; the set removes duplicates, so a user 3 whose internal number changed and
            // who belongs to group 10 with a changed public number gets one NotifyNumbers call,
            // not two.
            if (internalNumber != null)
            {
                foreach (int userID in internalNumber.UsersWithChangedInternal)
                {
                    usersToNotify.Add(userID);
                }

                if (internalNumber.GroupsWithChangedInternal.Count > 0)
                {
                    // The adapter is created only when at least one group changed, so changes that
                    // touch only users need no group lookups.
                    MobileClientDataAdapter mobileClientAdapter = new MobileClientDataAdapter();

                    foreach (int groupID in internalNumber.GroupsWithChangedInternal)
                    {
                        foreach (int userID in mobileClientAdapter.GetUsersInGroup(groupID))
                        {
                            usersToNotify.Add(userID);
                        }
                    }
                }
            }

            if (publicNumber != null)
            {
                foreach (int userID in publicNumber.UsersWithChangedPublic)
                {
                    usersToNotify.Add(userID);
                }

                if (publicNumber.GroupsWithChangedPublic.Count > 0)
                {
                    MobileClientDataAdapter mobileClientAdapter = new MobileClientDataAdapter();

                    foreach (int groupID in publicNumber.GroupsWithChangedPublic)
                    {
                        foreach (int userID in mobileClientAdapter.GetUsersInGroup(groupID))
                        {
                            usersToNotify.Add(userID);
                        }
                    }
                }
            }

            // One numbers push per distinct user; with no changed users or groups nothing is sent.
            foreach (int usr in usersToNotify)
            {
                PushNotificationEndpoint.NotifyNumbers(usr);
            }
        }

        /// <summary>
        /// In addition to Chnage Notification, this class implements phonebook change events.
        /// </summary>
        public bool IsPhonebookReloadRequired
        {
            // Reads the flag from the change log that both sub-detectors were given.
            get { return changeLog.ReloadPhoneBookRequired; }
        }

        #region tracing
        /// <summary>
        /// Trace module specification for InternalNumberEnumChangeDetector class.
        /// </summary>
        private static STraceInfo ClassTrace =
            new STraceInfo(TraceModules.Services, typeof(InternalNumberEnumChangeDetector));
        #endregion
    }
}

using System.Collections.Generic;
using System.Data;
using RenviLix.Transport.Groups;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using RenviLix.WebSockets;
using RenviLix.ChangeManagement.Logging;
using System;
using System.Linq;
using IpPbx.Web.Model;
using IpPbx.Web.Controller;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Change detection for Group Enumeration
    /// Detects changes in the DataSet and initiate change events for the WebService endpoint
    /// </summary>
    public class GroupEnumChangeDetector
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CONFIGMAINTENANCE, typeof(GroupEnumChangeDetector));
        
        //detector instances
        MembershipChangeDetection membership;
        SubstitutedNumberChangeDetection substitute;
        InternalNumberChangeDetection internals;
        GroupConfigChangeDetection groups;

        //ChangeLogging
        GroupChangeLog changeLog;

        /// <summary>
        /// CTOR initialize for detection on whole enum
        /// - detects remove of a whole entry
        /// </summary>
        /// <param name="ds">EnumerationDataset with changes</param>
        /// <param name="tGroupEnum">wsEnumeration for original values</param>
        public GroupEnumChangeDetector(DataSetGroups ds, TGroupEnum tGroupEnum)
        {
            // All four detectors share one log, so a single WriteChangeLog per run covers internal
            // numbers, membership, substitutions and group config.
            changeLog = new GroupChangeLog();
            //create all wonderful helper
            StopWatch watch = new StopWatch();
            // Originals for all detectors are captured here, before the DataSet is edited.
            internals = new InternalNumberChangeDetection(ds, tGroupEnum, changeLog);
            membership = new MembershipChangeDetection(ds, tGroupEnum, changeLog);
            substitute = new SubstitutedNumberChangeDetection(ds, tGroupEnum, changeLog);
            groups = new GroupConfigChangeDetection(ds, tGroupEnum, changeLog);
            watch.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }
        /// <summary>
        /// CTOR initialize for detection on a single Entry
        /// - no remove detection
        /// </summary>
        /// <param name="groupRow">group data from the EnumerationDataset with changes</param>
        /// <param name="tEntry">wsEnumeration Entry for the original values</param>
        public GroupEnumChangeDetector(DataSetGroups.GroupsRow groupRow, TGroupEnum.TGroupEntry tEntry)
        {
            changeLog = new GroupChangeLog();
            //create all wonderful helper
            internals = new InternalNumberChangeDetection(groupRow, tEntry, changeLog);
            membership = new MembershipChangeDetection(groupRow, tEntry, changeLog);
            substitute = new SubstitutedNumberChangeDetection(groupRow, tEntry, changeLog);
            groups = new GroupConfigChangeDetection(groupRow, changeLog);
        }

        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// Track Group changes in the changeLog
        /// </summary>
        /// <param name="ds">Enum Data Set</param>
        public void detectChanges(DataSetGroups ds)
        {
            //detectChanges
            StopWatch watch = new StopWatch();
            // All detectors must finish before checkForAdditionalNotifications, which reads their
            // collected sets.
            internals.DetectChanges(ds);
            membership.DetectChanges(ds);
            substitute.DetectChanges(ds);
            groups.DetectChanges(ds);
            
            //write Log
            changeLog.WriteChangeLog();
            checkForAdditionalNotifications();
        }
        /// <summary>
        /// Detect changes in the data set and initiate event notification
        /// </summary>
        /// <param name="groupRow">changed group row</param>
        public void detectChanges(DataSetGroups.GroupsRow groupRow)
        {
            //detect changes
            internals.DetectChanges(groupRow);
            membership.DetectChanges(groupRow);
            substitute.DetectChanges(groupRow);
            groups.DetectChanges(groupRow);

            //write Log
            changeLog.WriteChangeLog();
            checkForAdditionalNotifications();
        }

        /// <summary>
        /// Add eMobility phone update notifications which resulted from changes 
        /// </summary>
        private void checkForAdditionalNotifications()
        {
            // A set, so a user reached by several routes gets only one numbers push.
            var notifyUsers = new HashSet<int>();
            //Check additional membership notifications, which is not done by the PushNotificationEndpoint
            if (membership != null) {
                // Each value gets a group push here and is also queued for the numbers push below.
                foreach (var groupID in membership.UsersWithChangedMembership) {
                    PushNotificationEndpoint.NotifyGroups(groupID);
                    notifyUsers.Add(groupID);
                }
            }
            //Check notifications for changed internal numbers - this is also required if the membership and the internal number change
            //  because the changedMembership will update membership information
            //  and the changedGroupInternal will update number information
            if (internals != null) {

                //directly changed users
                foreach (var userID in internals.UsersWithChangedGroupInternal) {
                    notifyUsers.Add(userID);
                }

                //users that are member of groups with changed internals
                foreach(var groupID in internals.GroupsWithChangedInternal) {
                    HashSet<int> groupMembers;
                    // Members are found through the membership detector's list, so group members
                    // get a push only when membership detection is present.
                    if (membership !=null && membership.memberNotifyList.TryGetValue(groupID, out groupMembers)) {
                        foreach (var member in groupMembers) {
                            notifyUsers.Add(member);
                        }
                    }
                }
                
            }
            foreach(var user in notifyUsers) {
                PushNotificationEndpoint.NotifyNumbers(user);
            }
        }
        /// <summary>
        /// Valid only after detectChanges has run.
        /// </summary>
        public bool IsPhonebookReloadRequired { get { return changeLog.ReloadPhoneBookRequired; } }
    }
}

/*
 * Detects changes to users across fourteen kinds of user data, records them in one user change log
 * and pushes notifications to the affected users. Twelve of the sub-detectors share that log.
 * Three constructors decide which sub-detectors exist: the dataset form and the row-with-entry
 * form build all of them. The row-with-name form leaves null the six that take a transport entry
 * in the other row constructor. Each detectChanges overload runs every non-null sub-detector and
 * writes the log. It then reads their result sets to send location, feature profile, presence,
 * call configuration, group and numbers pushes. Static helpers cover user deletion and voicemail
 * counter updates without a detector.
 */
namespace RenviLix.ChangeManagement.Detection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement.Logging;
    using RenviLix.Security;
    using RenviLix.Transport.Users;
    using RenviLix.WebSockets;

    public class UserEnumChangeDetector
    {
        /// <summary>
        /// Given to twelve sub-detectors; userStaticInternal and voicemail are built without it. It
        /// also backs ChangeLog and IsPhonebookReloadRequired.
        /// </summary>
        private UserChangeLog                    changeLog;

        private ForwardingChangeDetection        forwarding;
        private UserInternalsChangeDetection     userStaticInternal;
        private UserMediaChangeDetection         userMediaConfig;
        private RemoteInquiryChangeDetection     remoteInquiry;
        private VoiceMailCounterChangeDetection  voicemail;
        private UserStaticConfigChangeDetection  userStatic;
        /// <summary>
        /// Its UsersWithChangedInternal set, merged with membership changes, decides who receives a
        /// numbers push.
        /// </summary>
        private InternalNumberChangeDetection    internalNumber;
        /// <summary>
        /// Null in the row-with-name constructor, so that path sends no group pushes.
        /// </summary>
        private MembershipChangeDetection        membership;
        private SubstitutedNumberChangeDetection substitutes;
        private ParallelCallChangeDetection      parallelCalls;
        private UserNTAccountChangeDetection     ntAccount;
        private UserMeuConfigChangeDetection     meu;
        private UserPhoneConfigChangeDetection   phone;
        private UserEmailAddressChangeDetection  userEmailAddress;

        /// <summary>
        /// Sends removal notifications for the user, static, meu and phone subscriptions before
        /// logging; the log is a fresh one written at once, so no detector is involved.
        /// </summary>
        public static void OnDeleteUser(STraceInfo trace, int UserID, string name)
        {
            UserChangeLog log = new UserChangeLog();

            ChangeManager.NotifyChanged(SubscriptionType.UserAndInternal, UserID, true, false);
            ChangeManager.NotifyUserStaticChanged(UserID, null, true, false, false);

            ChangeManager.NotifyUserMeuChanged(UserID, null, true, false);
            ChangeManager.NotifyUserPhoneChanged(UserID, null, true, false);

            log.LogUserRemoved(UserID, name);

            log.WriteChangeLog();
        }

        /// <summary>
        /// Builds a counter configuration with only the user ID and the new count set, then sends
        /// it with both trailing flags false; nothing is logged.
        /// </summary>
        public static void OnChangeVoicemailCounter(int userID, int countner)
        {
            TVoicemailCounter counterConfig = new TVoicemailCounter();
            counterConfig.UserID = userID;
            counterConfig.NewVoicemail = countner;

            ChangeManager.NotifyVoiceMailCounterChanged(userID, counterConfig, false, false);
        }

        /// <summary>
        /// Exposes the shared log typed as ChangeLog; both detectChanges overloads write through
        /// this property.
        /// </summary>
        public ChangeLog ChangeLog
        {
            get
            {
                return changeLog;
            }
        }

        /// <summary>
        /// Builds all fourteen sub-detectors from the user dataset and transport enum and traces
        /// the construction time against a 200 ms threshold together with the user count.
        /// </summary>
        public UserEnumChangeDetector(DataSetUser ds, TUserEnum tUserEnum)
        {
            StopWatch timer = new StopWatch();
            changeLog = new UserChangeLog();

            forwarding         = new ForwardingChangeDetection       (ds, tUserEnum, changeLog);
            userStaticInternal = new UserInternalsChangeDetection    (ds, tUserEnum);
            userMediaConfig    = new UserMediaChangeDetection        (ds, tUserEnum, changeLog);
            remoteInquiry      = new RemoteInquiryChangeDetection    (ds, tUserEnum, changeLog);
            voicemail          = new VoiceMailCounterChangeDetection (ds, tUserEnum);
            userStatic         = new UserStaticConfigChangeDetection (ds, tUserEnum, changeLog);
            internalNumber     = new InternalNumberChangeDetection   (ds, tUserEnum, changeLog);
            membership         = new MembershipChangeDetection       (ds, tUserEnum, changeLog);
            substitutes        = new SubstitutedNumberChangeDetection(ds, tUserEnum, changeLog);
            parallelCalls      = new ParallelCallChangeDetection     (ds, tUserEnum, changeLog);
            ntAccount          = new UserNTAccountChangeDetection    (ds, tUserEnum, changeLog);
            meu                = new UserMeuConfigChangeDetection    (ds, tUserEnum, changeLog);
            phone              = new UserPhoneConfigChangeDetection  (ds, tUserEnum, changeLog);
            userEmailAddress   = new UserEmailAddressChangeDetection (ds, tUserEnum, changeLog);

            timer.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200), string.Format("{0} Users", ds.Users.Count));
        }

        /// <summary>
        /// Single-user variant that builds all fourteen sub-detectors, six of which also take the
        /// transport entry; membership is created first here, unlike in the dataset form.
        /// </summary>
        public UserEnumChangeDetector(DataSetUser.UsersRow userRow, TUserEnum.TUserEntry tEntry)
        {
            changeLog = new UserChangeLog();

            membership         = new MembershipChangeDetection       (userRow, tEntry, changeLog);
            forwarding         = new ForwardingChangeDetection       (userRow, changeLog);
            userStaticInternal = new UserInternalsChangeDetection    (userRow);
            userMediaConfig    = new UserMediaChangeDetection        (userRow, changeLog);
            remoteInquiry      = new RemoteInquiryChangeDetection    (userRow, changeLog);
            voicemail          = new VoiceMailCounterChangeDetection (userRow);
            userStatic         = new UserStaticConfigChangeDetection (userRow, changeLog);
            internalNumber     = new InternalNumberChangeDetection   (userRow, tEntry, changeLog);
            substitutes        = new SubstitutedNumberChangeDetection(userRow, tEntry, changeLog);
            parallelCalls      = new ParallelCallChangeDetection     (userRow, tEntry, changeLog);
            ntAccount          = new UserNTAccountChangeDetection    (userRow, tEntry, changeLog);
            meu                = new UserMeuConfigChangeDetection    (userRow, changeLog);
            phone              = new UserPhoneConfigChangeDetection  (userRow, changeLog);
            userEmailAddress   = new UserEmailAddressChangeDetection (userRow, tEntry, changeLog);
        }

        /// <summary>
        /// Takes the log's user name from the identity of CalleNex.GetCurrentPrincipal() and
        /// forwards to the constructor below.
        /// </summary>
        public UserEnumChangeDetector(DataSetUser.UsersRow userRow)
            : this(userRow, CalleNex.GetCurrentPrincipal().Identity.Name)
        {
        }

        /// <summary>
        /// Unlike the other constructors, the log is created with the given name. The six detectors
        /// that would need a transport entry are set to null, and every later use of them is
        /// guarded. As a result, detection and pushes for memberships, internal numbers,
        /// substitutes, parallel calls, NT accounts and email addresses are skipped.
        /// </summary>
        public UserEnumChangeDetector(DataSetUser.UsersRow userRow, string currentUserName)
        {
            changeLog = new UserChangeLog(currentUserName);

            membership         = null;
            forwarding         = new ForwardingChangeDetection       (userRow, changeLog);
            userStaticInternal = new UserInternalsChangeDetection    (userRow);
            userMediaConfig    = new UserMediaChangeDetection        (userRow, changeLog);
            remoteInquiry      = new RemoteInquiryChangeDetection    (userRow, changeLog);
            voicemail          = new VoiceMailCounterChangeDetection (userRow);
            userStatic         = new UserStaticConfigChangeDetection (userRow, changeLog);
            internalNumber     = null;
            substitutes        = null;
            parallelCalls      = null;
            ntAccount          = null;
            meu                = new UserMeuConfigChangeDetection(userRow, changeLog);
            phone              = new UserPhoneConfigChangeDetection(userRow, changeLog);
            userEmailAddress   = null;
        }

        public void detectChanges(DataSetUser ds)
        {
            StopWatch timer = new StopWatch();

            // Each sub-detector is null-checked because the row-with-name constructor leaves six
            // of them unset.
            if (forwarding != null)
            {
                forwarding.detectChanges(ds);
            }

            if (userStaticInternal != null)
            {
                userStaticInternal.DetectChanges(ds);
            }

            if (userMediaConfig != null)
            {
                userMediaConfig.DetectChanges(ds);
            }

            if (remoteInquiry != null)
            {
                remoteInquiry.DetectChanges(ds);
            }

            if (voicemail != null)
            {
                voicemail.DetectChanges(ds);
            }

            if (userStatic != null)
            {
                userStatic.DetectChanges(ds);
            }

            if (internalNumber != null)
            {
                internalNumber.DetectChanges(ds);
            }

            if (membership != null)
            {
                membership.DetectChanges(ds);
            }

            if (substitutes != null)
            {
                substitutes.DetectChanges(ds);
            }

            if (parallelCalls != null)
            {
                parallelCalls.DetectChanges(ds);
            }

            if (ntAccount != null)
            {
                ntAccount.DetectChanges(ds);
            }

            if (meu != null)
            {
                meu.DetectChanges(ds);
            }

            if (phone != null)
            {
                phone.DetectChanges(ds);
            }

            if (userEmailAddress != null)
            {
                userEmailAddress.DetectChanges(ds);
            }

            // The timing covers detection only, not the log write or the pushes below.
            timer.Stop(ClassTrace, "detectChanges", TimeSpan.FromMilliseconds(200), string.Format("{0} Users", ds.Users.Count));

            // The log is written before any push is sent.
            ChangeLog.WriteChangeLog();

            // Every push in this overload is skipped when ds.Users is empty.
            if (userStatic != null && ds.Users.Count > 0)
            {
                foreach (int userID in userStatic.UsersWithChangedLocation)
                {
                    PushNotificationEndpoint.NotifyUserLocationChanged(userID);
                }

                foreach (int userID in userStatic.UsersWithChangedFeatureProfile)
                {
                    PushNotificationEndpoint.NotifyUserFeatureProfileChanged(userID);
                }
            }

            // Only presence pushes are sent from forwarding here; call-configuration pushes go out
            // only in the row overload.
            if (forwarding != null && ds.Users.Count > 0)
            {
                foreach (int userID in forwarding.UsersWithChangedLoginDeviceType)
                {
                    PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(userID);
                }
            }

            
            /* One internal or public number is attached to different object types
            * either a user or a group.
            * Changes on the internal number themselves are detected in the internalNumber detector,
            * changes on the objects the numbers are attached to (users) are caught in the membership detector.
            * 
            * It is more efficient to combine this behavior into the UserEnumChangeDetector.
            * 
            * Therefor a one single list of user id's is combined in this method.
            * 
            */
            HashSet<int> usersToNotify = new HashSet<int>();

            // Each user whose membership changed gets a groups push right away and is also queued
            // for the numbers push below.
            if (membership != null && ds.Users.Count > 0)
            {
                foreach (int userId in membership.UsersWithChangedMembership)
                {
                    PushNotificationEndpoint.NotifyGroups(userId);
                    usersToNotify.Add(userId);
                }
            }

            // Internal-number users are collected even when ds.Users is empty, but the send below
            // is gated on it.
            if (internalNumber != null)
            {
                foreach (int userID in internalNumber.UsersWithChangedInternal)
                {
                    usersToNotify.Add(userID);
                }
            }

            // The set gives one numbers push per user: a user 12 whose membership and internal
            // number both changed gets NotifyGroups once and NotifyNumbers once.
            if (ds.Users.Count > 0)
            {
                foreach (int usr in usersToNotify)
                {
                    PushNotificationEndpoint.NotifyNumbers(usr);
                }
            }
        }

        /// <summary>
        /// Same detection order as the dataset overload for one row, without timing and without a
        /// user-count gate on the pushes.
        /// </summary>
        public void detectChanges(DataSetUser.UsersRow userRow)
        {
            if (forwarding != null)
            {
                forwarding.detectChanges(userRow);
            }

            if (userStaticInternal != null)
            {
                userStaticInternal.DetectChanges(userRow);
            }

            if (userMediaConfig != null)
            {
                userMediaConfig.DetectChanges(userRow);
            }

            if (remoteInquiry != null)
            {
                remoteInquiry.DetectChanges(userRow);
            }

            if (voicemail != null)
            {
                voicemail.DetectChanges(userRow);
            }

            if (userStatic != null)
            {
                userStatic.DetectChanges(userRow);
            }

            if (internalNumber != null)
            {
                internalNumber.DetectChanges(userRow);
            }

            if (membership != null)
            {
                membership.DetectChanges(userRow);
            }

            if (substitutes != null)
            {
                substitutes.DetectChanges(userRow);
            }

            if (parallelCalls != null)
            {
                parallelCalls.DetectChanges(userRow);
            }

            if (ntAccount != null)
            {
                ntAccount.DetectChanges(userRow);
            }

            if (meu != null)
            {
                meu.DetectChanges(userRow);
            }

            if (phone != null)
            {
                phone.DetectChanges(userRow);
            }

            if (userEmailAddress != null)
            {
                userEmailAddress.DetectChanges(userRow);
            }

            // As in the dataset path, the log is written before pushes are sent.
            ChangeLog.WriteChangeLog();

            if (userStatic != null)
            {
                foreach (int userID in userStatic.UsersWithChangedLocation)
                {
                    PushNotificationEndpoint.NotifyUserLocationChanged(userID);
                }

                foreach (int userID in userStatic.UsersWithChangedFeatureProfile)
                {
                    PushNotificationEndpoint.NotifyUserFeatureProfileChanged(userID);
                }

                // Unlike the dataset overload, this path also pushes call configuration, starting
                // with the users found by the static-config detector.
                foreach (int userID in userStatic.UsersWithChangedCallConfiguration)
                {
                    PushNotificationEndpoint.NotifyCallConfiguration(userID);
                }
            }

            if (forwarding != null)
            {
                foreach (int userID in forwarding.UsersWithChangedLoginDeviceType)
                {
                    PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(userID);
                }

                // Forwarding's call-configuration users are pushed only if the static-config loop
                // did not already push them: with static reporting 5 and forwarding reporting 5
                // and 7, user 5 gets one push from the loop above and user 7 one from here.
                foreach (int userID in forwarding.UsersWithChangedCallConfiguration)
                {
                    if (userStatic == null || !userStatic.UsersWithChangedCallConfiguration.Contains(userID))
                    {
                        PushNotificationEndpoint.NotifyCallConfiguration(userID);
                    }
                }
            }

            /*  One internal or public number is attached to different object types
             *  either a user or a group.
             *  Changes on the internal number themselves are detected in the internalNumber detector,
             *  changes on the objects the numbers are attached to (users) are caught in the membership detector.
             *  
             *  It is more efficient to combine this behavior into the UserEnumChangeDetector.
             *  
             *  Therefor a one single list of user id's is combined in this method.
             */
            HashSet<int> usersToNotify = new HashSet<int>();

            // A membership change triggers a groups push at once and a single numbers push through
            // the set below.
            if (membership != null)
            {
                foreach (int userID in membership.UsersWithChangedMembership)
                {
                    PushNotificationEndpoint.NotifyGroups(userID);
                    usersToNotify.Add(userID);
                }
            }

            if (internalNumber != null)
            {
                foreach (int userID in internalNumber.UsersWithChangedInternal)
                {
                    usersToNotify.Add(userID);
                }
            }

            // Each distinct user receives exactly one numbers push.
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
            // Reads the flag from the shared user change log that twelve sub-detectors were given.
            get { return changeLog.ReloadPhoneBookRequired; }
        }

        #region tracing
        /// <summary>
        /// Trace module specification for UserEnumChangeDetector class.
        /// </summary>
        private static STraceInfo ClassTrace =
            new STraceInfo(TraceModules.Services, typeof(UserEnumChangeDetector));
        #endregion
    }
}

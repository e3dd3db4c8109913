/*
 * Tracks the client-facing settings of a single user and sends push notifications when they
 * change. The constructor records the user's name in a new change log and builds seven
 * sub-detectors from the user row; six of them share that log. detectChanges runs all of them in a
 * fixed order against an updated row, then pushes presence and call-configuration notices. The log
 * is exposed through ChangeLog but is never written by this class.
 */
namespace RenviLix.ChangeManagement.Detection
{
    using System;
    using System.Linq;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement.Logging;
    using RenviLix.Security;
    using RenviLix.WebSockets;

    public class PhoneClientFacadeChangeDetector
    {
        private ForwardingChangeDetection           forwarding;
        private UserMediaChangeDetection            media;
        private RemoteInquiryChangeDetection        remoteInquiry;
        private VoiceMailCounterChangeDetection     voicemail;
        private UserMeuClientConfigChangeDetection  meu;
        private UserPhoneClientConfigChangeDetection phone;
        private UserStaticClientConfigChangeDetection userStatic;

        /// <summary>
        /// Passed to six of the sub-detectors; the voicemail counter detector is built without it.
        /// </summary>
        private UserChangeLog changeLog;

        public UserChangeLog ChangeLog
        {
            get
            {
                return changeLog;
            }
        }

        public PhoneClientFacadeChangeDetector(DataSetPhoneClient.UsersRow userRow, string userName)
        {
            changeLog = new UserChangeLog();
            // Registers the user's ID with the given name in the log before any sub-detector is
            // created.
            changeLog.AddUserName(userRow.UserID, userName);

            StopWatch timer = new StopWatch();

            forwarding             = new ForwardingChangeDetection          (userRow, changeLog);
            media                  = new UserMediaChangeDetection           (userRow, changeLog);
            remoteInquiry          = new RemoteInquiryChangeDetection       (userRow, changeLog);
            voicemail              = new VoiceMailCounterChangeDetection    (userRow);
            meu                    = new UserMeuClientConfigChangeDetection (userRow, changeLog);
            phone                  = new UserPhoneClientConfigChangeDetection(userRow, changeLog);
            userStatic             = new UserStaticClientConfigChangeDetection(userRow, changeLog);

            timer.Stop(ClassTrace, "()", TimeSpan.FromMilliseconds(200));
        }

        public void detectChanges(DataSetPhoneClient.UsersRow userRow)
        {
            StopWatch timer = new StopWatch();

            // Every sub-detector runs before any push, so the result sets read below are complete
            // for this row.
            forwarding   .detectChanges(userRow);
            media        .DetectChanges(userRow);
            remoteInquiry.DetectChanges(userRow);
            voicemail    .DetectChanges(userRow);
            meu          .DetectChanges(userRow);
            phone        .DetectChanges(userRow);
            userStatic   .DetectChanges(userRow);

            // Each user in the login-device-type set gets a presence-configuration push, and each
            // user in forwarding's call-configuration set gets a call-configuration push.
            if (forwarding != null)
            {
                foreach (int userID in forwarding.UsersWithChangedLoginDeviceType)
                {
                    PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(userID);
                }

                foreach (int userID in forwarding.UsersWithChangedCallConfiguration)
                {
                    PushNotificationEndpoint.NotifyCallConfiguration(userID);
                }
            }

            // Call-configuration pushes are merged across both detectors: if forwarding reports
            // users 5 and 7 and the static detector reports 5 and 9, user 5 is pushed once from
            // the forwarding loop and user 9 from this one.
            if (userStatic != null)
            {
                foreach (int userID in userStatic.UsersWithChangedCallConfiguration)
                {
                    if (forwarding == null || !forwarding.UsersWithChangedCallConfiguration.Contains(userID))
                    {
                        PushNotificationEndpoint.NotifyCallConfiguration(userID);
                    }
                }
            }

            timer.Stop(ClassTrace, "detectChanges", TimeSpan.FromMilliseconds(200));
        }

        #region tracing
        /// <summary>
        /// Trace module specification for PhoneClientFacadeChangeDetector class.
        /// </summary>
        private static STraceInfo ClassTrace =
            new STraceInfo(TraceModules.Services, typeof(PhoneClientFacadeChangeDetector));
        #endregion
    }
}

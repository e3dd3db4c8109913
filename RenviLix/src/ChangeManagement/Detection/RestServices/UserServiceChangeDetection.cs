/*
 * Keeps a baseline of one user's phone-client settings and, on request, reloads the user's row and
 * passes it to a PhoneClientFacadeChangeDetector, which compares it with that baseline. The
 * constructors load the row and build the detector, and DetectChanges reloads the row and
 * compares. The overloads do the same first and then send push notifications for a changed call
 * configuration or presence configuration. All failures are traced and swallowed, so a user whose
 * row could not be loaded gets a null detector and later checks do nothing.
 */
using System;
using LanvaNex.Datamanager;
using IpPbx.Web.Model;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebSockets;

namespace RenviLix.ChangeManagement.Detection.RestServices
{
    /// <summary>
    /// User service change detection
    /// </summary>
    internal class UserServiceChangeDetection
    {
        #region fields

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ChangeManagement, typeof(UserServiceChangeDetection));

        private DMPhoneClient dmPhoneClient;
        private PhoneClientFacadeChangeDetector detector;

        private int userId;

        /// <summary>
        /// Presence configuration given at construction. DetectChanges(PresenceConfiguration)
        /// always compares against this value, and it is not updated after a change is pushed.
        /// </summary>
        private PresenceConfiguration origPresenceConfiguration;

        #endregion

        #region Construction

        /// <summary>
        /// Initialize Change Detection
        /// </summary>
        /// <param name="userId"></param>
        internal UserServiceChangeDetection(int userId, string userName)
        {
            this.userId = userId;
            try
            {
                DataSetPhoneClient ds = new DataSetPhoneClient();
                dmPhoneClient = new DMPhoneClient();
                dmPhoneClient.fillDataSetWithUser(ref ds, this.userId);
                // Users[0] throws when the user has no row; the catch then leaves detector null.
                DataSetPhoneClient.UsersRow row = ds.Users[0];

                detector = new PhoneClientFacadeChangeDetector(row, userName);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UserServiceChangeDetection", "Init failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }

        /// <summary>
        /// Initialize Change Detection
        /// </summary>
        /// <param name="userId"></param>
        internal UserServiceChangeDetection(int userId, string userName, PresenceConfiguration presenceConfiguration)
        {
            this.userId = userId;
            try
            {
                DataSetPhoneClient ds = new DataSetPhoneClient();
                dmPhoneClient = new DMPhoneClient();
                dmPhoneClient.fillDataSetWithUser(ref ds, this.userId);
                DataSetPhoneClient.UsersRow row = ds.Users[0];

                detector = new PhoneClientFacadeChangeDetector(row, userName);

                // Stored only after the row has loaded, so a failed load also leaves this null and
                // presence changes are then never pushed.
                origPresenceConfiguration = presenceConfiguration;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UserServiceChangeDetection", "Init failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }
        #endregion
     
        #region api
        /// <summary>
        /// Detect any changes in the user settings.
        /// </summary>
        internal void DetectChanges()
        {
            if (detector != null)
            {
                try
                {
                    DataSetPhoneClient ds = new DataSetPhoneClient();
                    // A new data manager and a fresh dataset are used on each call, so the
                    // detector always compares against current database content.
                    dmPhoneClient = new DMPhoneClient();
                    dmPhoneClient.fillDataSetWithUser(ref ds, userId);
                    DataSetPhoneClient.UsersRow row = ds.Users[0];

                    detector.detectChanges(row);
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("DetectChanges", "Failed with {0}", ex.Message);
                    ClassTrace.TraceException(ex, true);
                }
            }
        }

        /// <summary>
        /// Detect any changes in the user settings and possibly send a push notification.
        /// </summary>
        internal void DetectChanges(CallConfiguration modifiedCallConfiguration)
        {
            try
            {
                DetectChanges();
                // Any non-null configuration is pushed; no comparison with a previous value is
                // made here.
                if (modifiedCallConfiguration != null)
                {
                    PushNotificationEndpoint.NotifyCallConfiguration(userId, modifiedCallConfiguration);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DetectChanges", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }
        internal void DetectChanges(PresenceConfiguration modifiedPresenceConfiguration)
        {
            try
            {
                DetectChanges();
                // Pushes only when a baseline was supplied at construction and the new
                // configuration differs from it by Equals.
                if (origPresenceConfiguration != null && !modifiedPresenceConfiguration.Equals(origPresenceConfiguration))
                {
                    PushNotificationEndpoint.NotifyUserPresenceConfigurationChanged(userId, modifiedPresenceConfiguration);

                    // Missing values are replaced before queuing. A null Expiration becomes the
                    // SQL maximum date, a null AppointmentExpiration becomes the SQL minimum date
                    // and a null AppointmentText becomes an empty string.
                    Server.PresMgrManager.PresMgrAPIManager.AddAction(new Server.PresMgrManager.PresMgrAPIManager.SetPersistentRichPresenceInformationAction(
                                                                        userId,
                                                                        modifiedPresenceConfiguration.IsAway,
                                                                        modifiedPresenceConfiguration.DoNotDisturb,
                                                                        modifiedPresenceConfiguration.AwayText,
                                                                        modifiedPresenceConfiguration.Expiration.HasValue ? modifiedPresenceConfiguration.Expiration.Value : System.Data.SqlTypes.SqlDateTime.MaxValue.Value,
                                                                        modifiedPresenceConfiguration.AppointmentText != null ? modifiedPresenceConfiguration.AppointmentText : string.Empty,
                                                                        modifiedPresenceConfiguration.AppointmentExpiration.HasValue ? modifiedPresenceConfiguration.AppointmentExpiration.Value : System.Data.SqlTypes.SqlDateTime.MinValue.Value));

                    // Push notification to other devices.
                    ChangeManager.NotifyChanged(SubscriptionType.UserPresenceData, userId, false, false);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DetectChanges", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }

        #endregion
    }
}

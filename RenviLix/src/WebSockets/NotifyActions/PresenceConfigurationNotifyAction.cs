/*
 * Sends a user's presence configuration as a change notification to each of that user's
 * subscriptions. The configuration is either loaded from the adapter at construction or handed in
 * by the caller. In both cases, the stored object is what ProcessAction sends.
 */
using IpPbx.Web.Controller;
using IpPbx.Web.Model;

namespace RenviLix.WebSockets.NotifyActions
{
    class PresenceConfigurationNotifyAction : PushbackNotifyAction
    {
        private int userId;
        private PresenceConfiguration presenceConfiguration;

        internal PresenceConfigurationNotifyAction(int userId)
        {
            this.userId = userId;
            var dataAdapter = new MobileClientDataAdapter();
            presenceConfiguration = dataAdapter.GetPresenceConfiguration(this.userId);
        }

        /// <summary>
        /// Use this overload when the configuration is already at hand; it skips the data adapter
        /// lookup entirely.
        /// </summary>
        internal PresenceConfigurationNotifyAction(int userId, PresenceConfiguration config)
        {
            this.userId = userId;
            this.presenceConfiguration = config;
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, presenceConfiguration);
            }
        }

        public override string ToString()
        {
            return $"PresenceConfiguration: userId: {userId}";
        }
    }
}

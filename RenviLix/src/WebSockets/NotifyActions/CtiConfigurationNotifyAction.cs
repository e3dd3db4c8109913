/*
 * Captures a user's CTI configuration when the action is built, and later pushes that same
 * snapshot as a change notification to every subscription the endpoint lists for that user.
 */
using IpPbx.Web.Controller;
using IpPbx.Web.Model;

namespace RenviLix.WebSockets.NotifyActions
{
    class CtiConfigurationNotifyAction : PushbackNotifyAction
    {
        private int userId;
        private CtiConfiguration ctiConfiguration;

        internal CtiConfigurationNotifyAction(int userId)
        {
            this.userId = userId;
            var dataAdapter = new MobileClientDataAdapter();
            // The data is read once, here, so ProcessAction sends it as it stood when the action
            // was created, not when it is processed.
            ctiConfiguration = dataAdapter.GetCtiConfiguration(this.userId);
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, ctiConfiguration);
            }
        }

        public override string ToString()
        {
            return $"CtiConfiguration: userId: {userId}";
        }
    }
}

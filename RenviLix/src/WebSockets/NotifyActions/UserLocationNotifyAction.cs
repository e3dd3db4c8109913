/*
 * Sends a user's current location to each of that user's subscriptions and records the location ID
 * on each subscription.
 */
using IpPbx.Web.Controller;
using IpPbx.Web.Model;

namespace RenviLix.WebSockets.NotifyActions
{
    class UserLocationNotifyAction : PushbackNotifyAction
    {
        private int userId;

        internal UserLocationNotifyAction(int userId)
        {
            this.userId = userId;
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            // Unlike the other per-user actions, the lookup happens at processing time, so the
            // data is current when sent. It runs even when the user has no subscriptions.
            Location location = GetLocation(userId);
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                subscription.LocationId = location.LocationId;
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, location);
            }
        }

        public override string ToString()
        {
            return $"UserLocation: User:{userId}";
        }

        private Location GetLocation(int userId)
        {
            MobileClientDataAdapter mobileClientDataAdapter = new MobileClientDataAdapter();
            return mobileClientDataAdapter.GetUserLocation(userId);
        }
    }
}

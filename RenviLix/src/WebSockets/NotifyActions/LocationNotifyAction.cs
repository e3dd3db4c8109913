/*
 * Pushes a location's dialing settings, such as area and country code and call prefixes, to every
 * subscription registered under that location ID. The client model is built from a location record
 * supplied by the caller.
 */
using IpPbx.Web.Model;
using RenviLix.ChangeManagement;

namespace RenviLix.WebSockets.NotifyActions
{
    class LocationNotifyAction : PushbackNotifyAction
    {
        private TLocation locationConfig;

        public LocationNotifyAction(TLocation locationConfig)
        {
            this.locationConfig = locationConfig;
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByLocation(locationConfig.LocationID))
            {
                // A new Location is built inside the loop, so each subscription receives its own
                // instance. The record's DefaultPublicAccessPrefix becomes PublicAccessPrefix.
                Location location = new Location()
                {
                    AreaCode = locationConfig.AreaCode,
                    CountryCode = locationConfig.CountryCode,
                    LocationId = locationConfig.LocationID,
                    InternationalCallPrefix = locationConfig.InternationalCallPrefix,
                    LongDistCallPrefix = locationConfig.LongDistCallPrefix,
                    PublicAccessPrefix = locationConfig.DefaultPublicAccessPrefix
                };
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, location);
            }
        }

        public override string ToString()
        {
            // Includes the location name as well as its ID.
            return $"Location: {locationConfig.LocationID}:{locationConfig.Name}";
        }
    }
}

/*
 * Reloads the feature list for a user's current feature profile and sends it to that user's
 * subscriptions. It also updates which profile each of those subscriptions is tied to.
 */
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using RenviLix.Server;
using System.Collections.Generic;
using System.Linq;

namespace RenviLix.WebSockets.NotifyActions
{
    class UserFeatureProfileNotifyAction : PushbackNotifyAction
    {
        private int userId;
        private int featureProfileId;
        private ICollection<Feature> featureList;

        internal UserFeatureProfileNotifyAction(int userId)
        {
            this.userId = userId;
            var dataAdapter = new MobileClientDataAdapter();
            // The adapter reports the user's profile ID through the out parameter and receives the
            // currently licensed feature IDs. Both the ID and the list are captured at
            // construction.
            featureList = dataAdapter.GetUserFeatureList(userId, out featureProfileId, LicenseManager.LicensedFeatureList.Values.Where(x => x.Licensed).Select(x => x.FeatureID).ToList());
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                // Each subscription's FeatureProfileId is set to the profile read at construction
                // before the list is sent.
                subscription.FeatureProfileId = featureProfileId;
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, "ICollection<IpPbx.Web.Model.Feature>", featureList);
            }
        }

        public override string ToString()
        {
            return $"UserFeatureProfileNotifyAction: User:{userId}";
        }
    }
}

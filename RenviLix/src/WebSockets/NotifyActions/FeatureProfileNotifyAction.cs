/*
 * Builds a change notification for one feature profile. The constructor reads the profile's
 * feature list, passing the licensed feature IDs along. ProcessAction then sends that list to
 * every subscription the endpoint groups under the profile ID.
 */
using System.Collections.Generic;
using System.Linq;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using RenviLix.Server;
using SWConfigDataSharedLib.Config;
using RenviLix.ChangeManagement;

namespace RenviLix.WebSockets.NotifyActions
{
    class FeatureProfileNotifyAction : PushbackNotifyAction
    {
        private int featureProfileId;
        private ICollection<IpPbx.Web.Model.Feature> featureList;

        public FeatureProfileNotifyAction(int featureProfileId)
        {
            this.featureProfileId = featureProfileId;
            var dataAdapter = new MobileClientDataAdapter();
            // Only entries in LicenseManager whose Licensed flag is set contribute their
            // FeatureID, and that set is taken at construction time, like the list itself.
            featureList = dataAdapter.GetFeatureList(featureProfileId, LicenseManager.LicensedFeatureList.Values.Where(x => x.Licensed).Select(x => x.FeatureID).ToList());
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByFeatureProfile(featureProfileId))
            {
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, "ICollection<IpPbx.Web.Model.Feature>", featureList);
            }
        }

        public override string ToString()
        {
            return $"FeatureProfile: {featureProfileId}";
        }
    }
}

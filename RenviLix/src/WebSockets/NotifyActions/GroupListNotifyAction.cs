/*
 * Snapshots one user's groups at construction. When processed, it sends that list, together with
 * an explicit collection type name, to each subscription the endpoint holds for that user.
 */
using System.Collections.Generic;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using RenviLix.Server;

namespace RenviLix.WebSockets.NotifyActions
{
    class GroupListNotifyAction : PushbackNotifyAction
    {
        private int userId;
        private ICollection<Group> groupList;

        internal GroupListNotifyAction(int userId)
        {
            this.userId = userId;
            var dataAdapter = new MobileClientDataAdapter();
            groupList = dataAdapter.GetGroups(this.userId);
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                // The string argument names the payload type as a collection of Group for the
                // callback message.
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, "ICollection<IpPbx.Web.Model.Group>", groupList);
            }
        }

        public override string ToString()
        {
            return $"GroupList: userId: {userId}";
        }
    }
}

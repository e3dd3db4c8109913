/*
 * Assembles a user's functional permissions at construction and sends them to every subscription
 * of that user when processed.
 */
using System.Collections.Generic;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using RenviLix.Server;

namespace RenviLix.WebSockets.NotifyActions
{
    class PermissionsNotifyAction : PushbackNotifyAction
    {
        private int userId;
        private ICollection<Permission> permissionList;

        internal PermissionsNotifyAction(int userId)
        {
            this.userId = userId;
            var dataAdapter = new MobileClientDataAdapter();
            // The list comes from BlobManager, not from the adapter. The adapter is only used for
            // the GetUse3pccAllowed check below.
            permissionList = BlobManager.GetFunctionalPermissions(userId);

            // When that check passes, FindMe is added to the collection BlobManager returned,
            // before any subscription is notified.
            if (dataAdapter.GetUse3pccAllowed(userId))
            {
                permissionList.Add(Permission.FindMe);
            }
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, "ICollection<IpPbx.Web.Model.Permission>", permissionList);
            }
        }

        public override string ToString()
        {
            return $"PermissionsNotifyAction: User:{userId}:";
        }
    }
}

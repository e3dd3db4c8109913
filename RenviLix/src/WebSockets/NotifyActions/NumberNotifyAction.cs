/*
 * Reads a user's number list when constructed. When processed, it sends the list, tagged with its
 * collection type name, to each of the user's subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;

namespace RenviLix.WebSockets.NotifyActions
{
    class NumberNotifyAction : PushbackNotifyAction
    {
        private int userId;
        private ICollection<Number> numberList;

        internal NumberNotifyAction(int userId)
        {
            this.userId = userId;
            var dataAdapter = new MobileClientDataAdapter();
            numberList = dataAdapter.GetNumbers(this.userId);
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription subscription in endpoint.GetSubscriptionListByUser(userId))
            {
                subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, "ICollection<IpPbx.Web.Model.Number>", numberList);
            }
        }

        public override string ToString()
        {
            // Lists every InternalNumber joined by comma and space, for example "NumberList:
            // userId: 7: Numbers: 100, 101". It enumerates the list the constructor loaded.
            return $"NumberList: userId: {userId}: Numbers: {string.Join(", ", numberList.Select(x => x.InternalNumber))}";
        }
    }
}

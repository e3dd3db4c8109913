/*
 * A queued action that sends a user's call configuration as a ChangeNotification event to every
 * push subscription of that user.
 */
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;

namespace RenviLix.WebSockets.NotifyActions
{
    internal class CallConfigurationNotifyAction : PushbackNotifyAction
    {
        int userId;
        IpPbx.Web.Model.CallConfiguration callConfiguration;
        /// <summary>
        /// Keeps the configuration passed in and sends it as is.
        /// </summary>
        internal CallConfigurationNotifyAction(int userId, IpPbx.Web.Model.CallConfiguration callConfiguration)
        {
            this.userId = userId;
            this.callConfiguration = callConfiguration;
        }
        /// <summary>
        /// Loads the configuration from the data adapter in the constructor, which runs on the
        /// thread that queues the action, not on the worker.
        /// </summary>
        internal CallConfigurationNotifyAction(int userId)
        {
            this.userId = userId;
            IpPbx.Web.Controller.MobileClientDataAdapter dataAdapter = new IpPbx.Web.Controller.MobileClientDataAdapter();
            callConfiguration = dataAdapter.GetCallConfiguration(this.userId);
        }
        /// <summary>
        /// Runs on an endpoint worker thread. It sends the same object to each of the user's
        /// current subscriptions and sends nothing if the user has none.
        /// </summary>
        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            foreach (PushNotificationSubscription phonebookSub in endpoint.GetSubscriptionListByUser(userId))
            {
                phonebookSub.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, callConfiguration);
            }
        }

        public override string ToString()
        {
            return string.Format("CallConfiguration: userId: {0}", userId);
        }
    }
}

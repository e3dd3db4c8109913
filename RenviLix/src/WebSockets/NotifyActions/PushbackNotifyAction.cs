/*
 * Base for notify actions. Construction starts a stopwatch that measures the time since creation,
 * and each subclass implements delivery to an endpoint.
 */
using System.Diagnostics;

namespace RenviLix.WebSockets.NotifyActions
{
    internal abstract class PushbackNotifyAction
    {
        internal Stopwatch enqueueTime;

        internal PushbackNotifyAction()
        {
            enqueueTime = new Stopwatch();
            enqueueTime.Start();
        }

        internal abstract void ProcessAction(PushNotificationEndpoint endpoint);
    }
}

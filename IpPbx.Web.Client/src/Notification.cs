/*
 * Keeps a websocket open to receive push notifications as JSON text, turning each message into a
 * PushNotification and raising OnNotifyCallback with it. The internal constructor creates the
 * socket and blocks until ConnectAsync has attached the error, close and message handlers and run
 * Connect. A socket error leads to Disconnect.
 */
using IpPbx.Web.Model.Events;
using System;
using System.Threading.Tasks;
using WebSocketSharp;
using Newtonsoft.Json;

namespace IpPbx.Web.Client
{
    public class Notification
    {
        private static readonly NLog.Logger Trace = NLog.LogManager.GetCurrentClassLogger();

        public delegate void NotifyCallback(object sender, PushNotification notify);
        public event NotifyCallback OnNotifyCallback;

        private readonly WebSocket webSocket;

        internal Notification(string uri)
        {
            Trace.Info(string.Empty);

            webSocket = new WebSocket(uri);
            // Waits synchronously, so construction finishes only after Connect has returned.
            ConnectAsync().Wait();
        }

        /// <summary>
        /// Declared async void, so callers, the OnError handler among them, cannot await the close.
        /// </summary>
        internal async void Disconnect()
        {
            Trace.Info(nameof(Disconnect) + "()");

            // The server should also receive close request.
            if (webSocket != null && webSocket.IsAlive && (webSocket.ReadyState != WebSocketState.Closed))
                await Task.Run(() => webSocket.Close(CloseStatusCode.Normal, "Done"));
        }

        private async Task ConnectAsync()
        {
            Trace.Info(nameof(ConnectAsync) + "()");

            // Handlers are attached before Connect so that events raised while connecting reach
            // them.
            webSocket.OnError += (sender, e) =>
            {
                Trace.Error(nameof(ConnectAsync) + "() Notification.OnError event occured." + e.Message);
                Disconnect();
            };

            webSocket.OnClose += (sender, e) => { Trace.Info(nameof(ConnectAsync) + "() Notification.OnClose event occured. Close was clean:" + e.WasClean.ToString()); };

            webSocket.OnMessage += (sender, e) =>
            {
                PushNotification notification = JsonConvert.DeserializeObject<PushNotification>(e.Data);

                // Send event to subscribers.
                OnNotifyCallback?.Invoke(this, notification);
            };

            await Task.Run(() => webSocket.Connect());
        }
    }
}

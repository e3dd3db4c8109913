// Stands in for Coligo.Communicator, the meeting service's websocket login client (not served).
// A small working client written from its caller (NorvoLor's CollaborationSession): it opens a
// websocket to the configured login URL, sends the user's credentials and device id as one JSON text
// message and hands the answer (token and meeting id, or the refusal) to the callback.
// Request:  {"action":"login","username":..,"password":..,"deviceId":..}
// Answer:   {"status":"ok","token":..,"meetingId":..} | {"status":"invalid_credentials","message":..}
//           | any other status (with "message") is an error.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Coligo
{
    public class Communicator
    {
        /// <summary>Outcome handed to the callback.</summary>
        public enum CallbackResult
        {
            OK,
            InvalidCredentials,
            Error
        }

        private readonly Uri uri;
        private readonly object sync = new object();
        private Action<CallbackResult, Tuple<string, string>, string> callback;
        private ClientWebSocket socket;
        private CancellationTokenSource cancel = new CancellationTokenSource();

        /// <param name="loginUrl">Host name (wss:// is used) or a ws/wss/http/https URL of the login endpoint.</param>
        public Communicator(string loginUrl)
        {
            string url = loginUrl ?? string.Empty;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                url = "ws" + url.Substring(4);
            }
            else if (!url.StartsWith("ws://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("wss://", StringComparison.OrdinalIgnoreCase))
            {
                url = "wss://" + url;
            }

            Uri.TryCreate(url, UriKind.Absolute, out this.uri);
        }

        /// <summary>Sets the method that receives the result of <see cref="GetTokenAndMeetingId"/>.</summary>
        public void SetCallback(Action<CallbackResult, Tuple<string, string>, string> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Logs in with (username, password) and the device id. Returns at once; the callback gets
        /// (token, meeting id) on success.
        /// </summary>
        public void GetTokenAndMeetingId(Tuple<string, string> credentials, string deviceId)
        {
            CancellationToken token;
            lock (this.sync)
            {
                token = this.cancel.Token;
            }

            Task.Run(() => this.LoginAsync(credentials, deviceId, token));
        }

        /// <summary>Closes the connection and abandons a pending login.</summary>
        public void Close()
        {
            ClientWebSocket ws;
            lock (this.sync)
            {
                this.cancel.Cancel();
                this.cancel = new CancellationTokenSource();
                ws = this.socket;
                this.socket = null;
            }

            if (ws == null)
            {
                return;
            }

            try
            {
                if (ws.State == WebSocketState.Open)
                {
                    ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "closed", CancellationToken.None).Wait(2000);
                }
            }
            catch (Exception)
            {
                // the peer is gone already
            }

            ws.Dispose();
        }

        private async Task LoginAsync(Tuple<string, string> credentials, string deviceId, CancellationToken token)
        {
            CallbackResult result;
            Tuple<string, string> tuple = null;
            string msg;
            try
            {
                if (this.uri == null)
                {
                    throw new InvalidOperationException("invalid login url");
                }

                ClientWebSocket ws = await this.ConnectAsync(token).ConfigureAwait(false);
                JObject request = new JObject
                {
                    ["action"] = "login",
                    ["username"] = credentials.Item1,
                    ["password"] = credentials.Item2,
                    ["deviceId"] = deviceId
                };
                byte[] bytes = Encoding.UTF8.GetBytes(request.ToString(Newtonsoft.Json.Formatting.None));
                await ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, token).ConfigureAwait(false);

                JObject answer = JObject.Parse(await ReceiveTextAsync(ws, token).ConfigureAwait(false));
                string status = (string)answer["status"];
                msg = (string)answer["message"] ?? status;
                if (status == "ok")
                {
                    result = CallbackResult.OK;
                    tuple = new Tuple<string, string>((string)answer["token"], (string)answer["meetingId"]);
                    msg = "login ok";
                }
                else if (status == "invalid_credentials")
                {
                    result = CallbackResult.InvalidCredentials;
                }
                else
                {
                    result = CallbackResult.Error;
                }
            }
            catch (Exception ex)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                result = CallbackResult.Error;
                msg = ex.GetBaseException().Message;
            }

            this.callback?.Invoke(result, tuple, msg);
        }

        private async Task<ClientWebSocket> ConnectAsync(CancellationToken token)
        {
            lock (this.sync)
            {
                if (this.socket != null && this.socket.State == WebSocketState.Open)
                {
                    return this.socket;
                }
            }

            ClientWebSocket ws = new ClientWebSocket();
            await ws.ConnectAsync(this.uri, token).ConfigureAwait(false);
            lock (this.sync)
            {
                this.socket?.Dispose();
                this.socket = ws;
            }

            return ws;
        }

        private static async Task<string> ReceiveTextAsync(ClientWebSocket ws, CancellationToken token)
        {
            byte[] buffer = new byte[4096];
            using (MemoryStream message = new MemoryStream())
            {
                WebSocketReceiveResult part;
                do
                {
                    part = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), token).ConfigureAwait(false);
                    if (part.MessageType == WebSocketMessageType.Close)
                    {
                        throw new IOException("connection closed by the server");
                    }

                    message.Write(buffer, 0, part.Count);
                }
                while (!part.EndOfMessage);

                return Encoding.UTF8.GetString(message.ToArray());
            }
        }
    }
}

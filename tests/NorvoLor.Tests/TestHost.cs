/*
 * Test support for the NorvoLor plug-in tests. TestHome sends the plug-in's config folder and
 * Mono's registry to a temporary folder. HostSink records which host events the plug-in raises.
 * LoginServer stands in for the login websocket endpoint. TestHome's static constructor must run
 * before any plug-in code reads XDG_DATA_HOME or MONO_REGISTRY_PATH, so tests call TestHome.Use
 * first. Parallel runs are turned off for the assembly because the environment variables, the
 * registry store and the config folder are shared by the whole process and every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CollaborationToolPluginInterface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorvoLor.Tests
{
    /// <summary>Points the plug-in's config folder and Mono's HKLM store at a fresh temporary folder before first use.</summary>
    internal static class TestHome
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "norvolor-tests");

        /// <summary>
        /// Runs once, on the first use of any TestHome member; the variables it sets hold for the
        /// whole process.
        /// </summary>
        static TestHome()
        {
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true); // the last run's files
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
        }

        /// <summary>
        /// The plug-in's config file under the redirected XDG_DATA_HOME; it follows the data folder
        /// set in the static constructor.
        /// </summary>
        public static string ConfigFile => Path.Combine(Dir, "data", "Velvodex", "VelvodexMeeting", "config.cfg");

        /// <summary>
        /// Has no body; the call only makes sure the static constructor has run.
        /// </summary>
        public static void Use() { }
    }

    /// <summary>The host's event sink, as the phone client binds it to the plug-in's COM events.</summary>
    internal class HostSink : ICollaborationSessionEvents, ICollaborationAttendeeEvents
    {
        /// <summary>
        /// Event names in the order they were raised; Add locks the list, so a reader on another
        /// thread should lock it too.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Set once per recorded event; being auto-reset, each wait consumes one Set, so a test can
        /// wait for the next event.
        /// </summary>
        public readonly AutoResetEvent Raised = new AutoResetEvent(false);

        private void Add(string name) { lock (Calls) Calls.Add(name); Raised.Set(); }
        public void OnClose() => Add("OnClose");
        public void OnOpen() => Add("OnOpen");
        public void OnConnect() => Add("OnConnect");
        public void OnDisconnect() => Add("OnDisconnect");
        public void OnPause() => Add("OnPause");
        public void OnResume() => Add("OnResume");
    }

    /// <summary>
    /// A loopback websocket login endpoint (RFC 6455 handshake and one frame each way; Mono's
    /// HttpListener does not accept websockets) that answers one request with a fixed reply.
    /// </summary>
    internal sealed class LoginServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS pick a free loopback port; Url reports the one it chose.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The decoded text of the one frame the client sent; it is written on the background task,
        /// so it is set only after that frame has been read.
        /// </summary>
        public string Received;

        public LoginServer(string reply)
        {
            listener.Start();
            Url = $"ws://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            // Serves exactly one connection on a background task; the constructor returns as soon
            // as the listener is up.
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string line, key = null;
                    // Reads the HTTP upgrade request line by line up to the blank line that ends
                    // the headers, keeping the value after the 18-character header name.
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
                    }

                    // Per RFC 6455 the accept value is the Base64 SHA-1 of the client's key
                    // followed by the protocol's fixed GUID; a client rejects the upgrade when it
                    // does not match.
                    string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                    stream.Write(head, 0, head.Length);

                    byte[] h = Read(stream, 2);
                    // The low 7 bits of the second byte give the payload length; 126 means the
                    // real length follows as a big-endian 16-bit number. Client frames are always
                    // masked, so a 4-byte mask comes before the data.
                    int len = h[1] & 0x7F;
                    if (len == 126) { byte[] l2 = Read(stream, 2); len = (l2[0] << 8) | l2[1]; }
                    byte[] mask = Read(stream, 4), data = Read(stream, len);
                    // Unmasks by XOR with the mask bytes in turn; for example, data byte 5 uses
                    // mask[1].
                    for (int i = 0; i < len; i++) data[i] ^= mask[i % 4];
                    Received = Encoding.UTF8.GetString(data);

                    byte[] payload = Encoding.UTF8.GetBytes(reply);
                    // 0x81 marks a final text frame. Server frames are unmasked, and the length is
                    // written as one byte, so the reply must stay under 126 bytes.
                    stream.Write(new byte[] { 0x81, (byte)payload.Length }, 0, 2);
                    stream.Write(payload, 0, payload.Length);
                    stream.ReadByte(); // until the client closes
                }
            });
        }

        public string Url { get; }

        /// <summary>
        /// Loops because one Read may return fewer bytes than asked for.
        /// </summary>
        private static byte[] Read(Stream s, int n)
        {
            byte[] b = new byte[n];
            for (int off = 0; off < n;) off += s.Read(b, off, n - off);
            return b;
        }

        public void Dispose() => listener.Stop();
    }
}

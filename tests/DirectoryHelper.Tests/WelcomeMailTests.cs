/*
 * Checks that importing one generated user sends exactly one welcome mail through the mail server
 * named in the store's global configuration. A loopback receiver records each SMTP message as raw
 * text. The test points the store's mail server and sender settings at that receiver, enables
 * e-mail notification, imports, and then matches headers and body against values held in the
 * store.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DirectoryHelper.Helper;
using DirectoryHelper.ImportManager;
using Xunit;

namespace DirectoryHelper.Tests
{
    /// <summary>
    /// Tests in one xunit collection never run in parallel with each other.
    /// </summary>
    [Collection("Display")]
    public class WelcomeMailTests
    {
        /// <summary>Receives the mails of one SMTP session after another on loopback, each as its raw text.</summary>
        private sealed class MailReceiver
        {
            /// <summary>
            /// Port 0 gives a free port, and Port reads it back after Start.
            /// </summary>
            private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Mails = new List<string>();

            public MailReceiver()
            {
                m_Listener.Start();
                // The background thread does not keep the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

            private void Serve()
            {
                while (true)
                {
                    // Sessions are served one at a time, each until QUIT or a closed connection.
                    using (TcpClient client = m_Listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 localhost");
                        for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                        {
                            if (line.StartsWith("DATA"))
                            {
                                // The lines up to the lone "." are the message, kept without that
                                // terminator.
                                writer.WriteLine("354 go on");
                                StringBuilder mail = new StringBuilder();
                                for (string data = reader.ReadLine(); data != "."; data = reader.ReadLine()) mail.AppendLine(data);
                                lock (Mails) Mails.Add(mail.ToString());
                            }
                            // Every command line, including a completed DATA, gets the same 250
                            // reply.
                            writer.WriteLine("250 ok");
                        }
                        writer.WriteLine("221 bye");
                    }
                }
            }
        }

        [Fact]
        public void ImportedUsersGetTheWelcomeTextThroughTheStoresMailServer()
        {
            MailReceiver receiver = new MailReceiver();
            using (Store store = new Store())
            {
                // The address is given as host:port, so the mail goes to the receiver's port.
                store.GlobalConfig.m_MailServer = "127.0.0.1:" + receiver.Port;
                store.GlobalConfig.m_MailServer_Is_Null = false;
                store.GlobalConfig.m_VoiceMailSenderAddress = "pbx@example.test";
                store.GlobalConfig.m_VoiceMailSenderAddress_Is_Null = false;
                UserImportManager manager = GenerationTests.Manager(store);
                manager.emailNotification = EMailConfig.Configure(manager);
                Assert.True(manager.emailNotification);

                GenerationTests.GenerateAndImport(manager, 1);

                string mail = receiver.Mails.Single();
                Assert.Contains("To: test1@example.test", mail);
                Assert.Contains("From: pbx@example.test", mail);
                Assert.Contains("Subject: Your telephone account", mail);
                // The PIN is generated during the import, so it is read from the stored user
                // afterwards.
                string pin = store.Users.Values.Single().m_ObleRoPin;
                Assert.Contains("Dear Test001,", mail);
                Assert.Contains("Internal number: 2100", mail);
                // The +49 and 30 match the country and area codes of the store's single location.
                Assert.Contains("Public number: +49301234100", mail);
                Assert.Contains("Phone PIN: " + pin, mail);
            }
        }
    }
}

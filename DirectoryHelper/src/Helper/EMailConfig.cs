// Sends the welcome mail to imported users (not in the code; written from its caller): through the
// mail server of the store's global configuration, which Configure reads.
using System;
using System.Net;
using System.Net.Mail;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper.Helper
{
    public static class EMailConfig
    {
        private static string s_Server;
        private static string s_From;
        private static bool s_SmtpAuthentication;
        private static string s_User;
        private static string s_Password;

        /// <summary>Takes the store's mail server; false when the store has none.</summary>
        public static bool Configure(UserImportManager importManager)
        {
            return importManager.getServerEmailConfiguration(out s_Server, out s_From, out s_SmtpAuthentication, out s_User, out s_Password);
        }

        /// <summary>Sends a plain text mail to <paramref name="address"/>; nothing for a user without one.</summary>
        public static void SendMessage(string address, string subject, string text)
        {
            if (string.IsNullOrEmpty(address))
            {
                return;
            }
            // The server may carry its port ("host:port").
            string host = s_Server;
            int port = 25;
            int colon = host.LastIndexOf(':');
            if (colon > 0 && int.TryParse(host.Substring(colon + 1), out port))
            {
                host = host.Substring(0, colon);
            }
            else
            {
                port = 25;
            }
            using (SmtpClient client = new SmtpClient(host, port))
            using (MailMessage message = new MailMessage(s_From, address, subject, text))
            {
                if (s_SmtpAuthentication)
                {
                    client.Credentials = new NetworkCredential(s_User, s_Password);
                }
                client.Send(message);
            }
        }
    }
}

/*
 * Sends e-mail for the server in two ways. SendTestMail runs an SMTP test through the IpPbx server
 * via IpPbxSrvRCW, swapping a masked password for the stored one. SendIpPbxMail reads the global
 * SMTP settings from row 0 of the GlobalConfig data set and decrypts the stored password when
 * authentication is configured. It then hands everything to the private SendMail, which validates
 * the arguments, builds a MailMessage and sends it with SmtpClient. Each method traces failures
 * and rethrows them, so callers always see an exception rather than a status value.
 */
using LanvaNex.Config;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using System;
using System.IO;
using System.Net.Mail;

namespace RenviLix.Server
{
    public class MailManager
    {
        #region constructor
        #endregion

        #region methods

        /// <summary>
        /// Tests caller-supplied SMTP settings by having the IpPbx server send the mail instead of
        /// this process. The IpPbx call returns 0 on success, and any other value is turned into an
        /// exception carrying that code.
        /// </summary>
        public static void SendTestMail(string host, int port, string senderAndRecipient, string username, string password, bool useSsl)
        {
            ClassTrace.TraceInfo("SendTestMail", "()");
            try
            {
                // A password of exactly five asterisks is treated as a hidden placeholder. The
                // real password is loaded from the global configuration and decrypted instead. If
                // none is stored, the asterisks are sent as they are and only a warning is traced.
                if ((!string.IsNullOrWhiteSpace(password)) && (password == "*****"))
                {
                    ClassTrace.TraceInfo("SendTestMail", "Hidden password dectected");

                    DMGlobalConfig dmGlobalConfig = new DMGlobalConfig(SDBConnection.ConnectionType.NetClient);
                    DataSetGlobalConfig dsGlobalConfig = new DataSetGlobalConfig();
                    dmGlobalConfig.fillDataSet(ref dsGlobalConfig);
                    // Only the first row is used. An empty GlobalConfig table makes this index
                    // throw, and the catch traces and rethrows that exception.
                    DataSetGlobalConfig.GlobalConfigRow dsGlobalConfigRow = dsGlobalConfig.GlobalConfig[0];

                    if (!dsGlobalConfigRow.IsSMTPPasswordNull())
                    {
                        password = new SCrypt().DecryptDES(dsGlobalConfigRow.SMTPPassword);
                        ClassTrace.TraceInfo("SendTestMail", "Password loaded from ippbx server smtp configuration");
                    }
                    else
                    {
                        ClassTrace.TraceWarning("SendTestMail", "Password could not be loaded from ippbx server smtp configuration");
                    }
                }

                ClassTrace.TraceInfo("SendTestMail", "Checking if mail can be sent via the IpPbx Server...");
                // A new RCW client is created for each test and disposed right after the send.
                IpPbxSrvRCW.SClPbx ippbxsrv = new IpPbxSrvRCW.SClPbx(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
                int result = ippbxsrv.SendTestEMail(host, senderAndRecipient, username, password, port, useSsl);
                ippbxsrv.Dispose();

                // A nonzero result becomes an exception whose message carries the code. For
                // example, a result of 5 gives 'SMTP Error Code: 5'.
                if(result != 0)
                {
                    throw new Exception(string.Format("Test mail could not be sent via IpPbx Server. SMTP Error Code: {0}", result));
                }
                else
                {
                    ClassTrace.TraceInfo("SendTestMail", "IpPbx Server test mail sent successfully");
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SendTestMail", "Failed with: {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e, true);
                // A bare throw keeps the original stack trace after tracing.
                throw;
            }
        }

        /// <summary>
        /// Takes server, port, sender, TLS and credentials from the stored IpPbx configuration.
        /// Only the recipient, subject, body and attachment come from the caller. The HTML flag
        /// defaults to true here but to false in SendMail.
        /// </summary>
        public static void SendIpPbxMail(string recipient, string subject, string body, bool isBodyHtml = true, Stream attachmentData = null, string attachmentName = "")
        {
            ClassTrace.TraceVerbose("SendMail", "Trying to send mail by using the ippbx smtp configuration...");
            try
            {
                //validate input parameter
                if (string.IsNullOrWhiteSpace(recipient))
                {
                    throw new ArgumentException("Recipient address is missing");
                }
                if (string.IsNullOrWhiteSpace(subject))
                {
                    throw new ArgumentException("Subject is missing");
                }
                ClassTrace.TraceVerbose("SendMail", "Recipient: {0} / Subject: '{1}' / BodyMsgProvided: {2} / BodyHtml: {3} / Attachment: {4}",
                    recipient, subject, !string.IsNullOrWhiteSpace(body), isBodyHtml, (!string.IsNullOrWhiteSpace(attachmentName)) && (attachmentData != null));

                //load ippbx smtp configuration
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig(SDBConnection.ConnectionType.NetClient);
                DataSetGlobalConfig dsGlobalConfig = new DataSetGlobalConfig();
                dmGlobalConfig.fillDataSet(ref dsGlobalConfig);
                DataSetGlobalConfig.GlobalConfigRow dsGlobalConfigRow = dsGlobalConfig.GlobalConfig[0];
                // Sender and mail server are mandatory. A null column is mapped to null before the
                // whitespace check because the typed row property throws when read on a DBNull
                // value.
                if (string.IsNullOrWhiteSpace(dsGlobalConfigRow.IsVoiceMailSenderAddressNull() ? null : dsGlobalConfigRow.VoiceMailSenderAddress))
                {
                    throw new Exception("The smtp configuration is invalid. No mail sender address found.");
                }
                if (string.IsNullOrWhiteSpace(dsGlobalConfigRow.IsMailServerNull() ? null : dsGlobalConfigRow.MailServer))
                {
                    throw new Exception("The smtp configuration is invalid. No mail server address found.");
                }
                ClassTrace.TraceVerbose("SendMail", "Mail config loaded successfully");

                //get decrypted stmp password
                string username = string.Empty;
                string password = string.Empty;
                if (dsGlobalConfigRow.UseSMTPAuthentication) //column is readApi only. This is the way to check if a password was provided
                {
                    // A null SMTPUser gives a null username, and a missing password stays empty.
                    // In either case SendMail sees incomplete credentials and sends with default
                    // credentials instead.
                    username = dsGlobalConfigRow.IsSMTPUserNull() ? null : dsGlobalConfigRow.SMTPUser;
                    if(!string.IsNullOrWhiteSpace(username))
                    {
                        if (!dsGlobalConfigRow.IsSMTPPasswordNull())
                        {
                            password = new SCrypt().DecryptDES(dsGlobalConfigRow.SMTPPassword);
                        }
                    }
                }

                //send email
                SendMail(dsGlobalConfigRow.MailServer,
                         dsGlobalConfigRow.SmtpPort,
                         dsGlobalConfigRow.VoiceMailSenderAddress,
                         recipient,
                         subject,
                         body,
                         dsGlobalConfigRow.SmtpWithTls,
                         isBodyHtml,
                         username,
                         password,
                         attachmentData,
                         attachmentName);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SendMail", "Failed with: {0}", e.Message);
                ClassTrace.TraceExceptionVerbose(e, true);
                throw;
            }
        }

        /// <summary>
        /// Validates every argument before any network contact. An out-of-range port such as 70000,
        /// or a blank sender, recipient or subject, throws ArgumentException. That exception has no
        /// inner exception, so the catch rethrows it unchanged.
        /// </summary>
        private static void SendMail(string host, int port, string sender, string recipient, string subject, string body = "", bool useSsl = false, bool isBodyHtml = false, string username = "", string password = "", Stream attachmentData = null, string attachmentName = "")
        {
            ClassTrace.TraceVerbose("SendMail", "()");
            try
            {
                //validate input parameter
                if (string.IsNullOrWhiteSpace(host))
                {
                    throw new ArgumentException("Host address is missing");
                }
                if (port < 0 || port > 65535)
                {
                    throw new ArgumentException("Port is out of range");
                }
                if (string.IsNullOrWhiteSpace(sender))
                {
                    throw new ArgumentException("Sender address is missing");
                }
                if (string.IsNullOrWhiteSpace(recipient))
                {
                    throw new ArgumentException("Recipient address is missing");
                }
                if (string.IsNullOrWhiteSpace(subject))
                {
                    throw new ArgumentException("Subject is missing");
                }
                // A half-specified attachment is only traced, not rejected. The mail still goes
                // out, without the attachment.
                if ((attachmentData != null) && string.IsNullOrWhiteSpace(attachmentName))
                {
                    ClassTrace.TraceError("SendMail", "Attachment data has been provided but no name -> Ignoring attachment");
                }
                if ((!string.IsNullOrWhiteSpace(attachmentName)) && (attachmentData == null))
                {
                    ClassTrace.TraceError("SendMail", "Attachment name has been provided but no file data -> Ignoring attachment");
                }
                ClassTrace.TraceVerbose("SendMail", "Host: {0}:{1} / SSL: {2} / BodyHtml: {3} / Username: '{4}' / PasswordProvided: {5} / Sender: '{6}' / Recipient: '{7}' / Subject: '{8}' / MessageProvided: '{9}' / Attachment: {10}",
                    host, port, useSsl, isBodyHtml, username, !string.IsNullOrWhiteSpace(password), sender, recipient, subject, !string.IsNullOrWhiteSpace(body), (!string.IsNullOrWhiteSpace(attachmentName)) && (attachmentData != null));
                
                //create new mail object                
                MailMessage mail = new MailMessage();
                // MailAddress parses the address, so a malformed recipient or sender throws
                // FormatException here, which the catch then rethrows.
                mail.To.Add(new MailAddress(recipient));
                mail.Subject = subject;
                mail.Body = body;
                mail.BodyEncoding = System.Text.Encoding.UTF8;
                mail.IsBodyHtml = isBodyHtml;
                mail.Sender = new MailAddress(sender);
                // The From header uses the same address as Sender.
                mail.From = mail.Sender;

                //add attachment
                if ((!string.IsNullOrWhiteSpace(attachmentName)) && (attachmentData != null))
                {
                    attachmentData.Position = 0; //reset to 0 because a stream keeps the position of the last read operation
                    // Setting Position on the line above throws NotSupportedException for a
                    // non-seekable stream, so attachmentData must support seeking. The constructor
                    // gets an empty name, and the display name is assigned through Name instead.
                    Attachment att = new Attachment(attachmentData, "");
                    att.Name = attachmentName;
                    mail.Attachments.Add(att);
                    ClassTrace.TraceVerbose("SendMail", "File '{0}' added as attachment", attachmentName);
                }
                ClassTrace.TraceVerbose("SendMail", "Mail message object created");

                //create new smtp client object
                SmtpClient client = new SmtpClient();
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.EnableSsl = useSsl;
                client.Host = host;
                client.Port = port;

                //add credentials
                if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password))
                {
                    client.UseDefaultCredentials = false;
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    ClassTrace.TraceVerbose("SendMail", "Authentication is used");
                }
                else
                {
                    client.UseDefaultCredentials = true;
                    ClassTrace.TraceVerbose("SendMail", "Authentication is NOT used");
                }

                //send email
                ClassTrace.TraceVerbose("SendMail", "Sending email...");
                // Send is synchronous and blocks until the SMTP exchange finishes or fails.
                client.Send(mail);
                ClassTrace.TraceInfo("SendMail", "Mail sent successfully");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SendMail", "Failed with: {0}", e.Message);
                ClassTrace.TraceException(e, true);
                // When the caught exception wraps another one, the inner exception is traced and
                // thrown in place of the outer one, so callers receive the underlying cause.
                // Without an inner exception the original is rethrown unchanged.
                if (e.InnerException != null)
                {
                    ClassTrace.TraceError("SendMail", "Inner exception: {0}", e.InnerException.Message);
                    ClassTrace.TraceException(e.InnerException, true);
                    throw e.InnerException;
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion

        internal static STraceInfo ClassTrace = new STraceInfo(TraceModules.ModDataManager, typeof(MailManager));
    }
}

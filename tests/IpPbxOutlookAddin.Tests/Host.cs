/*
 * Builds the test host for the add-in tests: a StandInApplication with one contact, an explorer on
 * the Inbox, and registry options written before the module loads. Load connects an AddinModule to
 * it and opens the explorer. Component and Button then find the module's parts, and
 * ClickAndCloseDialer drives the dialer through a UI timer. Dispose closes every form, disconnects
 * and disposes the module and deletes the options key. The assembly turns off test parallelism
 * because the registry options, Application.OpenForms and PhoneDialerForm.Dial are shared by the
 * whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.OL;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Microsoft.Win32;
using Xunit;
using Application = System.Windows.Forms.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IpPbxOutlookAddin.Tests
{
    /// <summary>
    /// The stand-in e-mail client with an explorer on the Inbox and a contact, and the add-in module loaded into
    /// it by the framework stand-in. Build and use it inside Ui.Run.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly StandInApplication Outlook = new StandInApplication();
        public readonly StandInExplorer Explorer;
        public readonly StandInContactItem Ann;
        /// <summary>
        /// Null until Load runs, which is why Dispose checks it for null.
        /// </summary>
        public AddinModule Module;

        public Host(Action<OutlookAddinOptions> options = null, int uiLanguage = 1033)
        {
            // Any options left in the registry are removed first. Voicemail deletion is off by
            // default so the deletion worker cannot remove files other tests use; the callback can
            // turn it back on.
            ClearOptions();
            var o = new OutlookAddinOptions { VoiceMailDeletingEnabled = false };
            options?.Invoke(o);
            AddinOptionsProvider.SaveSettings(o, null);
            Outlook.LanguageSettings.UiLanguageId = uiLanguage;
            // Ann has two numbers, business and mobile, which is where the dialer's two numbers in
            // the explorer test come from.
            Ann = Outlook.StandInSession.AddContact(c => { c.FullName = "Ann Smith"; c.BusinessTelephoneNumber = "+49 30 1234-56"; c.MobileTelephoneNumber = "+49 171 1111"; });
            Explorer = new StandInExplorer(Inbox);
            Outlook.StandInExplorer = Explorer;
        }

        public StandInFolder Inbox => Outlook.StandInSession.DefaultFolder(OlDefaultFolders.olFolderInbox);

        /// <summary>
        /// The options must already be saved when this runs, because the module reads them while
        /// connecting. Opening the explorer afterwards is what creates the explorer forms, such as
        /// ActiveExplorerForm.
        /// </summary>
        public Host Load()
        {
            Module = new AddinModule();
            Module.ConnectToHost(Outlook, 16);
            Component<ADXOlFormsManager>().OnExplorerOpen(Explorer);
            return this;
        }

        /// <summary>
        /// Takes the last component of that type in the module's container; if there is none, Last
        /// throws.
        /// </summary>
        public T Component<T>() => Module.GetContainer().Components.OfType<T>().Last();

        /// <summary>
        /// Ribbon captions in the tests come back as resource keys, so "xyz" is found through the
        /// caption "xyz.Caption".
        /// </summary>
        public ADXRibbonButton Button(string name) =>
            Module.GetContainer().Components.OfType<ADXRibbonButton>().Last(b => b.Caption == name + ".Caption");

        /// <summary>A received voicemail mail (a WAV of the given seconds) with the phone system's headers.</summary>
        public StandInMailItem Voicemail(string number = "+41441234567", string user = "=?utf-8?B?SsO2cmcgTcO8bGxlcg==?=", bool withLength = true, string fileName = null)
        {
            var mail = new StandInMailItem(Outlook, Inbox) { Subject = "Voicemail", SenderName = "Voicemail", SenderEmailAddress = "vm@example.org" };
            mail.Headers["X-IpPbxVoicemailSender"] = "Number:\"" + number + "\" User:\"" + user + "\"";
            mail.Headers["X-IpPbxVoicemailSenderCanonical"] = "\"" + number + "\"";
            if (withLength) mail.Headers["X-IpPbxVoicemailLength"] = "00:02";
            mail.StandInAttachments.List.Add(new StandInAttachment { FileName = fileName ?? ("vm-" + Guid.NewGuid().ToString("N") + ".wav"), Content = Wav(2) });
            mail.Save();
            return mail;
        }

        /// <summary>Clicks the button and returns the dialer it opened (closed again), with what it dialled.</summary>
        public PhoneDialerForm ClickAndCloseDialer(ADXRibbonButton button, bool call, out string dialled)
        {
            PhoneDialerForm seen = null;
            string number = null;
            // Replaces the static dial hook so that Call records the number instead of dialling;
            // it stays replaced after the method returns.
            PhoneDialerForm.Dial = n => number = n;
            // A Windows Forms timer ticks on the UI thread, so it can find the dialer while the
            // click is still showing it. The test relies on PerformClick returning only after the
            // timer has closed the dialer.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                seen = Application.OpenForms.OfType<PhoneDialerForm>().FirstOrDefault();
                if (seen == null) return;
                timer.Stop();
                if (call) seen.Call();
                seen.Close();
            };
            timer.Start();
            button.PerformClick();
            timer.Dispose();
            dialled = number;
            return seen;
        }

        public static byte[] Wav(int seconds)
        {
            // 8000 samples per second × 2 bytes per sample (mono, 16-bit PCM), e.g. 2 s gives
            // 32000 data bytes and a RIFF size of 36 + 32000 = 32036.
            int data = 8000 * 2 * seconds;
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            // The fmt chunk: size 16, PCM format 1, 1 channel, 8000 Hz, 16000 bytes per second,
            // block align 2, 16 bits per sample; all samples are zero.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data); w.Write(new byte[data]);
            return ms.ToArray();
        }

        public static void ClearOptions()
        {
            // Passing false means a key that is already gone is not an error, so this can run
            // before and after every test.
            Registry.CurrentUser.DeleteSubKeyTree(AddinOptionsProvider.GetRegKeyPathAddInOptions(), false);
        }

        public void Dispose()
        {
            // OpenForms is copied first because disposing a form removes it from the live
            // collection being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Module?.DisconnectFromHost();
            Module?.Dispose();
            ClearOptions();
        }
    }
}

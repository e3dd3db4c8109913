// The e-mail client's part for the add-in, in one process under Xvfb: the stand-in e-mail client
// (stubs/Microsoft.Office.Interop.Outlook) with an explorer on the Inbox, and the framework stand-in
// (stubs/AddinExpress) loading the add-in module into it, raising its events and clicking its buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using AddinExpress.MSO;
using AddinExpress.OL;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using IpPbxOutlookAddin;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;

static class AddinHostExample
{
    /// <summary>The Options dialog's page collection: the add-in adds its pages by late-bound Add(page, caption).</summary>
    public class OptionPages
    {
        public readonly List<KeyValuePair<string, UserControl>> Pages = new List<KeyValuePair<string, UserControl>>();
        public void Add(object page, string caption) { Pages.Add(new KeyValuePair<string, UserControl>(caption, (UserControl)page)); }
    }

    [STAThread]
    static void Main()
    {
        var outlook = new StandInApplication();
        outlook.LanguageSettings.UiLanguageId = 1031;
        outlook.StandInSession.AddContact(c => { c.FullName = "Ann Smith"; c.FileAs = "Smith, Ann"; c.BusinessTelephoneNumber = "+49 30 1234-56"; c.MobileTelephoneNumber = "+49 171 1111"; });
        StandInFolder inbox = outlook.StandInSession.DefaultFolder(OlDefaultFolders.olFolderInbox);
        var voicemail = new StandInMailItem(outlook, inbox) { Subject = "Voicemail from Jörg", SenderName = "Voicemail", SenderEmailAddress = "vm@example.org" };
        voicemail.Headers["X-IpPbxVoicemailSender"] = "Number:\"+41441234567\" User:\"=?utf-8?B?SsO2cmcgTcO8bGxlcg==?=\"";
        voicemail.Headers["X-IpPbxVoicemailSenderCanonical"] = "\"+41441234567\"";
        voicemail.Headers["X-IpPbxVoicemailLength"] = "00:02";
        voicemail.StandInAttachments.List.Add(new StandInAttachment { FileName = "voicemail-example.wav", Content = Wav(2) });
        voicemail.Save();
        var explorer = new StandInExplorer(inbox);
        explorer.StandInSelection.List.Add(voicemail);
        outlook.StandInExplorer = explorer;

        var module = new AddinModule();
        module.ConnectToHost(outlook, 16);
        Console.WriteLine($"Loaded: UI culture {System.Threading.Thread.CurrentThread.CurrentUICulture.Name}, options loaded: {module.Options != null}");
        var buttons = module.GetContainer().Components.OfType<ADXRibbonButton>().ToList();
        Console.WriteLine($"Ribbon buttons: {buttons.Count}, e.g. '{buttons[0].Caption}'");

        // The explorer window opens (the forms manager makes its player form), then the reading pane shows
        // the selected voicemail: the player form opens above it.
        module.GetContainer().Components.OfType<ADXOlFormsManager>().Single().OnExplorerOpen(explorer);
        var events = module.GetContainer().Components.OfType<ADXOutlookAppEvents>().Last();
        events.RaiseExplorerSelectionChange(explorer);
        var player = module.ActiveExplorerForm;
        Application.DoEvents();
        Console.WriteLine($"Player form: visible={player?.Visible}, file={Path.GetFileName(player?.VoicemailFileName)}, saved={File.Exists(player?.VoicemailFileName)}");

        // "Initiate call" in the explorer ribbon: the dialer opens for the selected voicemail's caller.
        PhoneDialerForm.Dial = n => Console.WriteLine($"Dial -> {n}");
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            var dialer = Application.OpenForms.OfType<PhoneDialerForm>().FirstOrDefault();
            if (dialer == null) return;
            timer.Stop();
            Console.WriteLine($"Dialer: '{dialer.CallerName}' numbers: {string.Join(", ", dialer.Numbers.Select(n => n.Key + " " + n.Value))}");
            dialer.Call();
            dialer.Close();
        };
        timer.Start();
        buttons.First(b => b.Caption == "adxRibbonButtonInitiateCallOnMail.Caption").PerformClick();

        // The item window of a contact: its numbers.
        explorer.StandInSelection.List.Clear();
        outlook.Inspectors.Add(outlook.StandInSession.DefaultFolder(OlDefaultFolders.olFolderContacts).StandInItems.List[0]).Display();
        timer.Start();
        buttons.First(b => b.Caption == "adxRibbonButtonInitiateCallOnTabContact.Caption").PerformClick();

        // The Options dialog asks for the add-in's pages.
        var pages = new OptionPages();
        events.RaiseOptionPagesAdd(pages);
        var dialog = new Form { Text = "Options", Size = new System.Drawing.Size(500, 400) };
        var tabs = new TabControl { Dock = DockStyle.Fill };
        foreach (var page in pages.Pages)
        {
            var tab = new TabPage(page.Key);
            page.Value.Dock = DockStyle.Fill;
            tab.Controls.Add(page.Value);
            tabs.TabPages.Add(tab);
        }
        dialog.Controls.Add(tabs);
        dialog.Show();
        tabs.SelectedIndex = 1;
        Application.DoEvents();
        var tree = pages.Pages[1].Value.Controls.Find("treeViewContactFolders", true).OfType<TreeView>().First();
        Console.WriteLine($"Option pages: {string.Join(", ", pages.Pages.Select(p => "'" + p.Key + "'"))}; folder tree: {string.Join(", ", tree.Nodes.Cast<TreeNode>().Select(n => n.Text))}");
        // The user unticks an option and presses OK: the client applies each page that says it is dirty.
        var identify = pages.Pages[0].Value.Controls.Find("checkBoxIdentifyExternalCall", true).OfType<CheckBox>().First();
        identify.Checked = !identify.Checked;
        foreach (ADXOlPropertyPage page in pages.Pages.Select(p => p.Value))
            if (page.IsDirty()) page.RaiseApply();
        Console.WriteLine($"Applied: IdentifyExternalCall read back from HKCU\\{AddinOptionsProvider.GetRegKeyPathAddInOptions()}: {AddinOptionsProvider.LoadSettings(null).IdentifyExternalCall}");
        dialog.Close();

        module.DisconnectFromHost();
        Console.WriteLine("Unloaded");
    }

    /// <summary>A silent 8 kHz mono 16-bit WAV of the given seconds.</summary>
    static byte[] Wav(int seconds)
    {
        int data = 8000 * 2 * seconds;
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
        w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data); w.Write(new byte[data]);
        return ms.ToArray();
    }
}

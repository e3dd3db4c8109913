/*
 * Tests the Outlook add-in module: startup language and options, ribbon buttons that open the
 * phone dialer, recognising voicemail mails, the explorer's voicemail player form, the audio
 * player, deleting played voicemail files and the option pages. Most tests run inside Ui.Run with
 * a Host that has been loaded, and they raise the add-in's events through the Host's components,
 * as the client would. CommonPlayerController.CurrentInstance is a single shared object, so tests
 * that give it devices set an empty device list again before they end. Options passed to the Host
 * delegate are read by the module at load, and the option pages test reads the saved options back
 * through AddinOptionsProvider.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook.StandIn;
using Xunit;

namespace IpPbxOutlookAddin.Tests
{
    public class AddinTests
    {
        /// <summary>The Options dialog's page collection; the add-in adds its pages late-bound.</summary>
        public class OptionPages
        {
            /// <summary>
            /// Caption and page in the order the add-in adds them; a page that is not a UserControl
            /// makes the cast in Add throw.
            /// </summary>
            public readonly List<KeyValuePair<string, UserControl>> Pages = new List<KeyValuePair<string, UserControl>>();
            public void Add(object page, string caption) => Pages.Add(new KeyValuePair<string, UserControl>(caption, (UserControl)page));
        }

        [Fact]
        public void StartUp_TakesTheClientsLanguageAndTheOptions()
        {
            Ui.Run(() =>
            {
                // 1031 is the Windows locale ID of German (Germany), which the module applies to
                // the thread's UI culture, as the de-DE assertion shows.
                using (var h = new Host(o => o.UseVoiceMailPlayerInInspector = false, uiLanguage: 1031).Load())
                {
                    Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.False(h.Module.IsVoicemailPlayerInInspectorUsed());
                    Assert.True(h.Module.IsVoicemailPlayerInExplorerUsed());
                    Assert.Equal("adxRibbonButtonInitiateCallOnMail.ScreenTip", h.Button("adxRibbonButtonInitiateCallOnMail").ScreenTip);
                    // For the explorer ribbon the getVisible callback attribute is replaced by a
                    // fixed visible="true".
                    Assert.Equal("<customUI visible=\"true\"/>", h.Module.LoadRibbon("Microsoft.Outlook.Explorer", "<customUI getVisible=\"getVisible_Callback\"/>"));
                }
            });
        }

        [Theory]
        [InlineData(true, "Ann Smith", "+49 30 1234-56")]
        [InlineData(false, "", null)]
        public void InitiateCallFromTheExplorer_OffersTheSelectedItemsNumbers(bool select, string name, string dialled)
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    // With a selected contact the dialer shows its name and two numbers and the
                    // first one is dialled; with no selection it has no name, no numbers and
                    // nothing is dialled.
                    if (select) h.Explorer.StandInSelection.List.Add(h.Ann);
                    var button = h.Button("adxRibbonButtonInitiateCallOnMail");
                    // The button is pressed first so the last assertion can show that the click
                    // handler releases the toggle.
                    button.ToggleButton = true;
                    PhoneDialerForm dialer = h.ClickAndCloseDialer(button, true, out string number);
                    Assert.Equal(name, dialer.CallerName);
                    Assert.Equal(select ? 2 : 0, dialer.Numbers.Count);
                    Assert.Equal(dialled, number);
                    Assert.False(button.Pressed);
                }
            });
        }

        /// <summary>
        /// The first row's user header is a MIME encoded word and must come out as the readable
        /// name given in the row; an unknown number gives the Anonymous name and no call.
        /// </summary>
        [Theory]
        [InlineData("+41441234567", "=?utf-8?B?SsO2cmcgTcO8bGxlcg==?=", "Jörg Müller", "+41441234567")]
        [InlineData("<unknown number>", "Anonymous", "Anonymous", null)]
        public void InitiateCallFromAVoicemailWindow_DialsTheCaller(string number, string user, string name, string dialled)
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    // The voicemail mail is opened in an inspector so the read-message tab's call
                    // button acts on it.
                    h.Outlook.Inspectors.Add(h.Voicemail(number, user)).Display();
                    PhoneDialerForm dialer = h.ClickAndCloseDialer(h.Button("adxRibbonButtonInitiateCallOnTabReadMessage"), true, out string calledNumber);
                    Assert.Equal(name, dialer.CallerName);
                    Assert.Equal(dialled, calledNumber);
                }
            });
        }

        /// <summary>
        /// A mail counts as voicemail only when it has both the attachment and the length header.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(false, true, false)]  // no attachment
        [InlineData(true, false, false)]  // no length header
        public void VoicemailMail_IsRecognisedByAttachmentAndHeader(bool attachment, bool lengthHeader, bool expected)
        {
            // Neither loaded nor disposed, so the options stored for this Host are cleared
            // directly at the end.
            var h = new Host();
            StandInMailItem mail = h.Voicemail(withLength: lengthHeader);
            if (!attachment) mail.StandInAttachments.List.Clear();
            Assert.Equal(expected, AddinModule.IsMailItemContainingVoicemail(mail));
            Host.ClearOptions();
        }

        [Fact]
        public void SelectingAVoicemail_ShowsThePlayerWithItsFile_AndOtherMailHidesIt()
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    StandInMailItem voicemail = h.Voicemail();
                    h.Explorer.StandInSelection.List.Add(voicemail);
                    // Raising the selection change makes the module show the player; the
                    // attachment is saved under its own file name in a Voicemails folder in the
                    // temp path, with identical bytes.
                    h.Component<ADXOutlookAppEvents>().RaiseExplorerSelectionChange(h.Explorer);
                    VoicemailPlayerForm player = h.Module.ActiveExplorerForm;
                    Assert.True(player.Visible);
                    Assert.Equal(Path.Combine(Path.GetTempPath(), "Voicemails", voicemail.StandInAttachments.List[0].FileName), player.VoicemailFileName);
                    Assert.Equal(voicemail.StandInAttachments.List[0].Content, File.ReadAllBytes(player.VoicemailFileName));

                    // Replacing the selection with an ordinary mail hides the same player form
                    // again.
                    var plain = new StandInMailItem(h.Outlook, h.Inbox) { Subject = "Hello" };
                    plain.Save();
                    h.Explorer.StandInSelection.List[0] = plain;
                    h.Component<ADXOutlookAppEvents>().RaiseExplorerSelectionChange(h.Explorer);
                    Assert.False(player.Visible);
                }
            });
        }

        [Fact]
        public void ThePlayerForm_IsFoundByItsFileName()
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    StandInMailItem voicemail = h.Voicemail();
                    h.Explorer.StandInSelection.List.Add(voicemail);
                    h.Component<ADXOutlookAppEvents>().RaiseExplorerSelectionChange(h.Explorer);
                    // The lookup takes only the attachment's file name and returns the form that
                    // is already active.
                    Assert.Same(h.Module.ActiveExplorerForm, h.Module.GetVoicemailPlayerFormByFileName(voicemail.StandInAttachments.List[0].FileName));
                }
            });
        }

        [Fact]
        public void AnotherVoicemailWithTheSameFileName_ReplacesTheSavedFile()
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    // A random name keeps files from other runs apart; both mails share it, the
                    // second has other content, and after selecting both in turn the saved file
                    // holds the second's bytes.
                    string name = "vm-" + Guid.NewGuid().ToString("N") + ".wav";
                    StandInMailItem first = h.Voicemail(fileName: name), second = h.Voicemail(fileName: name);
                    second.StandInAttachments.List[0].Content = Host.Wav(3);
                    foreach (StandInMailItem mail in new[] { first, second })
                    {
                        h.Explorer.StandInSelection.List.Clear();
                        h.Explorer.StandInSelection.List.Add(mail);
                        h.Component<ADXOutlookAppEvents>().RaiseExplorerSelectionChange(h.Explorer);
                    }
                    Assert.Equal(Host.Wav(3), File.ReadAllBytes(h.Module.ActiveExplorerForm.VoicemailFileName));
                }
            });
        }

        [Fact]
        public void Player_ThatCannotReadItsFile_KeepsTheChosenDevice()
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    // Two devices with the second chosen; the 10 zero bytes set below are not a
                    // readable audio file, yet the chosen index must stay 1.
                    var devices = new List<AudioOutputDevice> { new AudioOutputDevice("{11111111-1111-1111-1111-111111111111}", "Speakers"), new AudioOutputDevice("{22222222-2222-2222-2222-222222222222}", "Headset") };
                    CommonPlayerController.CurrentInstance.SetOutputDevices(devices);
                    CommonPlayerController.CurrentInstance.AudioDeviceIndex = 1;
                    StandInMailItem voicemail = h.Voicemail();
                    voicemail.StandInAttachments.List[0].Content = new byte[10];
                    h.Explorer.StandInSelection.List.Add(voicemail);
                    h.Component<ADXOutlookAppEvents>().RaiseExplorerSelectionChange(h.Explorer);
                    Assert.Equal(1, CommonPlayerController.CurrentInstance.AudioDeviceIndex);
                    // The controller is shared, so its device list is emptied again for later
                    // tests.
                    CommonPlayerController.CurrentInstance.SetOutputDevices(new List<AudioOutputDevice>());
                }
            });
        }

        [Fact]
        public void Player_WithoutOutputDevice_IsDisabled_AndDeviceVolumesAreKept()
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    // With no device the device combo shows the "NoDeviceAvailable" text.
                    CommonPlayerController.CurrentInstance.SetOutputDevices(new List<AudioOutputDevice>());
                    h.Explorer.StandInSelection.List.Add(h.Voicemail());
                    h.Component<ADXOutlookAppEvents>().RaiseExplorerSelectionChange(h.Explorer);
                    var combo = h.Module.ActiveExplorerForm.Controls.Find("deviceListComboBox", true).OfType<ComboBox>().Single();
                    Assert.Equal("NoDeviceAvailable", combo.Text);

                    var devices = new List<AudioOutputDevice> { new AudioOutputDevice("{11111111-1111-1111-1111-111111111111}", "Speakers"), new AudioOutputDevice("{22222222-2222-2222-2222-222222222222}", "Headset") };
                    CommonPlayerController.CurrentInstance.SetOutputDevices(devices);
                    CommonPlayerController.CurrentInstance.AudioDeviceIndex = 1;
                    CommonPlayerController.CurrentInstance.Volume = 40;
                    // After the player shuts down, giving it the same device list again must bring
                    // back index 1 and volume 40; Volume is unsigned, hence 40u.
                    h.Module.VoicemailPlayerBeginShutdown();
                    CommonPlayerController.CurrentInstance.SetOutputDevices(devices);
                    Assert.Equal(1, CommonPlayerController.CurrentInstance.AudioDeviceIndex);
                    Assert.Equal(40u, CommonPlayerController.CurrentInstance.Volume);
                    CommonPlayerController.CurrentInstance.SetOutputDevices(new List<AudioOutputDevice>());
                }
            });
        }

        [Fact]
        public void AudioPlayer_ReadsTheFileAndSeeksWithinIt()
        {
            // A two second WAV in the temp folder, as the FileDuration assertion confirms.
            string file = Path.Combine(Path.GetTempPath(), "030test-" + Guid.NewGuid().ToString("N") + ".wav");
            File.WriteAllBytes(file, Host.Wav(2));
            using (var player = new AudioPlayer())
            {
                AudioInitializeStatus status = player.InitializePlayer(file, "{11111111-1111-1111-1111-111111111111}", 50, 0);
                Assert.NotEqual(AudioInitializeStatus.FatalError, status); // WaveInitError where no sound device can be opened
                Assert.Equal(2, player.FileDuration);
                // 1 of 2 seconds gives 50 percent; 9 seconds lies past the end and gives 100, so
                // the position is clamped; a missing file gives FatalError.
                player.CurrentTime = TimeSpan.FromSeconds(1);
                Assert.Equal(50, player.CurrentTimePercent, 0);
                player.CurrentTime = TimeSpan.FromSeconds(9);
                Assert.Equal(100, player.CurrentTimePercent, 0);
                Assert.Equal(AudioInitializeStatus.FatalError, player.InitializePlayer(file + ".missing", null, 50, 0));
            }
            File.Delete(file);
        }

        [Fact]
        public void PlayedVoicemailFiles_AreDeletedAfterTheStartDelay_UnlessInUse()
        {
            Ui.Run(() =>
            {
                // One file is closed, the other is held open with FileShare.None; deleting is on
                // with no start delay, and the loop polls every 50 ms for up to 10 seconds.
                Directory.CreateDirectory(DeleteWorker.VoicemailFolder);
                string played = Path.Combine(DeleteWorker.VoicemailFolder, "played-" + Guid.NewGuid().ToString("N") + ".wav");
                string open = Path.Combine(DeleteWorker.VoicemailFolder, "open-" + Guid.NewGuid().ToString("N") + ".wav");
                File.WriteAllBytes(played, new byte[10]);
                using (var stream = new FileStream(open, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (var h = new Host(o => { o.VoiceMailDeletingEnabled = true; o.VoiceMailDeleteStartDelay = 0; }).Load())
                {
                    DateTime end = DateTime.Now.AddSeconds(10);
                    while (File.Exists(played) && DateTime.Now < end) Thread.Sleep(50);
                    Assert.False(File.Exists(played));
                    Assert.True(File.Exists(open));
                }
                // The open file is removed only after its stream and the Host have been disposed.
                File.Delete(open);
            });
        }

        [Fact]
        public void OptionPages_ShowTheOptions_AndApplySavesTheChanges()
        {
            Ui.Run(() =>
            {
                using (var h = new Host().Load())
                {
                    // A second contacts folder is added before the pages are built, so the folder
                    // tree must list it unchecked.
                    h.Outlook.StandInSession.Root.AddFolder("Team", Microsoft.Office.Interop.Outlook.OlItemType.olContactItem);
                    var pages = new OptionPages();
                    h.Component<ADXOutlookAppEvents>().RaiseOptionPagesAdd(pages);
                    // The general page comes first and the name resolution page second; later
                    // steps index the pages in this order.
                    Assert.Equal(new[] { "VelvodexIt!", "VelvodexIt! Name Resolution" }, pages.Pages.Select(p => p.Key));

                    // The pages are hosted in a shown form and messages are pumped so their
                    // controls are created and loaded before they are searched.
                    var dialog = new Form();
                    foreach (var page in pages.Pages) dialog.Controls.Add(page.Value);
                    dialog.Show();
                    Application.DoEvents();

                    var tree = pages.Pages[1].Value.Controls.Find("treeViewContactFolders", true).OfType<TreeView>().Single();
                    // The tree has a single root node, whose children are the folders that can
                    // hold contacts.
                    TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
                    root.Expand();
                    Assert.Equal(1, root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Contacts").StateImageIndex);   // the default folder: checked
                    Assert.Equal(0, root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Team").StateImageIndex);       // another contact folder
                    Assert.DoesNotContain(root.Nodes.Cast<TreeNode>(), n => n.Text == "Calendar");                   // no contacts, no subfolders

                    // One box is cleared on each page; the first page must then report itself
                    // dirty.
                    pages.Pages[0].Value.Controls.Find("checkBoxIdentifyExternalCall", true).OfType<CheckBox>().Single().Checked = false;
                    pages.Pages[1].Value.Controls.Find("checkBoxUseOutlookAB", true).OfType<CheckBox>().Single().Checked = false;
                    Assert.True(((ADXOlPropertyPage)pages.Pages[0].Value).IsDirty());
                    // OK in the Options dialog: the client applies each page that says it is dirty.
                    foreach (ADXOlPropertyPage page in pages.Pages.Select(p => p.Value))
                        if (page.IsDirty()) page.RaiseApply();

                    // Reading the settings back shows both changes were saved, the second checkbox
                    // mapping to UseGlobalAddressBook, and the module is no longer dirty after the
                    // apply.
                    OutlookAddinOptions saved = AddinOptionsProvider.LoadSettings(new Collection<Exception>());
                    Assert.False(saved.IdentifyExternalCall);
                    Assert.False(saved.UseGlobalAddressBook);
                    Assert.False(h.Module.IsDirty);
                }
            });
        }
    }
}

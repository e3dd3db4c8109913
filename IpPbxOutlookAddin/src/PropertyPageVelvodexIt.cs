/*
 * Builds a single scrolling column of check boxes, fills them from the add-in module's current
 * options when the page loads, and copies them back into that same options object when
 * UpdateSettings is called. Every box shares one change handler that marks the add-in module
 * dirty, and the Dirty event reports that flag back to the dialog. The three "show journal"
 * options share one box: loading shows it checked if any of them is on, and writing back sets all
 * three to the box's state. Load must run before UpdateSettings, otherwise the boxes still hold
 * their unchecked initial state.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxOutlookAddin
{
    /// <summary>
    /// The add-in's general page in the e-mail client's Options dialog: call identification, new contacts, the
    /// call journal and the voicemail player. Its controls show the add-in's options and UpdateSettings writes
    /// them back (the name resolution page hands back only its own options).
    /// </summary>
    [Guid("5C1D7E62-2A43-4F0B-9C8E-1F7B3C2D9A41")]
    [ProgId("VelvodexOutlookAddin.PropertyPageVelvodexIt")]
    public class PropertyPageVelvodexIt : ADXOlPropertyPage, IOutlookAddinPropertyPage
    {
        /// <summary>
        /// Shared by every instance; used only when UpdateSettings finds no add-in module or no
        /// options object.
        /// </summary>
        private static readonly STraceInfo Log = new STraceInfo(new System.Diagnostics.TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof(PropertyPageVelvodexIt));

        private FlowLayoutPanel panel;
        private CheckBox checkBoxIdentifyExternalCall;
        private CheckBox checkBoxIdentifyInternalCall;
        private CheckBox checkBoxCreateNewContact;
        private CheckBox checkBoxJournalExternalIncomingCall;
        private CheckBox checkBoxJournalInternalIncomingCall;
        private CheckBox checkBoxJournalOutgoingCallSuccess;
        private CheckBox checkBoxJournalOutgoingCallAlways;
        /// <summary>
        /// Stands for three options at once; see OptionsToControls and UpdateSettings for how they
        /// are merged and split.
        /// </summary>
        private CheckBox checkBoxShowJournal;
        private CheckBox checkBoxUseVoiceMailPlayerInExplorer;
        private CheckBox checkBoxUseVoiceMailPlayerInInspector;
        private CheckBox checkBoxVoiceMailDeletingEnabled;

        public PropertyPageVelvodexIt()
        {
            InitializeComponent();
        }

        public string PageCaption => "VelvodexIt!";

        /// <summary>
        /// Set to true only at the end of Load, so it tells whether the boxes have been filled from
        /// the options; no shown code sets it back to false.
        /// </summary>
        public bool Rendered { get; set; }

        /// <summary>
        /// Changes the options object in place and neither saves it nor clears the dirty flag. With
        /// no add-in module or no options, it logs and returns, and nothing is written.
        /// </summary>
        public void UpdateSettings()
        {
            OutlookAddinOptions locOptions = AddinModule.CurrentInstance?.Options;
            if (locOptions == null)
            {
                Log.TraceError("UpdateSettings", "no options to update");
                return;
            }

            locOptions.IdentifyExternalCall = checkBoxIdentifyExternalCall.Checked;
            locOptions.IdentifyInternalCall = checkBoxIdentifyInternalCall.Checked;
            locOptions.CreateNewContact = checkBoxCreateNewContact.Checked;
            locOptions.JournalExternalIncomingCall = checkBoxJournalExternalIncomingCall.Checked;
            locOptions.JournalInternalIncomingCall = checkBoxJournalInternalIncomingCall.Checked;
            locOptions.JournalOutgoingCallSuccess = checkBoxJournalOutgoingCallSuccess.Checked;
            locOptions.JournalOutgoingCallAlways = checkBoxJournalOutgoingCallAlways.Checked;
            // Splits the shared box back into three flags. A mixed setting, such as only
            // ShowJournalOutgoingCall on, loads as checked and comes back here as all three on.
            locOptions.ShowJournalExternalIncomingCall = checkBoxShowJournal.Checked;
            locOptions.ShowJournalInternalIncomingCall = checkBoxShowJournal.Checked;
            locOptions.ShowJournalOutgoingCall = checkBoxShowJournal.Checked;
            locOptions.UseVoiceMailPlayerInExplorer = checkBoxUseVoiceMailPlayerInExplorer.Checked;
            locOptions.UseVoiceMailPlayerInInspector = checkBoxUseVoiceMailPlayerInInspector.Checked;
            locOptions.VoiceMailDeletingEnabled = checkBoxVoiceMailDeletingEnabled.Checked;
        }

        /// <summary>
        /// Each box's CheckedChanged handler is already wired by NewCheckBox, so setting Checked to
        /// a value that differs from the box's current state also runs AnyCheckedChanged and calls
        /// SetDirty.
        /// </summary>
        private void OptionsToControls(OutlookAddinOptions locOptions)
        {
            checkBoxIdentifyExternalCall.Checked = locOptions.IdentifyExternalCall;
            checkBoxIdentifyInternalCall.Checked = locOptions.IdentifyInternalCall;
            checkBoxCreateNewContact.Checked = locOptions.CreateNewContact;
            checkBoxJournalExternalIncomingCall.Checked = locOptions.JournalExternalIncomingCall;
            checkBoxJournalInternalIncomingCall.Checked = locOptions.JournalInternalIncomingCall;
            checkBoxJournalOutgoingCallSuccess.Checked = locOptions.JournalOutgoingCallSuccess;
            checkBoxJournalOutgoingCallAlways.Checked = locOptions.JournalOutgoingCallAlways;
            // Merges three flags with OR, for example false, false, true gives a checked box.
            checkBoxShowJournal.Checked = locOptions.ShowJournalExternalIncomingCall || locOptions.ShowJournalInternalIncomingCall || locOptions.ShowJournalOutgoingCall;
            checkBoxUseVoiceMailPlayerInExplorer.Checked = locOptions.UseVoiceMailPlayerInExplorer;
            checkBoxUseVoiceMailPlayerInInspector.Checked = locOptions.UseVoiceMailPlayerInInspector;
            checkBoxVoiceMailDeletingEnabled.Checked = locOptions.VoiceMailDeletingEnabled;
        }

        private void PropertyPageVelvodexIt_Load(object sender, EventArgs e)
        {
            // Without an add-in module, a freshly constructed options object supplies the values,
            // so the page still renders showing that object's defaults.
            OptionsToControls(AddinModule.CurrentInstance?.Options ?? new OutlookAddinOptions());
            Rendered = true;
        }

        private void PropertyPageVelvodexIt_Dirty(object sender, ADXDirtyEventArgs e)
        {
            // With no add-in module, the page always reports clean.
            e.Dirty = AddinModule.CurrentInstance?.IsDirty ?? false;
        }

        /// <summary>
        /// The single CheckedChanged handler for every box, attached in NewCheckBox; it records
        /// only that something changed, not which box.
        /// </summary>
        private void AnyCheckedChanged(object sender, EventArgs e)
        {
            AddinModule.CurrentInstance?.SetDirty();
        }

        /// <summary>
        /// The panel must already exist. Boxes are added in call order, so the top-down panel lists
        /// them in the order InitializeComponent creates them.
        /// </summary>
        private CheckBox NewCheckBox(string name, string text)
        {
            var box = new CheckBox { Name = name, Text = text, AutoSize = true, Margin = new Padding(3, 3, 3, 3) };
            box.CheckedChanged += AnyCheckedChanged;
            panel.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// The panel is created first because every NewCheckBox call adds to it. With TopDown flow
        /// and no wrapping, the boxes form one column, and AutoScroll adds scroll bars when that
        /// column is taller than the 420 by 320 page. Load and Dirty are hooked last.
        /// </summary>
        private void InitializeComponent()
        {
            panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            checkBoxIdentifyExternalCall = NewCheckBox("checkBoxIdentifyExternalCall", "Show the caller's contact on external calls");
            checkBoxIdentifyInternalCall = NewCheckBox("checkBoxIdentifyInternalCall", "Show the caller's contact on internal calls");
            checkBoxCreateNewContact = NewCheckBox("checkBoxCreateNewContact", "Offer a new contact for unknown callers");
            checkBoxJournalExternalIncomingCall = NewCheckBox("checkBoxJournalExternalIncomingCall", "Journal incoming external calls");
            checkBoxJournalInternalIncomingCall = NewCheckBox("checkBoxJournalInternalIncomingCall", "Journal incoming internal calls");
            checkBoxJournalOutgoingCallSuccess = NewCheckBox("checkBoxJournalOutgoingCallSuccess", "Journal connected outgoing calls");
            checkBoxJournalOutgoingCallAlways = NewCheckBox("checkBoxJournalOutgoingCallAlways", "Journal all outgoing calls");
            checkBoxShowJournal = NewCheckBox("checkBoxShowJournal", "Open the journal entry");
            checkBoxUseVoiceMailPlayerInExplorer = NewCheckBox("checkBoxUseVoiceMailPlayerInExplorer", "Voicemail player in the reading pane");
            checkBoxUseVoiceMailPlayerInInspector = NewCheckBox("checkBoxUseVoiceMailPlayerInInspector", "Voicemail player in the mail window");
            checkBoxVoiceMailDeletingEnabled = NewCheckBox("checkBoxVoiceMailDeletingEnabled", "Delete played voicemail files");
            Controls.Add(panel);
            Name = "PropertyPageVelvodexIt";
            Size = new Size(420, 320);
            Load += PropertyPageVelvodexIt_Load;
            Dirty += PropertyPageVelvodexIt_Dirty;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.OL;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Exception = System.Exception;
using Application = System.Windows.Forms.Application;

namespace IpPbxOutlookAddin
{
    #region Addin Express Automatic Code

    // Begin of Addin Express Automatic Code Section

    [GuidAttribute("9B4D0334-20B1-4C97-A1B1-B00DA6AFA213"),
    ProgId("IpPbxOutlookAddin.AddinModule")]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Static trace source shared by the instance handlers and the static helpers such as
        /// IsMailItemContainingVoicemail and IsFolderEmpty. The TraceSwitch is named "TraceLevel"
        /// with default value "2", which System.Diagnostics maps to TraceLevel.Warning when the
        /// application configuration does not override the switch.
        /// </summary>
        private static readonly STraceInfo Log = new STraceInfo(new TraceSwitch("TraceLevel", "TraceLevel", "2"),
            typeof(AddinModule), false);

        /// <summary>
        /// This is the MAPI property tag for the raw transport headers. The voicemail checks look
        /// for X-IpPbx headers in this text.
        /// </summary>
        private const string PidTagTransportMessageHeaders = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";

        /// <summary>
        /// In Outlook the components are built later, in OnHostApplicationInitialized, after the
        /// thread culture has been switched to Office's UI language, so the localized resources
        /// load in that language. Any other host gets them built here at once, in the default
        /// culture.
        /// </summary>
        public AddinModule()
        {
            // Runs before any form exists, so the dialer and player forms that are created later
            // draw their controls with visual styles.
            Application.EnableVisualStyles();

            // Lower-casing makes the host test below ignore case. For example a process named
            // "OUTLOOK" becomes "outlook" and takes the deferred initialization path.
            string hostApplicationProcessName = Process.GetCurrentProcess().ProcessName.ToLower(CultureInfo.CurrentCulture);
            Log.TraceInfo(nameof(AddinModule), $"The AddIn is being loaded by {hostApplicationProcessName}");
            // This is a substring test, so any host process whose name contains "outlook" waits
            // for OnHostApplicationInitialized, and every other host builds its components right
            // here.
            if (!hostApplicationProcessName.Contains("outlook"))
            {
                DoComponentInitialization();
            }
        }

        /// <summary>
        /// Creates a container on demand when InitializeComponent has not run yet.
        /// InitializeComponent assigns its own new Container to the same field, so after
        /// DoComponentInitialization this returns that one.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }
            return components;
        }

        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            // COM registration calls this static method with the module type, and the Add-in
            // Express base class does the actual registration work. AddinUnregister below mirrors
            // it for unregistration.
            ADXRegister(t);
        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXUnregister(t);
        }

        public static AddinModule CurrentInstance
        {
            get
            {
                // The as-cast yields null when no module instance exists yet or when the base
                // instance is not this class, so callers such as ActiveExplorerForm depend on the
                // module having been created.
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        public Microsoft.Office.Interop.Outlook._Application OutlookApp
        {
            get
            {
                // Null when the host is not Outlook. OnHostApplicationInitialized uses that null
                // to skip the language switch.
                return HostApplication as Microsoft.Office.Interop.Outlook._Application;
            }
        }

        #endregion //Addin Express Automatic Code

        /// <summary>
        /// A mail is treated as voicemail when its transport headers contain
        /// "IpPbxVoicemailSender". Then the dialer is filled from the header values rather than
        /// from the mail's addresses.
        /// </summary>
        private PhoneDialerForm CreateFromMailItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromMailItem), "Item is Outlook.MailItem");
            // A direct cast is safe here because OpenDialer calls this only after its "is
            // MailItem" test has passed. The other CreateFrom methods below rely on the same
            // guard.
            MailItem mailItem = (MailItem)item;

            // All four locals start as false or empty, so a mail whose headers are missing or
            // unreadable reaches the form with empty strings rather than nulls.
            bool ipPbxVoicemailSenderMatch = false;
            string mailHeaders = string.Empty;
            string ipPbxVoicemailSenderNumber = string.Empty;
            string ipPbxVoicemailSenderName = string.Empty;

            try
            {
                Log.TraceInfo(nameof(CreateFromMailItem), "Getting Mail Header");
                // If the headers cannot be read, the COMException is only logged. The flag stays
                // false and the normal mail dialer is used.
                mailHeaders = ((_PropertyAccessor) mailItem.PropertyAccessor).GetProperty(PidTagTransportMessageHeaders) as string;
                // The as-cast gives null when the property is not a string. IsNullOrWhiteSpace
                // treats that the same as a missing header block, so no regex runs on null.
                if (!string.IsNullOrWhiteSpace(mailHeaders))
                {
                    Log.TraceVerbose(nameof(CreateFromMailItem), "mailHeaders = {0}", mailHeaders);
                    // This is a plain substring test on the whole header block. Any header that
                    // contains the text counts, even if neither regex below matches.
                    ipPbxVoicemailSenderMatch = mailHeaders.Contains("IpPbxVoicemailSender");

                    // Takes the quoted value of X-IpPbxVoicemailSenderCanonical. For example,
                    // X-IpPbxVoicemailSenderCanonical: "+41441234567" gives +41441234567.
                    Match ipPbxVoicemailSenderNumberMatch = Regex.Match(mailHeaders, "X-IpPbxVoicemailSenderCanonical: \"([^\"]*)\"");
                    if (ipPbxVoicemailSenderNumberMatch.Success)
                    {
                        Log.TraceInfo(nameof(CreateFromMailItem), "ipPbxVoicemailSenderNumberMatch");
                        // Group 1 is everything between the quotes, so a header whose value is
                        // written as "" gives an empty number.
                        ipPbxVoicemailSenderNumber = ipPbxVoicemailSenderNumberMatch.Groups[1].Value;

                        Log.TraceInfo(nameof(CreateFromMailItem), "ipPbxVoicemailSenderNumber = {0}", ipPbxVoicemailSenderNumber);
                        // The placeholder UnknownNumberXHeader becomes an empty number, so the
                        // dialer never tries to call "<unknown number>".
                        if (ipPbxVoicemailSenderNumber == UnknownNumberXHeader)
                        {
                            Log.TraceInfo(nameof(CreateFromMailItem), "ipPbxVoicemailSenderNumber is unknown number");
                            ipPbxVoicemailSenderNumber = string.Empty;
                        }

                        // Only the number match is logged as voicemail here. The decision itself
                        // rests on the Contains test above, so a mail can be handled as voicemail
                        // even when this log line never appears.
                        Log.TraceInfo(nameof(CreateFromMailItem), "Item is Voicemail!");
                    }

                    // Group 2 is the User part. For example, Number:"123" User:"Jane" gives Jane,
                    // which is then decoded from its mail-header encoding.
                    Match ipPbxVoicemailSenderNameMatch = Regex.Match(mailHeaders, "X-IpPbxVoicemailSender: Number:\"([^\"]*)\" User:\"([^\"]*)\"");
                    if (ipPbxVoicemailSenderNameMatch.Success)
                    {
                        Log.TraceInfo(nameof(CreateFromMailItem), "ipPbxVoicemailSenderNameMatch");
                        ipPbxVoicemailSenderName = MultiTool.DecodeMailHeaderString(ipPbxVoicemailSenderNameMatch.Groups[2].Value);
                        Log.TraceInfo(nameof(CreateFromMailItem), "ipPbxVoicemailSenderName = {0}", ipPbxVoicemailSenderName);
                    }
                }
            }
            catch (COMException ex)
            {
                // Only the GetProperty call in the try can raise a COMException, so when this
                // catch runs the flag and both strings still hold their initial values and the
                // plain mail dialer is chosen.
                Log.TraceException(ex);
            }

            // voicemail message?
            if (ipPbxVoicemailSenderMatch)
            {
                // The number or the name can be empty here when its header was missing or the
                // number was unknown. The form receives them as they are.
                string senderName = ipPbxVoicemailSenderName;
                string senderNumber = ipPbxVoicemailSenderNumber;
                // The voicemail constructor gets only the number and name strings, not the mail
                // item, so the mail's own sender and recipients are not offered in this case.
                return new PhoneDialerForm(this, senderNumber, senderName);
            }
            // For ordinary mails the form receives the MailItem itself and takes its data from
            // that COM object.
            return new PhoneDialerForm(this, mailItem);
        }

        /// <summary>
        /// Like the other item factories below, this does a direct cast, which OpenDialer has
        /// already guarded with a type test, and passes the typed item to the matching
        /// PhoneDialerForm overload.
        /// </summary>
        private PhoneDialerForm CreateFromAppointmentItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromAppointmentItem), "()");
            AppointmentItem appointmentItem = (AppointmentItem)item;
            return new PhoneDialerForm(this, appointmentItem);
        }

        private PhoneDialerForm CreateFromMeetingItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromMeetingItem), "()");
            MeetingItem meetingItem = (MeetingItem)item;
            return new PhoneDialerForm(this, meetingItem);
        }

        private PhoneDialerForm CreateFromContactItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromContactItem), "()");
            ContactItem contactItem = (ContactItem)item;
            return new PhoneDialerForm(this, contactItem);
        }

        private PhoneDialerForm CreateFromTaskItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromTaskItem), "()");
            TaskItem taskItem = (TaskItem)item;
            return new PhoneDialerForm(this, taskItem);
        }

        /// <summary>
        /// TaskRequestAcceptItem and TaskRequestDeclineItem have their own factories and are tested
        /// before TaskRequestItem in OpenDialer, so each COM item type reaches the constructor
        /// overload for its own interface.
        /// </summary>
        private PhoneDialerForm CreateFromTaskRequestAcceptItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromTaskRequestAcceptItem), "()");
            TaskRequestAcceptItem taskRequestAcceptItem = (TaskRequestAcceptItem)item;
            return new PhoneDialerForm(this, taskRequestAcceptItem);
        }

        private PhoneDialerForm CreateFromTaskRequestDeclineItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromTaskRequestDeclineItem), "()");
            TaskRequestDeclineItem taskRequestDeclineItem = (TaskRequestDeclineItem)item;
            return new PhoneDialerForm(this, taskRequestDeclineItem);
        }

        private PhoneDialerForm CreateFromTaskRequestItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromTaskRequestItem), "()");
            TaskRequestItem taskRequestItem = (TaskRequestItem)item;
            return new PhoneDialerForm(this, taskRequestItem);
        }

        private PhoneDialerForm CreateFromJournalItem(object item)
        {
            Log.TraceInfo(nameof(CreateFromJournalItem), "()");
            JournalItem journalItem = (JournalItem)item;
            return new PhoneDialerForm(this, journalItem);
        }

        /// <summary>
        /// Handles every explorer-side button. It calls only for the first selected item, and falls
        /// back to an empty dialer when nothing is selected or COM fails.
        /// </summary>
        private void PhoneDialerRibbonExplorerButtonInitiateCall_OnClick(object sender, bool pressed)
        {
            Log.TraceInfo(nameof(PhoneDialerRibbonExplorerButtonInitiateCall_OnClick), "Pressed: {0}", pressed);

            // These three are declared outside the try so that the finally block can release
            // whichever of them was obtained before a COMException.
            object item = null;
            Explorer explorer = null;
            Selection selection = null;

            try
            {
                // ActiveExplorer returns null when Outlook has no explorer window, for example
                // while only an inspector is open. The null-conditional test below then sends the
                // user to the empty dialer.
                explorer = OutlookApp.ActiveExplorer();

                if (explorer?.Selection == null || explorer.Selection.Count == 0)
                {
                    Log.TraceInfo("PhoneDialerRibbonExplorerButtonInitiateCall_OnClick: No Selection");
                    OpenDialer();
                }
                else
                {
                    // The selection is stored in its own variable so that its RCW is released in
                    // finally together with the explorer and the item.
                    selection = explorer.Selection;
                    // Outlook collections are 1-based, so [1] is the first selected item.
                    item = selection[1];

                    Log.TraceInfo(nameof(PhoneDialerRibbonExplorerButtonInitiateCall_OnClick), "Explorer Caption = {0}", explorer.Caption);
                    // OpenDialer shows a modal dialog, so this call returns only after the dialer
                    // closes. The COM references are released after that.
                    OpenDialer(item);
                }
            }
            catch (COMException ex)
            {
                // A COMException escaping OpenDialer also lands here, so the user still gets an
                // empty dialer after a failure with an item-specific one.
                Log.TraceException(ex);
                OpenDialer();
            }
            finally
            {
                // Releases the RCWs for the explorer, selection and item, because the dialog may
                // stay open for a long time while Outlook keeps the objects.
                if (explorer != null) MultiTool.ReleaseComObject(explorer);
                if (selection != null) MultiTool.ReleaseComObject(selection);
                if (item != null) MultiTool.ReleaseComObject(item);
            }

            // Ribbon clicks pass an ADXRibbonButton as sender. The command bar and context menu
            // paths reuse this method with an ADXCommandBarButton, so the cast yields null and no
            // Pressed state is touched.
            ADXRibbonButton ribbonButton = sender as ADXRibbonButton;
            if (ribbonButton != null)
            {
                Log.TraceInfo(nameof(PhoneDialerRibbonExplorerButtonInitiateCall_OnClick), "Setting ribbonButton.Pressed to false");
                // Some of these buttons are toggle buttons. Resetting Pressed keeps the button
                // from staying pressed after the dialog closes.
                ribbonButton.Pressed = false;
            }

            Log.TraceInfo(nameof(PhoneDialerRibbonExplorerButtonInitiateCall_OnClick), "(object, IRibbonControl, {0}) done", pressed);
        }

        /// <summary>
        /// Handles the buttons on item windows. It takes the item currently open in the active
        /// inspector.
        /// </summary>
        private void PhoneDialerRibbonInspectorButtonInitiateCall_OnClick(object sender, bool pressed)
        {
            // Unlike the explorer handler this method has no catch block. A COMException from
            // Outlook leaves the method after the finally has released the inspector, and the
            // Pressed reset below is then skipped.
            Log.TraceInfo(nameof(PhoneDialerRibbonInspectorButtonInitiateCall_OnClick), "Pressed: {0})", pressed);

            object item = null;
            Inspector inspector = null;

            try
            {
                // ActiveInspector returns null when no item window is in front. The check below
                // then opens the empty dialer.
                inspector = OutlookApp.ActiveInspector();

                if (inspector == null || inspector.CurrentItem == null)
                {
                    Log.TraceInfo(nameof(PhoneDialerRibbonInspectorButtonInitiateCall_OnClick), "No Item Found");
                    OpenDialer();
                }
                else
                {
                    Log.TraceInfo(nameof(PhoneDialerRibbonInspectorButtonInitiateCall_OnClick), "Inspector Caption = {0}", inspector.Caption);
                    // CurrentItem is the item shown in the inspector window, so the dialer is
                    // built from the open mail, appointment, contact or journal entry rather than
                    // from an explorer selection.
                    item = inspector.CurrentItem;
                    OpenDialer(item);
                }
            }
            finally
            {
                // Only the inspector reference is released in this finally.
                if (inspector != null) MultiTool.ReleaseComObject(inspector);
            }

            ADXRibbonButton ribbonButton = sender as ADXRibbonButton;
            if (ribbonButton != null)
            {
                Log.TraceInfo(nameof(PhoneDialerRibbonInspectorButtonInitiateCall_OnClick), "Setting ribbonButton.Pressed to false");
                // The inspector buttons set up in InitializeComponent are not toggle buttons, so
                // this reset only keeps the behaviour in line with the explorer handler.
                ribbonButton.Pressed = false;
            }

            Log.TraceInfo(nameof(PhoneDialerRibbonInspectorButtonInitiateCall_OnClick), "Done");
        }

        private void PhoneDialerCommandBarButtonInitiateCall_Click(object sender)
        {
            Log.TraceInfo(nameof(PhoneDialerCommandBarButtonInitiateCall_Click), "()");
            // Passes true as pressed. The command bar path reuses the explorer handler, so it is
            // driven by the selection.
            PhoneDialerRibbonExplorerButtonInitiateCall_OnClick(sender, true);
            Log.TraceInfo(nameof(PhoneDialerCommandBarButtonInitiateCall_Click), "Done");
        }

        private void PhoneDialerCommandButtonInitiateCall_Click(object sender)
        {
            Log.TraceInfo(nameof(PhoneDialerCommandButtonInitiateCall_Click), "()");
            // The context-menu button wired in InitializeComponent arrives here and is also served
            // from the explorer selection, like the command bar button.
            PhoneDialerRibbonExplorerButtonInitiateCall_OnClick(sender, true);
            Log.TraceInfo(nameof(PhoneDialerCommandButtonInitiateCall_Click), "Done");
        }

        /// <summary>
        /// The order of the type tests picks which constructor is used. Anything that is not a
        /// listed item type, null included, gets the plain dialer.
        /// </summary>
        private void OpenDialer(object item = null)
        {
            Log.TraceInfo(nameof(OpenDialer), "()");

            PhoneDialerForm customForm = null;

            try
            {
                // Each "is" test on a COM object asks it for that interface, so the first matching
                // test in this chain decides. A null item fails every test and reaches the else
                // branch.
                if (item is MailItem)
                {
                    customForm = CreateFromMailItem(item);
                }
                else if (item is AppointmentItem)
                {
                    customForm = CreateFromAppointmentItem(item);
                }
                else if (item is MeetingItem)
                {
                    customForm = CreateFromMeetingItem(item);
                }
                else if (item is ContactItem)
                {
                    customForm = CreateFromContactItem(item);
                }
                else if (item is TaskItem)
                {
                    customForm = CreateFromTaskItem(item);
                }
                else if (item is TaskRequestAcceptItem)
                {
                    customForm = CreateFromTaskRequestAcceptItem(item);
                }
                else if (item is TaskRequestDeclineItem)
                {
                    customForm = CreateFromTaskRequestDeclineItem(item);
                }
                else if (item is TaskRequestItem)
                {
                    customForm = CreateFromTaskRequestItem(item);
                }
                else if (item is JournalItem)
                {
                    customForm = CreateFromJournalItem(item);
                }
                else
                {
                    Log.TraceInfo(nameof(OpenDialer), "Item is unknown");
                    // The module-only constructor gives a dialer with no pre-filled number. It is
                    // used for null items, unlisted item types and every fallback path in the
                    // click handlers.
                    customForm = new PhoneDialerForm(this);
                }

                Log.TraceInfo(nameof(OpenDialer), "Show dialog");

                // The dialog is modal, so this call blocks until the user closes it. The form is
                // then disposed in finally even if setup threw.
                customForm.ShowDialog();
            }
            finally
            {
                // The null-conditional call covers the case where a factory or constructor threw
                // before customForm was assigned.
                customForm?.Dispose();
            }
            Log.TraceInfo(nameof(OpenDialer), "Done");
        }

        #region Addin Express Owned Properties

        /// <summary>
        /// Only LoadSettings replaces this object. Readers such as IsVoicemailPlayerInExplorerUsed
        /// check for null because nothing is loaded before DoComponentInitialization runs.
        /// </summary>
        public OutlookAddinOptions Options { get; private set; }

        #endregion Addin Express Owned Properties

        #region PropertyPages connection

        /// <summary>
        /// Built on first demand in adxOutlookEvents_OptionPagesAdd, read by SaveSettings to
        /// collect page values, and set back to null by ReleasePropertyPages.
        /// </summary>
        private ADXOlPropertyPage[] propertyPages;
        /// <summary>
        /// Raised through SetDirty and cleared at the end of SaveSettings. Inside this class it is
        /// only read through IsDirty.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// Problems while loading are collected into a list rather than thrown. Each one is logged
        /// along with its "Extra" data, and Options keeps whatever the provider returned.
        /// </summary>
        public void LoadSettings()
        {
            Log.TraceInfo(nameof(this.LoadSettings), "()");
            Collection<Exception> loadExceptions = new Collection<Exception>();
            // The provider fills loadExceptions while it loads. Options takes whatever object it
            // returns, even when problems were collected.
            this.Options = AddinOptionsProvider.LoadSettings(loadExceptions);

            // report exceptions
            if (loadExceptions.Count > 0)
            {
                foreach (Exception ex in loadExceptions)
                {
                    // "Extra" is an optional key in Exception.Data. Its value is logged when
                    // present, and "None" otherwise.
                    Log.TraceError(nameof(this.LoadSettings), $"---- Excepted while loading settings. ExtraInfo: {(ex.Data.Contains("Extra") ? ex.Data["Extra"] : "None")}");
                    Log.TraceException(ex);
                }
            }
        }

        /// <summary>
        /// Only pages that were rendered push their values into Options. A failure in one page is
        /// logged and does not stop the others or the save.
        /// </summary>
        public void SaveSettings()
        {
            Log.TraceInfo(nameof(this.SaveSettings), "()");

            // retrieve settings from Property Pages
            if (this.propertyPages != null)
            {
                foreach (ADXOlPropertyPage page in this.propertyPages)
                {
                    try
                    {
                        // Pages that do not implement IOutlookAddinPropertyPage are skipped, as
                        // are pages whose Rendered flag is false, so a page the user never opened
                        // cannot overwrite Options with its default values.
                        IOutlookAddinPropertyPage opage = page as IOutlookAddinPropertyPage;
                        if (opage != null && opage.Rendered)
                        {
                            opage.UpdateSettings();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.TraceException(ex);
                    }
                }
            }

            // save addin settings
            Collection<Exception> saveExceptions = new Collection<Exception>();
            // Saves the Options object as it stands after the rendered pages have written their
            // values. Problems are collected into saveExceptions rather than thrown.
            AddinOptionsProvider.SaveSettings(this.Options, saveExceptions);

            // report exceptions
            if (saveExceptions.Count > 0)
            {
                foreach (Exception ex in saveExceptions)
                {
                    Log.TraceError(nameof(this.SaveSettings), $"---- Excepted while saving settings. ExtraInfo: {(ex.Data.Contains("Extra") ? ex.Data["Extra"] : "None")}");
                    Log.TraceException(ex);
                }
            }

            // Dirty is cleared even when saving reported exceptions. Those exceptions are only
            // logged.
            this.SetDirty(false);
        }

        public bool IsDirty
        {
            get
            {
                return this.dirty;
            }
        }

        /// <summary>
        /// The default argument makes a bare SetDirty() mark the settings as changed. SaveSettings
        /// passes false to clear the flag.
        /// </summary>
        public void SetDirty(bool newDirty = true)
        {
            this.dirty = newDirty;
        }

        /// <summary>
        /// Dropping the array makes the next OptionPagesAdd build fresh page instances.
        /// </summary>
        public void ReleasePropertyPages()
        {
            if (this.propertyPages != null)
            {
                Log.TraceVerbose(nameof(this.ReleasePropertyPages), "Letting property pages go");
            }

            // Assigned unconditionally, so calling this when no pages exist is harmless. The check
            // above only decides whether to log.
            this.propertyPages = null;
        }

        private void adxOutlookEvents_OptionPagesAdd(object sender, object optionPages)


        {
            // Outlook raises OptionPagesAdd whenever its Options dialog is built, so this can run
            // many times in one session.
            Log.TraceInfo(nameof(this.adxOutlookEvents_OptionPagesAdd), "()");
            try
            {
                // The pages are created once and reused each time Outlook asks for option pages,
                // until ReleasePropertyPages clears them.
                if (this.propertyPages == null || this.propertyPages.Length < 1)
                {
                    Log.TraceVerbose(nameof(this.adxOutlookEvents_OptionPagesAdd), "Generating a new set of property pages");

                    // The array holds exactly two pages in a fixed order, and they are added to
                    // the dialog in that order. Apply is subscribed only when the pages are
                    // created, so reusing them on later calls does not stack handlers.
                    this.propertyPages = new ADXOlPropertyPage[2];
                    this.propertyPages[0] = new PropertyPageVelvodexIt();
                    this.propertyPages[1] = new PropertyPageNameResolution();
                    // Applying the Options dialog saves the options of the rendered pages.
                    foreach (ADXOlPropertyPage newPage in this.propertyPages) newPage.Apply += (s, e) => this.SaveSettings();
                }

                // On every call the same page instances are added to the new option pages
                // collection until ReleasePropertyPages drops them.
                foreach (ADXOlPropertyPage page in this.propertyPages)
                {
                    // optionPages arrives as an untyped COM object, so Add is called by
                    // reflection. The page caption is passed, or "" when the page does not give
                    // one.
                    optionPages.GetType().InvokeMember(
                        "Add",
                        BindingFlags.InvokeMethod,
                        null,
                        optionPages,
                        new Object[] { page, (page as IOutlookAddinPropertyPage)?.PageCaption ?? string.Empty }); // Returns the title of the property page
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from InvokeMember, is only logged. Pages added
                // before the failure stay in the dialog.
                Log.TraceException(ex);
            }
            finally
            {
                if (optionPages != null)
                {
                    // The RCW for the option pages collection is released whether or not adding
                    // the pages succeeded.
                    MultiTool.ReleaseComObject(optionPages);
                }
            }
            // Reached after the finally block whether or not adding the pages succeeded.
            Log.TraceInfo(nameof(this.adxOutlookEvents_OptionPagesAdd), "Done");
        }

        #endregion PropertyPages connection

        #region Addin Express Form connections

        #region Voicemail Player

        /// <summary>
        /// Set to true by DisplayVoicemailPlayerForm whenever it shows the player, even when no
        /// form instance exists. Nothing in this class sets it back to false.
        /// </summary>
        public bool IsVoicemailMailItem { get; set; }

        /// <summary>
        /// Read and cleared by DisplayVoicemailPlayerForm, and also read by
        /// VoicemailPlayer_ADXBeforeFormInstanceCreate, where a true value keeps an empty player
        /// form from being marked as stale.
        /// </summary>
        public bool IsFirstMailItem { get; set; }

        /// <summary>
        /// Runs at startup complete. It creates the delete worker from the options and the item
        /// event sink. An out-of-memory error is only logged, which leaves both unset.
        /// </summary>
        public void VoicemailPlayerStartupComplete()
        {
            Log.TraceVerbose(nameof(VoicemailPlayerStartupComplete));
            try
            {
                // Options must already be loaded by DoComponentInitialization at this point, or
                // this dereference fails.
                deleteWorker = new DeleteWorker(Options.VoiceMailDeletingEnabled, Options.VoiceMailDeleteStartDelay);
                Log.TraceVerbose(nameof(VoicemailPlayerStartupComplete), "Assigning new value to outlookItemEvents");
                // The sink gets the module itself. ConnectToSelectedItem,
                // VoicemailPlayer_InspectorActivate and the disconnect handlers all share this
                // single instance.
                outlookItemEvents = new OutlookItemEventsClass(this);
            }
            catch (OutOfMemoryException ex)
            {
                Log.TraceException(ex);
            }

            Log.TraceVerbose(nameof(VoicemailPlayerStartupComplete), "Done");
        }

        public void VoicemailPlayerBeginShutdown()
        {
            Log.TraceVerbose(nameof(VoicemailPlayerBeginShutdown), "Disconnecting outlookItemEvents");
            // The null-conditional call covers a startup that never created the sink.
            this.outlookItemEvents?.RemoveConnection();
            // Saves the player's device volumes at shutdown so that the next session restores
            // them.
            CommonPlayerController.CurrentInstance.SaveDeviceVolumesToRegistry();
            Log.TraceVerbose(nameof(VoicemailPlayerBeginShutdown), "Done");
        }

        /// <summary>
        /// Returns the player form attached to the active explorer, or null when no explorer is
        /// active. The explorer RCW is released on return.
        /// </summary>
        public VoicemailPlayerForm ActiveExplorerForm
        {
            get
            {
                // DisposableCom wraps the explorer reference for the using block. Its Unassigned
                // flag is tested before Inner is used.
                using (DisposableCom<Explorer> explorer = new DisposableCom<Explorer>(CurrentInstance.OutlookApp.ActiveExplorer()))
                {
                    if (explorer.Unassigned)
                    {
                        return null;
                    }

                    // adxOlFormsCollectionItem is null until InitializeComponent has run, hence
                    // the null-conditional. GetForm returns the form bound to this explorer, and
                    // the as-cast gives null for any other form class.
                    return adxOlFormsCollectionItem?.GetForm(explorer.Inner) as VoicemailPlayerForm;
                }
            }
        }

        /// <summary>
        /// A voicemail needs at least one attachment and a header like "X-IpPbxVoicemailLength:
        /// 01:23". Each "." in the pattern matches any single character.
        /// </summary>
        public static bool IsMailItemContainingVoicemail(_MailItem mailItem)
        {
            Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "()");
            if (mailItem == null)
            {
                Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "MailItem is null");
                return false;
            }

            try
            {
                // Each COM object read from the mail is wrapped in its own using block, so every
                // wrapper is disposed in reverse order on every return below.
                using (DisposableCom<Attachments> attachments = new DisposableCom<Attachments>(mailItem.Attachments))
                {
                    if (attachments.Unassigned)
                    {
                        Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "MailItem has null attachments");
                        return false;
                    }

                    // A mail with no attachments is rejected before its header property is read.
                    if (attachments.Inner.Count < 1)
                    {
                        Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), $"MailItem has no attachments ({attachments.Inner.Count})");
                        return false;
                    }

                    using (DisposableCom<PropertyAccessor> propertyAccessor = new DisposableCom<PropertyAccessor>(mailItem.PropertyAccessor))
                    {
                        if (propertyAccessor.Unassigned)
                        {
                            Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "MailItem has null property accessor");
                            return false;
                        }

                        // The header read is inside the try. A COMException here gives false.
                        string mailHeaders = (string)((_PropertyAccessor)propertyAccessor.Inner).GetProperty(PidTagTransportMessageHeaders);
                        // The pattern needs exactly two characters, a colon and two more
                        // characters. "X-IpPbxVoicemailLength: 01:23" matches,
                        // "X-IpPbxVoicemailLength: 1:23" does not, and "12:345" matches on its
                        // first five characters because the pattern is not anchored.
                        Regex voicemailLengthRegex = new Regex("X-IpPbxVoicemailLength: ..:..");
                        if (voicemailLengthRegex.IsMatch(mailHeaders))
                        {
                            Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "returns true");
                            return true;
                        }

                        Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "MailItem is missing a correct X-IpPbx header");
                    }
                }
            }
            catch (COMException ex)
            {
                // Any COMException while reading attachments or headers gives false, so an
                // unreadable mail never shows the player.
                Log.TraceException(ex);
            }

            Log.TraceVerbose(nameof(IsMailItemContainingVoicemail), "returns false");
            return false;
        }

        /// <summary>
        /// The name is resolved under %TEMP%\Voicemails. It returns null when no form is found,
        /// when more than one form plays that file, or when looking the forms up throws.
        /// </summary>
        public VoicemailPlayerForm GetVoicemailPlayerFormByFileName(string fullFileName)
        {
            Log.TraceVerbose(nameof(GetVoicemailPlayerFormByFileName), "(Filename: " + fullFileName + ")");
            // A null name returns at once, because Path.Combine below throws on null arguments.
            if (fullFileName == null)
            {
                return null;
            }

            // Relative names become %TEMP%\Voicemails\<name>, for example "vm.wav" becomes
            // "<temp>\Voicemails\vm.wav". When the argument is already a rooted path, Path.Combine
            // returns that path unchanged.
            fullFileName = Path.Combine(Path.GetTempPath(), "Voicemails", fullFileName);
            VoicemailPlayerForm foundForm = null;
            try
            {
                // FormInstances covers every player instance the collection item has created,
                // across explorers and inspectors.
                for (int index = 0; index < adxOlFormsCollectionItem.FormInstanceCount; index++)
                {
                    VoicemailPlayerForm form = adxOlFormsCollectionItem.FormInstances(index) as VoicemailPlayerForm;
                    // string.Equals here is an ordinal, case-sensitive comparison, so "VM.wav" and
                    // "vm.wav" are treated as different files.
                    if (form != null && fullFileName.Equals(form.VoicemailFileName))
                    {
                        if (foundForm != null)
                        {
                            Log.TraceWarning(nameof(GetVoicemailPlayerFormByFileName), "Strange: more than one VoiceMailForm found for " + fullFileName);
                            // A second match gives null, not the first form, so callers cannot
                            // tell a duplicate from no match except through the warning in the
                            // log.
                            return null;
                        }

                        foundForm = form;
                    }
                }

                return foundForm;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }

            return null;
        }

        public void StoppingVoicemailOnInspectorClose()
        {
            // Reading ActiveExplorerForm releases the explorer reference it takes. This method
            // changes no state and only writes a trace when no explorer player is found.
            if (ActiveExplorerForm == null)
            {
                Log.TraceVerbose("Outlook was started without the reading pane");
            }
        }

        public bool IsVoicemailPlayerInInspectorUsed()
        {
            // A null Options object counts as the option being off, so neither player is used
            // before settings are loaded.
            return Options != null && Options.UseVoiceMailPlayerInInspector;
        }

        public bool IsVoicemailPlayerInExplorerUsed()
        {
            return Options != null && Options.UseVoiceMailPlayerInExplorer;
        }

        /// <summary>
        /// With display=false the form stops listening for audio messages and hides. With true it
        /// shows, registers, and then loads the attachment in that order.
        /// </summary>
        private void DisplayVoicemailPlayerForm(_Explorer currentExplorer, Attachment attachment, bool display)
        {
            Log.TraceVerbose(nameof(DisplayVoicemailPlayerForm), string.Format("(explorer={0}, attachment={1}, display = {2})", currentExplorer?.ToString() ?? "null", attachment?.ToString() ?? "null", display));

            // GetForm can return null, for example when no player instance exists for this
            // explorer. The hide path tolerates that through null-conditional calls, and the show
            // path checks it explicitly.
            VoicemailPlayerForm form = adxOlFormsCollectionItem.GetForm(currentExplorer) as VoicemailPlayerForm;
            if (!display)
            {
                // Audio messages are deregistered before the form is hidden, so a hidden player
                // stops receiving them.
                form?.DeregisterToAudioMessages();
                form?.HideForm();
                Log.TraceVerbose(nameof(DisplayVoicemailPlayerForm), "done hiding");
                return;
            }

            // The first display request after IsFirstMailItem is set is swallowed once and clears
            // the flag, so no player appears for that item.
            if (IsFirstMailItem)
            {
                IsFirstMailItem = false;
                Log.TraceVerbose(nameof(DisplayVoicemailPlayerForm), "done ignoring first mail item");
                return;
            }

            // The flag is set before the null check on the form, so it turns true even when there
            // is no player to show.
            IsVoicemailMailItem = true;
            if (form != null)
            {
                // Clearing this flag means the next selection of the same mail no longer forces
                // the player to redisplay.
                lastExplorerFormWasNull = false;
                form.ShowForm();
                form.RegisterToAudioMessages();
                form.InitFile(attachment);
            }

            Log.TraceVerbose(nameof(DisplayVoicemailPlayerForm), "done");
        }

        /// <summary>
        /// Connects the item event sink only when exactly one mail item is selected. Anything else
        /// returns without connecting.
        /// </summary>
        private void ConnectToSelectedItem(object explorer)
        {
            // Called only after IsMailItemContainingVoicemail has accepted the selected mail, so
            // the sink is attached to voicemail mails only.
            Log.TraceVerbose(nameof(ConnectToSelectedItem));
            _Explorer currentExplorer = explorer as _Explorer;
            if (currentExplorer == null)
            {
                Log.TraceVerbose(nameof(ConnectToSelectedItem), "Explorer is not an OutlookExplorer");
                return;
            }

            try
            {
                using (DisposableCom<Selection> selection = new DisposableCom<Selection>(currentExplorer.Selection))
                {
                    // Zero or several selected items, for example a selection of three mails,
                    // return without touching the current connection.
                    if (selection.Unassigned || selection.Inner.Count != 1)
                    {
                        Log.TraceVerbose(nameof(ConnectToSelectedItem), $"Selection is {(selection.Unassigned ? "" : "not")} null, count={selection.Inner?.Count ?? 0}");
                        return;
                    }

                    // Outlook selections are 1-based, so [1] is the single item that the count
                    // check has left.
                    using (DisposableCom<object> item = new DisposableCom<object>(selection.Inner[1]))
                    {
                        _MailItem mailItem = item.Inner as _MailItem;
                        if (mailItem == null)
                        {
                            Log.TraceVerbose(nameof(ConnectToSelectedItem), "Selection is not a mail item");
                            return;
                        }

                        Log.TraceVerbose(nameof(ConnectToSelectedItem), "Connecting outlookItemEvents");
                        // The sink is connected to the same mail that the explorer player is about
                        // to load. Closing an inspector or sending an item disconnects it again.
                        outlookItemEvents.ConnectTo(mailItem, true);
                    }
                }
            }
            catch (COMException ex)
            {
                Log.TraceException(ex);
            }

            Log.TraceVerbose(nameof(ConnectToSelectedItem), "done");
        }

        /// <summary>
        /// A null folder or a null Items collection counts as empty.
        /// </summary>
        private static bool IsFolderEmpty(MAPIFolder folder)
        {
            if (folder == null)
            {
                // A null folder counts as empty. CheckMailItemForVoiceMailFile never calls this
                // with null, because it returns earlier on an unassigned folder.
                Log.TraceVerbose(nameof(IsFolderEmpty), "Folder is null");
                return true;
            }

            using (DisposableCom<Items> items = new DisposableCom<Items>(folder.Items))
            {
                Log.TraceVerbose(nameof(IsFolderEmpty), $"Folder's items are {(items.Unassigned ? "" : "not")} null, count={items.Inner?.Count ?? 0}");
                // With a count of 0 this returns true. The null-conditional comparison is false
                // when Inner is null, but Unassigned already covers that case.
                return items.Unassigned || items.Inner?.Count < 1;
            }
        }

        /// <summary>
        /// This object overload lets the Outlook event handlers pass their untyped explorer
        /// argument. Anything that is not an explorer is ignored.
        /// </summary>
        public void CheckMailItemForVoiceMailFile(object explorer)
        {
            Log.TraceVerbose($"CheckMailItemForVoiceMailFile({explorer})");
            _Explorer currentExplorer = explorer as _Explorer;
            if (currentExplorer == null)
            {
                Log.TraceVerbose("CheckMailItemForVoiceMailFile: Current explorer is null");
                return;
            }

            // currentExplorer has the static type _Explorer, so this call binds to the _Explorer
            // overload rather than calling this method again.
            CheckMailItemForVoiceMailFile(currentExplorer);
        }

        /// <summary>
        /// Decides whether the explorer player is shown for the current selection. It hides the
        /// player when the option is off, in a non-mail folder or an empty folder, or when the
        /// selected item is not a mail. The Outbox is skipped without changing the player.
        /// </summary>
        public void CheckMailItemForVoiceMailFile(_Explorer explorer)
        {
            Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile));
            if (explorer == null)
            {
                Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "Explorer is null");
                return;
            }

            // When the explorer option is off, the player is actively hidden on every explorer
            // event, not just left as it was.
            if (!IsVoicemailPlayerInExplorerUsed())
            {
                Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "UseVoiceMail option is set to false");
                DisplayVoicemailPlayerForm(explorer, null, false);
                return;
            }

            try
            {
                using (DisposableCom<MAPIFolder> folder = new DisposableCom<MAPIFolder>(explorer.CurrentFolder))
                {
                    // With no current folder the method returns without hiding or showing the
                    // player.
                    if (folder.Unassigned)
                    {
                        Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "current folder is null");
                        return;
                    }

                    // A null name becomes empty so that the Outbox comparison below cannot throw.
                    string folderName = folder.Inner.Name ?? string.Empty;
                    // A folder whose default item type is not mail returns here without calling
                    // DisplayVoicemailPlayerForm, so this method leaves the player's visibility
                    // unchanged in that case.
                    if (folder.Inner.DefaultItemType != OlItemType.olMailItem)
                    {
                        Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "current folder <" + folderName + "> is not a mail folder");
                        return;
                    }

                    // The Outbox is recognised by comparing display names, not by folder identity.
                    string outboxName = CurrentInstance.OutlookApp.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderOutbox).Name;
                    if (folderName.Equals(outboxName))
                    {
                        Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "Skipped player in Outbox folder.");
                        return;
                    }

                    // An empty folder hides the player and arms lastFolderWasEmpty, so the first
                    // mail selected after returning to a non-empty folder always rebuilds the
                    // player.
                    if (IsFolderEmpty(folder.Inner))
                    {
                        Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "current folder <" + folderName + "> is empty");
                        // Setting this flag forces the next single mail selection to refresh the
                        // player even if its EntryID is unchanged.
                        lastFolderWasEmpty = true;
                        DisplayVoicemailPlayerForm(explorer, null, false);
                        return;
                    }

                    using (DisposableCom<Selection> selection = new DisposableCom<Selection>(explorer.Selection))
                    {
                        if (selection.Unassigned)
                        {
                            Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "No item selected");
                            return;
                        }

                        // Selecting several items, for example three mails, does not rebuild the
                        // player. It is shown once if the form's IsFirstItemVoicemail flag is set
                        // and hidden on later multi-selections.
                        if (selection.Inner.Count != 1)
                        {
                            Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "Selection contains more that 1 item, skipping");
                            // GetForm returns null when no player exists for this explorer, and
                            // then nothing is changed.
                            VoicemailPlayerForm form = adxOlFormsCollectionItem.GetForm(explorer) as VoicemailPlayerForm;
                            if (form == null)
                            {
                                return;
                            }

                            // Clearing the remembered EntryID makes the next single selection
                            // redisplay the player, even when it is the same mail.
                            selectedMailItemEntryId = null;
                            // IsFirstItemVoicemail lets the form be shown once, on its first
                            // multi-selection, and then resets.
                            if (form.IsFirstItemVoicemail)
                            {
                                form.IsFirstItemVoicemail = false;
                                form.ShowForm();
                            }
                            else
                            {
                                form.HideForm();
                            }

                            return;
                        }

                        using (DisposableCom<object> item = new DisposableCom<object>(selection.Inner[1]))
                        {
                            // MailItem is tested rather than _MailItem, so items such as meeting
                            // requests or reports fail this check and hide the player.
                            MailItem mailItem = item.Inner as MailItem;
                            if (mailItem == null)
                            {
                                Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "selection[1] is not a MailItem: " + ComTypeInformation.GetTypeName(item.Inner));
                                // Remembering that a non-mail was selected forces a refresh when a
                                // mail is selected again.
                                lastSelectionWasMailItem = false;
                                DisplayVoicemailPlayerForm(explorer, null, false);
                                return;
                            }

                            // The result is computed once and used twice: to connect the event
                            // sink and to choose between showing and hiding below.
                            bool containsVoicemail = IsMailItemContainingVoicemail(mailItem);
                            if (containsVoicemail)
                            {
                                // canConnect has to be refreshed before connecting, because the
                                // inspector handler is gated on it.
                                CanConnectToMailItem();
                                ConnectToSelectedItem(explorer);
                            }

                            // The player is only rebuilt when the mail changed or one of the state
                            // flags calls for a refresh. Reselecting the same mail leaves playback
                            // untouched.
                            if (string.IsNullOrWhiteSpace(selectedMailItemEntryId) || !mailItem.EntryID.Equals(selectedMailItemEntryId) || lastFolderWasEmpty || !lastSelectionWasMailItem || lastExplorerFormWasNull)
                            {
                                // The three state flags and the remembered EntryID are updated
                                // before the player is shown or hidden, so the next event compares
                                // against this mail.
                                lastSelectionWasMailItem = true;
                                lastFolderWasEmpty = false;
                                selectedMailItemEntryId = mailItem.EntryID;
                                if (containsVoicemail)
                                {
                                    // IsMailItemContainingVoicemail has already checked for at
                                    // least one attachment, so index 1, the first attachment,
                                    // exists. Both wrappers are disposed as soon as the form has
                                    // been given the attachment.
                                    using (DisposableCom<Attachments> attachments = new DisposableCom<Attachments>(mailItem.Attachments))
                                    using (DisposableCom<Attachment> attachment = new DisposableCom<Attachment>(attachments.Inner[1]))
                                    {
                                        DisplayVoicemailPlayerForm(explorer, attachment.Inner, true);
                                    }
                                }
                                else
                                {
                                    Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "No voicemail here, so hiding the voicemail player.");
                                    DisplayVoicemailPlayerForm(explorer, null, false);
                                }
                            }
                        }
                    }
                }
            }
            catch (COMException ex)
            {
                // Both catch blocks only log, so no exception from this selection check reaches
                // the Outlook event that called it.
                Log.TraceException(ex);
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }

            Log.TraceVerbose(nameof(CheckMailItemForVoiceMailFile), "done");
        }

        /// <summary>
        /// canConnect is true only while at least one explorer is open. If Explorers cannot be
        /// read, it keeps its previous value.
        /// </summary>
        private void CanConnectToMailItem()
        {
            Log.TraceVerbose(nameof(CanConnectToMailItem), "()");
            try
            {
                // OutlookApp?.Explorers yields null when the host is not Outlook. The wrapper then
                // reports Unassigned and canConnect becomes false.
                using (DisposableCom<_Explorers> explorers = new DisposableCom<_Explorers>(CurrentInstance.OutlookApp?.Explorers))
                {
                    // For example, with two explorer windows open canConnect is true, and after
                    // the last one closes it becomes false.
                    canConnect = !explorers.Unassigned && explorers.Inner.Count > 0;
                }
            }
            catch (COMException ex)
            {
                Log.TraceException(ex);
            }
            catch (Exception ex)
            {
                Log.TraceExceptionVerbose(ex);
            }

            Log.TraceVerbose(nameof(CanConnectToMailItem), $"done: canConnect={canConnect}");
        }

        /// <summary>
        /// Refreshes the player only when it exists and is visible for this explorer, so that it
        /// lays out again against the reading pane.
        /// </summary>
        private void RefreshExplorerForm(object explorer)
        {
            // Each guard returns without work: a null explorer (such as the one ADXReadingPaneMove
            // gets when no explorer is active), components not yet built, or no player instance
            // created yet.
            if (explorer == null || adxOlFormsCollectionItem == null || adxOlFormsCollectionItem.FormInstanceCount < 1)
            {
                return;
            }

            ADXOlForm form = adxOlFormsCollectionItem.GetForm(explorer);
            if (form != null && form.Visible)
            {
                // Hidden forms are not refreshed, so the refresh never makes a hidden player
                // visible.
                form.Refresh();
            }
        }

        #endregion

        #region Voicemail Player Events

        // Ctor events mapped to the Voicemail Player
        private void VoicemailPlayer_AddinInitialize(object sender, System.EventArgs e)
        {
            // just in term that the plugin was started while not showing "XY audio message is starting" windows
            CommonPlayerController.CurrentInstance.InitializeAudioDeviceConfiguration();
        }

        // Items events mapped to the Voicemail Player

        // full handler replacement make sure that our form will not be shown while opening the selected mail item
        // default handler ADXOutlookEvents_ExplorerFolderSwitch
        private void VoicemailPlayer_ExplorerFolderSwitch(object explorer)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerFolderSwitch));
            // The object overload is used because Outlook passes the explorer untyped.
            // Non-explorer arguments are ignored there.
            CheckMailItemForVoiceMailFile(explorer);
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerFolderSwitch) + " Done");
        }

        // full handler replacement: just stop the voice mail, not good looking otherwise
        // default handler ADXOutlookEvents_ExplorerClose
        private void VoicemailPlayer_ExplorerClose()
        {
            Log.TraceVerbose("AdxOutlookEvents_ExplorerClose");
            // Closing an explorer only recomputes canConnect. When the count is zero at this
            // point, InspectorActivate stops handling the player.
            CanConnectToMailItem();
            Log.TraceVerbose("AdxOutlookEvents_ExplorerClose Done");
        }

        // full handler replacement: just stop the voice mail, not good looking otherwise
        // default handler ADXOutlookEvents_InspectorActivate
        private void VoicemailPlayer_InspectorActivate(object inspector)
        {
            // Nothing is done while no explorer is open, as recorded by CanConnectToMailItem.
            if (!this.canConnect)
            {
                // canConnect starts true and changes only in CanConnectToMailItem, which runs on
                // explorer close and before connecting to a voicemail selection.
                return;
            }

            try
            {
                _Inspector currentInspector = inspector as _Inspector;
                if (currentInspector == null)
                {
                    return;
                }

                // Returns when this inspector has no player form, for example because
                // VoicemailPlayer_ADXBeforeFormInstanceCreate cancelled its creation for a
                // non-voicemail mail.
                VoicemailPlayerForm vmpf = adxOlFormsCollectionItem.GetForm(currentInspector) as VoicemailPlayerForm;
                if (vmpf == null)
                {
                    return;
                }

                using (DisposableCom<object> item = new DisposableCom<object>(currentInspector.CurrentItem))
                {
                    // The pattern test both casts the item and returns early for appointments,
                    // contacts and other non-mail items.
                    if (!(item.Inner is _MailItem mailItem))
                    {
                        return;
                    }

                    // With the inspector option off, the player is always hidden, even for
                    // voicemail mails.
                    if (IsVoicemailPlayerInInspectorUsed())
                    {
                        if (IsMailItemContainingVoicemail(mailItem))
                        {
                            Log.TraceVerbose(nameof(VoicemailPlayer_InspectorActivate), "Connecting outlookItemEvents");
                            // The sink is connected before the form is shown, the same order that
                            // the explorer path uses.
                            outlookItemEvents.ConnectTo(mailItem, true);
                            vmpf.ShowForm();
                        }
                        else
                        {
                            vmpf.HideForm();
                        }
                    }
                    else
                    {
                        vmpf.HideForm();
                    }
                }
            }
            catch (InvalidComObjectException ex)
            {
                // InvalidComObjectException is raised when a COM wrapper has already been
                // separated from its object. It is logged at verbose level only, and the player is
                // left as it was.
                Log.TraceExceptionVerbose(ex);
            }
        }

        private void VoicemailPlayer_ItemSend(object sender, ADXOlItemSendEventArgs e)
        {
            Log.TraceVerbose(nameof(this.VoicemailPlayer_ItemSend), "Disconnecting outlookItemEvents");

            // Sending an item detaches the sink from the mail item, as closing an inspector does.
            this.outlookItemEvents?.RemoveConnection();

            Log.TraceVerbose(nameof(this.VoicemailPlayer_ItemSend), "Done");
        }

        // ADXBeforeFormInstanceCreate
        private void VoicemailPlayer_ADXBeforeFormInstanceCreate(object sender, BeforeFormInstanceCreateEventArgs args)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_ADXBeforeFormInstanceCreate), "()");
            try
            {
                // For explorer forms nothing is cancelled. The handler only notes whether playback
                // came from outside the explorer player.
                _Inspector _currentInspector = args.InspectorObj as _Inspector;
                // A null InspectorObj means the form is being created for an explorer rather than
                // an inspector.
                if (_currentInspector == null)
                {
                    // ActiveExplorerForm takes and releases its own explorer reference.
                    VoicemailPlayerForm activeExplorerForm = ActiveExplorerForm;
                    // No active player form, or one with no file loaded while not waiting for the
                    // first item, marks the explorer form as stale. The next selection then
                    // redisplays the player.
                    if (activeExplorerForm == null || (string.IsNullOrWhiteSpace(activeExplorerForm.VoicemailFileName) && !IsFirstMailItem))
                    {
                        // Voicemail was played from a Message-Notification
                        lastExplorerFormWasNull = true;
                    }

                    return;
                }

                // CurrentItem may not be a mail. The as-cast then gives null, and
                // IsMailItemContainingVoicemail returns false for null, which cancels creation.
                using (DisposableCom<object> item = new DisposableCom<object>(_currentInspector.CurrentItem))
                {
                    // In an inspector the form is only created for voicemail mails. Any other item
                    // cancels creation, and so does an invalid COM object.
                    if (!IsMailItemContainingVoicemail(item.Inner as _MailItem))
                    {
                        Log.TraceVerbose(nameof(VoicemailPlayer_ADXBeforeFormInstanceCreate), "args.Cancel = true");
                        args.Cancel = true;
                    }
                }
            }
            catch (InvalidComObjectException ex)
            {
                Log.TraceExceptionVerbose(ex);
                // A wrapper that is no longer valid also cancels creation, so no player appears
                // for an inspector whose item could not be checked.
                args.Cancel = true;
            }

            Log.TraceVerbose(nameof(VoicemailPlayer_ADXBeforeFormInstanceCreate), "Done");
        }

        // ADXReadingPaneHide
        private void VoicemailPlayer_ADXReadingPaneHide(object sender, ReadingPaneHideEventArgs args)
        {
            // Only a trace is written. The player is not hidden or refreshed when the reading pane
            // hides.
            Log.TraceVerbose(nameof(VoicemailPlayer_ADXReadingPaneHide) + " called");
        }

        // ADXReadingPaneMove
        private void VoicemailPlayer_ADXReadingPaneMove(object sender, ReadingPaneMoveEventArgs args)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_ADXReadingPaneMove));
            using (DisposableCom<Explorer> explorer = new DisposableCom<Explorer>(CurrentInstance.OutlookApp.ActiveExplorer()))
            {
                // RefreshExplorerForm returns at once for a null explorer, so no active explorer
                // means nothing happens.
                RefreshExplorerForm(explorer.Inner);
            }

            Log.TraceVerbose(nameof(VoicemailPlayer_ADXReadingPaneMove) + " Done");
        }

        // ADXReadingPaneShow
        private void VoicemailPlayer_ADXReadingPaneShow(object sender, ReadingPaneShowEventArgs args)
        {
            // The trace names the forms-manager handler that forwards to this method, not this
            // method itself.
            Log.TraceVerbose(nameof(adxOlFormsManager_ADXReadingPaneShow));
            using (DisposableCom<Explorer> explorer = new DisposableCom<Explorer>(CurrentInstance.OutlookApp.ActiveExplorer()))
            {
                // Both the selection check and the refresh are repeated when the reading pane
                // appears, because the player may not match the item shown there.
                CheckMailItemForVoiceMailFile((_Explorer)explorer.Inner);
                RefreshExplorerForm(explorer.Inner);
            }

            Log.TraceVerbose(nameof(adxOlFormsManager_ADXReadingPaneShow) + " Done");
        }

        // full handler replacement
        // defaul handler ADXOutlookEvents_NewInspector
        private void VoicemailPlayer_NewInspector(object inspector)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_NewInspector));
            // Only stores the new inspector. The player is handled in InspectorActivate.
            this.NewInspector = inspector as Microsoft.Office.Interop.Outlook._Inspector;

            Log.TraceVerbose(nameof(VoicemailPlayer_NewInspector) + " Done");
        }

        // full handler replacement: just stop the voice mail, not good looking otherwise
        // defaul handler ADXOutlookEvents_InspectorClose
        private void VoicemailPlayer_InspectorClose()
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_InspectorClose), "Disconnecting outlookItemEvents");

            // Closing any inspector disconnects the single shared sink, even one that was
            // connected from the explorer selection.
            this.outlookItemEvents?.RemoveConnection();

            Log.TraceVerbose(nameof(VoicemailPlayer_InspectorClose), "Done");
        }

        // full handler replacement: default handler ADXOutlookEvents_ExplorerActivate
        private void VoicemailPlayer_ExplorerActivate(object explorer)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerActivate));
            // Activating an explorer re-runs the full selection check, so switching back to a
            // window refreshes its player for the current selection.
            CheckMailItemForVoiceMailFile(explorer);
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerActivate) + " Done");
        }

        // full handler replacement
        // default handler ADXOutlookEvents_ExplorerSelectionChange
        private void VoicemailPlayer_ExplorerSelectionChange(object explorer)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerSelectionChange));
            // Each selection change goes through the same check, and the EntryID comparison there
            // keeps reselection of the same mail from restarting playback.
            CheckMailItemForVoiceMailFile(explorer);
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerSelectionChange) + " Done");
        }

        // full handler replacement: default handler = ADXOutlookEvents_ExplorerViewSwitch
        private void VoicemailPlayer_ExplorerViewSwitch(object explorer)
        {
            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerViewSwitch));

            // On ViewSwitch the voicemail player overlaps the Reading Pane unless the player is refreshed.
            CheckMailItemForVoiceMailFile(explorer);
            // The refresh runs after the check, so it applies to whatever visibility the check has
            // just set.
            RefreshExplorerForm(explorer);

            Log.TraceVerbose(nameof(VoicemailPlayer_ExplorerViewSwitch) + " Done");
        }

        #endregion

        #region Addin Express Events

        private void adxRibbonExplorerButtonInitiateCall_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            // The IRibbonControl argument is dropped. In InitializeComponent this is wired to the
            // mail, calendar, contacts, tasks, task, journals and ribbon context-menu buttons.
            PhoneDialerRibbonExplorerButtonInitiateCall_OnClick(sender, pressed);
        }

        private void adxRibbonInspectorButtonInitiateCall_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            // Wired in InitializeComponent to the read-message, appointment, contact and journal
            // buttons, which take their item from the active inspector.
            PhoneDialerRibbonInspectorButtonInitiateCall_OnClick(sender, pressed);
        }

        private void adxCommandBarButtonInitiateCall_Click(object sender)
        {
            // The explorer command bar button goes through this path, which also ends in the
            // explorer click handler.
            PhoneDialerCommandBarButtonInitiateCall_Click(sender);
        }

        private void adxCommandButtonInitiateCall_Click(object sender)
        {
            // The classic context-menu button, shown for mail, appointment, contact, task and
            // journal items in explorers, goes through this path.
            PhoneDialerCommandButtonInitiateCall_Click(sender);
        }

        private void adxOutlookEvents_Quit(object sender, EventArgs e)
        {
            Log.TraceInfo(nameof(adxOutlookEvents_Quit), "()");
            // Quit runs the same shutdown as AddinBeginShutdown, so that work can run twice when
            // both events fire.
            AddinModule_AddinBeginShutdown(sender, e);
            Log.TraceInfo(nameof(adxOutlookEvents_Quit), "Done");
        }

        private void adxOlFormsManager_ADXBeforeFormInstanceCreate(object sender, BeforeFormInstanceCreateEventArgs args)
        {
            // Forwards unchanged. Setting args.Cancel in the called handler is what stops the
            // forms manager from creating a form.
            VoicemailPlayer_ADXBeforeFormInstanceCreate(sender, args);
        }

        private void adxOlFormsManager_ADXReadingPaneHide(object sender, ReadingPaneHideEventArgs args)
        {
            VoicemailPlayer_ADXReadingPaneHide(sender, args);
        }

        private void adxOlFormsManager_ADXReadingPaneMove(object sender, ReadingPaneMoveEventArgs args)
        {
            VoicemailPlayer_ADXReadingPaneMove(sender, args);
        }

        private void adxOlFormsManager_ADXReadingPaneShow(object sender, ReadingPaneShowEventArgs args)
        {
            VoicemailPlayer_ADXReadingPaneShow(sender, args);
        }

        private void adxOlFormsManager_ADXFolderSwitch(object sender, FolderSwitchEventArgs args)
        {
            Log.TraceInfo(nameof(adxOlFormsManager_ADXFolderSwitch), "()");
            // The forms manager is told not to show the form on folder switch.
            // CheckMailItemForVoiceMailFile decides visibility instead.
            if (args != null)
            {
                // Without this, the forms manager could show the player as soon as a mail folder
                // opens, before the selection has been checked.
                args.ShowForm = false;
            }
            Log.TraceInfo(nameof(adxOlFormsManager_ADXFolderSwitch), "Done");
        }

        private void adxOutlookEvents_ItemSend(object sender, ADXOlItemSendEventArgs e)
        {
            // Forwards the send event so that the item event sink is disconnected.
            VoicemailPlayer_ItemSend(sender, e);
        }

        private void adxOutlookEvents_NewInspector(object sender, object inspector, string folderName)
        {
            // The folder name from the event is not used.
            VoicemailPlayer_NewInspector(inspector);
        }

        private void adxOutlookEvents_InspectorActivate(object sender, object inspector, string folderName)
        {
            // Forwards the untyped inspector. The player logic runs in
            // VoicemailPlayer_InspectorActivate.
            VoicemailPlayer_InspectorActivate(inspector);
        }

        private void adxOutlookEvents_InspectorClose(object sender, object inspector, string folderName)
        {
            VoicemailPlayer_InspectorClose();
        }

        private void adxOutlookEvents_ExplorerActivate(object sender, object explorer)
        {
            VoicemailPlayer_ExplorerActivate(explorer);
        }

        private void adxOutlookEvents_ExplorerFolderSwitch(object sender, object explorer)
        {
            VoicemailPlayer_ExplorerFolderSwitch(explorer);
        }

        private void adxOutlookEvents_ExplorerClose(object sender, object explorer)
        {
            // The explorer argument is dropped, because closing only recomputes whether any
            // explorer remains.
            VoicemailPlayer_ExplorerClose();
        }

        private void adxOutlookEvents_ExplorerViewSwitch(object sender, object explorer)
        {
            VoicemailPlayer_ExplorerViewSwitch(explorer);
        }

        private void adxOutlookEvents_ExplorerSelectionChange(object sender, object explorer)
        {
            // Selection changes are the most frequent route into CheckMailItemForVoiceMailFile.
            VoicemailPlayer_ExplorerSelectionChange(explorer);
        }

        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            // UseForRibbon is settled first, then the shared player controller sets up its audio
            // device configuration.
            this.InitializeUseForRibbon();
            VoicemailPlayer_AddinInitialize(sender, e);
        }

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // StartupComplete is the point where the delete worker and the item event sink are
            // created.
            this.VoicemailPlayerStartupComplete();
        }

        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            // Both this event and Quit lead to VoicemailPlayerBeginShutdown.
            this.VoicemailPlayerBeginShutdown();
        }

        private void AddinModule_OnRibbonBeforeLoad(object sender, ADXRibbonBeforeLoadEventArgs e)
        {
            // Every control bound to getVisible_Callback gets a fixed visible="true" in its place,
            // so those controls always show and the callback is never asked.
            Log.TraceInfo(nameof(AddinModule_OnRibbonBeforeLoad), "Replacing Ribbon XML markup");
            // re-enable hidden ribbon elements
            e.Xml = e.Xml.Replace("getVisible=\"getVisible_Callback\"", "visible=\"true\"");
            // The replacement is an exact text match, so markup that writes the attribute with
            // other spacing or quoting keeps its callback.
            Log.TraceInfo(nameof(AddinModule_OnRibbonBeforeLoad), "Done");
        }

        /// <summary>
        /// Holds the last inspector seen by VoicemailPlayer_NewInspector, or null when that
        /// argument was not an _Inspector.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Inspector NewInspector { get; set; }

        #endregion //Addin Express Events

        #endregion

        #region Private Functions

        /// <summary>
        /// Switches the culture before DoComponentInitialization so InitializeComponent reads
        /// captions and resources in Office's UI language.
        /// </summary>
        protected override void OnHostApplicationInitialized()
        {
            // The base class runs first, so HostApplication, and with it OutlookApp, is available
            // for the checks below.
            base.OnHostApplicationInitialized();
            if (OutlookApp != null)
            {
                // In the Outlook process this is the only route to DoComponentInitialization,
                // because the constructor skips it there.
                SwitchLanguage(GetLanguageID(OutlookApp));
            }
        }

        /// <summary>
        /// Reads the Office UI language through late binding. It returns 0 when LanguageSettings is
        /// missing or the read throws.
        /// </summary>
        private int GetLanguageID(object app)
        {
            // The dynamic cast lets the LanguageSettings property be read through late binding
            // without a typed reference to the host application.
            dynamic languageSettings = ((dynamic)app).LanguageSettings;
            if (languageSettings == null)
            {
                return 0;
            }

            try
            {
                // LanguageID is an indexed COM property. msoLanguageIDUI selects the Office user
                // interface language, returned as a Windows LCID, for example 1033 for English
                // (United States).
                return (int)languageSettings.LanguageID[MsoAppLanguageID.msoLanguageIDUI];
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
            finally
            {
                // Releases the LanguageSettings RCW on both the success and the failure path.
                MultiTool.ReleaseComObject(languageSettings);
            }

            // Reached only after the read threw. The 0 is passed on to SwitchLanguage unchanged.
            return 0;
        }

        /// <summary>
        /// The culture has to be set before DoComponentInitialization, because InitializeComponent
        /// loads resources for the current UI culture.
        /// </summary>
        private void SwitchLanguage(int officeLanguageId)
        {
            Log.TraceInfo($"Switching CurrentThread's Language to LanguageId={officeLanguageId}");
            // Both cultures are set: CurrentCulture affects formatting and CurrentUICulture
            // chooses which localized resources load.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(officeLanguageId);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(officeLanguageId);
            Log.TraceInfo("CurrentThread's UI Language is " + Thread.CurrentThread.CurrentUICulture.Name + " now");
            // The components are built right after the switch, so ribbon captions and form
            // resources are read in the new UI culture.
            DoComponentInitialization();
        }

        /// <summary>
        /// This runs once per host, either from the constructor or after the language switch. It
        /// builds the components, reads the registration mode, logs version info, sets icons and
        /// loads the options.
        /// </summary>
        private void DoComponentInitialization()
        {
            // InitializeComponent must come first: it creates the image lists and buttons that
            // InitializePhoneDialerIcons fills, and it sets RegisterForAllUsers to true, which the
            // next line then overwrites.
            InitializeComponent();
            // The value of the PerUserAddInRegistration registry entry is stored as it is in
            // RegisterForAllUsers, and any failure to read it gives false.
            RegisterForAllUsers = IsAddInRegistrationPerUser();
            // TraceInfos runs after any culture switch, so the logged culture is the one in effect
            // for this add-in.
            TraceInfos();
            InitializePhoneDialerIcons();
            // Loading settings last means Options is set before AddinStartupComplete creates the
            // delete worker from it.
            LoadSettings();
        }

        private bool IsAddInRegistrationPerUser()
        {
            Log.TraceInfo(nameof(IsAddInRegistrationPerUser), "()");
            try
            {
                // The OEM name comes from the shared settings section, with "Velvodex" as the
                // fallback. It becomes part of the HKLM key path under Software.
                string oemName = (ConfigurationManager.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings") as ClientSettingsSection)?.Settings?.Get("OEMName")?.Value?.ValueXml?.InnerText ?? "Velvodex";
                // For an OEM name of "Acme" the key opened is
                // HKLM\Software\$Acme\...\CurrentVersion\Options. OpenSubKey opens the key
                // read-only and returns null when it does not exist.
                RegistryKey optionsKey = Registry.LocalMachine.OpenSubKey("Software\\$" + oemName + "\\VelvodexIt!\\CurrentVersion\\Options");
                if (optionsKey == null)
                {
                    return false;
                }

                // If the value is present but not stored as a bool, the cast throws. The catch
                // below then makes the method return false.
                bool perUserRegistration = (bool)optionsKey.GetValue("PerUserAddInRegistration", false);
                Log.TraceInfo(nameof(IsAddInRegistrationPerUser), $"() {perUserRegistration}");
                return perUserRegistration;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }

            Log.TraceInfo(nameof(IsAddInRegistrationPerUser), "() return false");
            return false;
        }

        private void InitializePhoneDialerIcons()
        {
            try
            {
                // HostMajorVersion 15 is Outlook 2013, so 2013 and newer get the newer icon set
                // and older hosts get the 2007 icons.
                bool isOutlook2013OrNewer = HostMajorVersion >= 15;
                // Exactly one image goes into each list, so index 0 is the only valid image index.
                imageList16x16.Images.Add(isOutlook2013OrNewer ? MultiTool.SmallApplicationIcon : MultiTool.SmallApplicationIcon2007);
                imageList32x32.Images.Add(isOutlook2013OrNewer ? MultiTool.ApplicationIcon : MultiTool.ApplicationIcon2007);
                // Each button uses index 0, the only image added to its list above, so the Add
                // calls must come before these assignments.
                adxRibbonButtonInitiateCallOnCalendar.Image = 0;
                adxRibbonButtonInitiateCallOnContextMenu.Image = 0;
                adxRibbonButtonInitiateCallOnMail.Image = 0;
                adxRibbonButtonInitiateCallOnTabAppointment.Image = 0;
                adxRibbonButtonInitiateCallOnTabContact.Image = 0;
                adxRibbonButtonInitiateCallOnTabContacts.Image = 0;
                adxRibbonButtonInitiateCallOnTabReadMessage.Image = 0;
                adxRibbonButtonInitiateCallOnTabTask.Image = 0;
                adxRibbonButtonInitiateCallOnTabTasks.Image = 0;
                adxRibbonButtonInitiateCallOnTabJournal.Image = 0;
                adxRibbonButtonInitiateCallOnTabJournals.Image = 0;
                adxCommandBarButtonInitiateCall.Image = 0;
                adxContextMenuButtonInitiateCall.Image = 0;
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
        }

        private void InitializeUseForRibbon()
        {
            try
            {
                // HostMajorVersion comes from the Add-in Express base and holds the Outlook major
                // version number.
                Log.TraceInfo(nameof(InitializeUseForRibbon), $"HostMajorVersion is {HostMajorVersion} and UseForRibbon now is: CommandBar: {adxOlExplorerCommandBar.UseForRibbon}, ContextMenu: {adxContextMenu.UseForRibbon}");
                // The command bar and context menu stay in use for the ribbon only on major
                // version 12. Every other version turns UseForRibbon off.
                if (HostMajorVersion != 12)
                {
                    Log.TraceInfo(nameof(InitializeUseForRibbon), "Setting UseForRibbon to false, as it is not Outlook 2007");
                    // Turning UseForRibbon off keeps the classic command bar and context menu from
                    // also appearing in ribbon-based Outlook versions, where the ribbon buttons
                    // take their place.
                    adxOlExplorerCommandBar.UseForRibbon = false;
                    adxContextMenu.UseForRibbon = false;
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
        }

        private static void TraceInfos()
        {
            try
            {
                // The executing assembly is this add-in's DLL, so the log records which build
                // Outlook loaded.
                var assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                Log.Trace($"ProductVersion: {fileVersion.ProductVersion}");
                Log.Trace($"Assembly Name: {assemblyName.Name}");
                Log.Trace($"Assembly Version: {assemblyName.Version}");
                Log.Trace($"Assembly Location: {assembly.Location}");
                // Application.CurrentCulture reflects the current thread's culture, so after
                // SwitchLanguage this shows the Office language.
                Log.Trace($"Culture Name: {Application.CurrentCulture.Name}");

            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The event sink is disposed even when disposing is false, and the field is cleared so
            // a later call does nothing.
            if (disposing && (components != null))
            {
                // components owns the image lists, ribbon controls, event sources and forms
                // manager created in InitializeComponent, so disposing it releases all of them.
                components.Dispose();
            }
            // The sink is disposed on every call and the field cleared, so the shutdown handlers'
            // null-conditional calls do nothing afterwards.
            this.outlookItemEvents?.Dispose();
            this.outlookItemEvents = null;
            // The base Dispose runs last, after this class's own resources have been released.
            base.Dispose(disposing);
        }

        #endregion

        #region Add-in Express automatic code

        //Required by Add-in Express - do not modify
        //the methods within this region

        private OutlookItemEventsClass outlookItemEvents;

        /// <summary>
        /// Created in VoicemailPlayerStartupComplete from the voicemail deleting options. This
        /// class does not read it again afterwards.
        /// </summary>
        private DeleteWorker deleteWorker;

        /// <summary>
        /// Set when an empty mail folder is shown and cleared when a mail is loaded into the
        /// player, forcing one refresh in between.
        /// </summary>
        private bool lastFolderWasEmpty;

        /// <summary>
        /// Starts empty and is set to null after a multi-selection. CheckMailItemForVoiceMailFile
        /// uses IsNullOrWhiteSpace, so both states force the next single mail to load.
        /// </summary>
        private string selectedMailItemEntryId = string.Empty;

        /// <summary>
        /// This is the literal value of the canonical-number header when the caller's number is
        /// unknown.
        /// </summary>
        private const string UnknownNumberXHeader = "<unknown number>";

        /// <summary>
        /// This starts as true so that inspectors work before any explorer event has updated the
        /// flag.
        /// </summary>
        private bool canConnect = true;

        /// <summary>
        /// This starts as true so that the first mail selection is not forced to refresh by this
        /// flag.
        /// </summary>
        private bool lastSelectionWasMailItem = true;

        /// <summary>
        /// Set by VoicemailPlayer_ADXBeforeFormInstanceCreate when the explorer player is missing
        /// or has no file, and cleared by DisplayVoicemailPlayerForm once a form is shown, so the
        /// next selection reloads the player.
        /// </summary>
        private bool lastExplorerFormWasNull;

        /// <summary>
        /// Assigned by InitializeComponent, or earlier by GetContainer, and disposed in Dispose
        /// when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds every ribbon tab, group and button, the classic command bars, the Outlook event
        /// source and the forms manager, and subscribes every handler in this class. Captions come
        /// from Properties.Resources through GetString while this runs, so they follow the UI
        /// culture in effect at that moment.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.imageList16x16 = new System.Windows.Forms.ImageList(this.components);
            this.imageList32x32 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonTabMail = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupMail = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnMail = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabCalendar = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupCalendar = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnCalendar = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabContacts = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupContacts = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabContacts = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabTasks = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupTasks = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabTasks = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabReadMessage = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupReadMessage = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabReadMessage = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabAppointment = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupAppointment = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabAppointment = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabContact = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupContact = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabContact = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabTask = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupTask = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabTask = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonContextMenuInitiateCall = new AddinExpress.MSO.ADXRibbonContextMenu(this.components);
            this.adxRibbonMenuSeparator = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.adxRibbonButtonInitiateCallOnContextMenu = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxOlExplorerCommandBar = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.adxCommandBarButtonInitiateCall = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxContextMenu = new AddinExpress.MSO.ADXContextMenu(this.components);
            this.adxContextMenuButtonInitiateCall = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.adxRibbonTabJournal = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupJournal = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabJournal = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabJournals = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupJournals = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonButtonInitiateCallOnTabJournals = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxOlFormsManager = new AddinExpress.OL.ADXOlFormsManager(this.components);
            this.adxOlFormsCollectionItem = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
            // 
            // imageList16x16
            // 
            this.imageList16x16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList16x16, "imageList16x16");
            this.imageList16x16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList32x32
            // 
            this.imageList32x32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList32x32, "imageList32x32");
            this.imageList32x32.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // adxRibbonTabMail
            // 
            resources.ApplyResources(this.adxRibbonTabMail, "adxRibbonTabMail");
            this.adxRibbonTabMail.Controls.Add(this.adxRibbonGroupMail);
            this.adxRibbonTabMail.Id = "adxRibbonTab_caa33446b2394377a08a5b4304db8530";
            this.adxRibbonTabMail.IdMso = "TabMail";
            this.adxRibbonTabMail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonTabMail.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabMail.Caption");
            // 
            // adxRibbonGroupMail
            // 
            resources.ApplyResources(this.adxRibbonGroupMail, "adxRibbonGroupMail");
            this.adxRibbonGroupMail.Controls.Add(this.adxRibbonButtonInitiateCallOnMail);
            this.adxRibbonGroupMail.Id = "adxRibbonGroup_5b9d2479bd3c4ab5abf63adf309b83d3";
            this.adxRibbonGroupMail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupMail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonGroupMail.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupMail.Caption");
            // 
            // adxRibbonButtonInitiateCallOnMail
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnMail, "adxRibbonButtonInitiateCallOnMail");
            this.adxRibbonButtonInitiateCallOnMail.Id = "adxRibbonButton_7bc90671f6c54f5cbf43aa434e39e07a";
            this.adxRibbonButtonInitiateCallOnMail.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnMail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnMail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonInitiateCallOnMail.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnMail.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnMail.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnMail.Caption");
            this.adxRibbonButtonInitiateCallOnMail.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnMail.ScreenTip");
            this.adxRibbonButtonInitiateCallOnMail.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnMail.SuperTip");
            // 
            // adxRibbonTabCalendar
            // 
            resources.ApplyResources(this.adxRibbonTabCalendar, "adxRibbonTabCalendar");
            this.adxRibbonTabCalendar.Controls.Add(this.adxRibbonGroupCalendar);
            this.adxRibbonTabCalendar.Id = "adxRibbonTab_ba2a33c7abce46be95299cc0c94677f9";
            this.adxRibbonTabCalendar.IdMso = "TabCalendar";
            this.adxRibbonTabCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonTabCalendar.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabCalendar.Caption");
            // 
            // adxRibbonGroupCalendar
            // 
            resources.ApplyResources(this.adxRibbonGroupCalendar, "adxRibbonGroupCalendar");
            this.adxRibbonGroupCalendar.Controls.Add(this.adxRibbonButtonInitiateCallOnCalendar);
            this.adxRibbonGroupCalendar.Id = "adxRibbonGroup_e740826bea3d4d678251efa497485c56";
            this.adxRibbonGroupCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonGroupCalendar.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupCalendar.Caption");
            // 
            // adxRibbonButtonInitiateCallOnCalendar
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnCalendar, "adxRibbonButtonInitiateCallOnCalendar");
            this.adxRibbonButtonInitiateCallOnCalendar.Id = "adxRibbonButton_03e01e3416054b55a1294b3adc7cdd9b";
            this.adxRibbonButtonInitiateCallOnCalendar.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonInitiateCallOnCalendar.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnCalendar.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnCalendar.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnCalendar.Caption");
            this.adxRibbonButtonInitiateCallOnCalendar.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnCalendar.ScreenTip");
            this.adxRibbonButtonInitiateCallOnCalendar.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnCalendar.SuperTip");
            // 
            // adxRibbonTabContacts
            // 
            resources.ApplyResources(this.adxRibbonTabContacts, "adxRibbonTabContacts");
            this.adxRibbonTabContacts.Controls.Add(this.adxRibbonGroupContacts);
            this.adxRibbonTabContacts.Id = "adxRibbonTab_e0e4c88eaaec46518e7bdf370ad10f0c";
            this.adxRibbonTabContacts.IdMso = "TabContacts";
            this.adxRibbonTabContacts.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonTabContacts.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabContacts.Caption");
            // 
            // adxRibbonGroupContacts
            // 
            resources.ApplyResources(this.adxRibbonGroupContacts, "adxRibbonGroupContacts");
            this.adxRibbonGroupContacts.Controls.Add(this.adxRibbonButtonInitiateCallOnTabContacts);
            this.adxRibbonGroupContacts.Id = "adxRibbonGroup_9b2293032e504aa093501f5ebadfc6fe";
            this.adxRibbonGroupContacts.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupContacts.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonGroupContacts.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupContacts.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabContacts
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabContacts, "adxRibbonButtonInitiateCallOnTabContacts");
            this.adxRibbonButtonInitiateCallOnTabContacts.Id = "adxRibbonButton_2182e8f3611641d0b2a2d152cfe687a7";
            this.adxRibbonButtonInitiateCallOnTabContacts.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabContacts.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabContacts.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonInitiateCallOnTabContacts.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabContacts.ToggleButton = true;
            this.adxRibbonButtonInitiateCallOnTabContacts.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabContacts.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabContacts.Caption");
            this.adxRibbonButtonInitiateCallOnTabContacts.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabContacts.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabContacts.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabContacts.SuperTip");
            // 
            // adxRibbonTabTasks
            // 
            resources.ApplyResources(this.adxRibbonTabTasks, "adxRibbonTabTasks");
            this.adxRibbonTabTasks.Controls.Add(this.adxRibbonGroupTasks);
            this.adxRibbonTabTasks.Id = "adxRibbonTab_a0a6af8e0c0b48b6baf61e4ca2ac50f8";
            this.adxRibbonTabTasks.IdMso = "TabTasks";
            this.adxRibbonTabTasks.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonTabTasks.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabTasks.Caption");
            // 
            // adxRibbonGroupTasks
            // 
            resources.ApplyResources(this.adxRibbonGroupTasks, "adxRibbonGroupTasks");
            this.adxRibbonGroupTasks.Controls.Add(this.adxRibbonButtonInitiateCallOnTabTasks);
            this.adxRibbonGroupTasks.Id = "adxRibbonGroup_be57d19a897b4c87afe03d8e52e76ec2";
            this.adxRibbonGroupTasks.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupTasks.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonGroupTasks.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupTasks.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabTasks
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabTasks, "adxRibbonButtonInitiateCallOnTabTasks");
            this.adxRibbonButtonInitiateCallOnTabTasks.Id = "adxRibbonButton_00ac9522a24d4433807990100c15aabe";
            this.adxRibbonButtonInitiateCallOnTabTasks.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabTasks.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabTasks.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonInitiateCallOnTabTasks.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabTasks.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabTasks.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabTasks.Caption");
            this.adxRibbonButtonInitiateCallOnTabTasks.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabTasks.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabTasks.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabTasks.SuperTip");
            // 
            // adxRibbonTabReadMessage
            // 
            resources.ApplyResources(this.adxRibbonTabReadMessage, "adxRibbonTabReadMessage");
            this.adxRibbonTabReadMessage.Controls.Add(this.adxRibbonGroupReadMessage);
            this.adxRibbonTabReadMessage.Id = "adxRibbonTab_70addb14825c4fca9d6a063eccc43850";
            this.adxRibbonTabReadMessage.IdMso = "TabReadMessage";
            this.adxRibbonTabReadMessage.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((AddinExpress.MSO.ADXRibbons.msrOutlookMailRead | AddinExpress.MSO.ADXRibbons.msrOutlookMeetingRequestRead)
                        | AddinExpress.MSO.ADXRibbons.msrOutlookResponseRead)));
            this.adxRibbonTabReadMessage.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabReadMessage.Caption");
            // 
            // adxRibbonGroupReadMessage
            // 
            resources.ApplyResources(this.adxRibbonGroupReadMessage, "adxRibbonGroupReadMessage");
            this.adxRibbonGroupReadMessage.Controls.Add(this.adxRibbonButtonInitiateCallOnTabReadMessage);
            this.adxRibbonGroupReadMessage.Id = "adxRibbonGroup_a20ca622c2184ba8be688f0bf6cf5130";
            this.adxRibbonGroupReadMessage.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupReadMessage.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((AddinExpress.MSO.ADXRibbons.msrOutlookMailRead | AddinExpress.MSO.ADXRibbons.msrOutlookMeetingRequestRead)
                        | AddinExpress.MSO.ADXRibbons.msrOutlookResponseRead)));
            this.adxRibbonGroupReadMessage.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupReadMessage.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabReadMessage
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabReadMessage, "adxRibbonButtonInitiateCallOnTabReadMessage");
            this.adxRibbonButtonInitiateCallOnTabReadMessage.Id = "adxRibbonButton_0fc5c95877084ef78892f30ac7825d05";
            this.adxRibbonButtonInitiateCallOnTabReadMessage.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabReadMessage.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabReadMessage.Ribbons = ((AddinExpress.MSO.ADXRibbons)(((AddinExpress.MSO.ADXRibbons.msrOutlookMailRead | AddinExpress.MSO.ADXRibbons.msrOutlookMeetingRequestRead)
                        | AddinExpress.MSO.ADXRibbons.msrOutlookResponseRead)));
            this.adxRibbonButtonInitiateCallOnTabReadMessage.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabReadMessage.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonInspectorButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabReadMessage.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabReadMessage.Caption");
            this.adxRibbonButtonInitiateCallOnTabReadMessage.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabReadMessage.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabReadMessage.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabReadMessage.SuperTip");
            // 
            // adxRibbonTabAppointment
            // 
            resources.ApplyResources(this.adxRibbonTabAppointment, "adxRibbonTabAppointment");
            this.adxRibbonTabAppointment.Controls.Add(this.adxRibbonGroupAppointment);
            this.adxRibbonTabAppointment.Id = "adxRibbonTab_78560316ae444cc696d1b5d7c5a12065";
            this.adxRibbonTabAppointment.IdMso = "TabAppointment";
            this.adxRibbonTabAppointment.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.adxRibbonTabAppointment.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabAppointment.Caption");
            // 
            // adxRibbonGroupAppointment
            // 
            resources.ApplyResources(this.adxRibbonGroupAppointment, "adxRibbonGroupAppointment");
            this.adxRibbonGroupAppointment.Controls.Add(this.adxRibbonButtonInitiateCallOnTabAppointment);
            this.adxRibbonGroupAppointment.Id = "adxRibbonGroup_7d442c18a5bf4f61b6560609de5ec1b7";
            this.adxRibbonGroupAppointment.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupAppointment.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.adxRibbonGroupAppointment.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupAppointment.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabAppointment
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabAppointment, "adxRibbonButtonInitiateCallOnTabAppointment");
            this.adxRibbonButtonInitiateCallOnTabAppointment.Id = "adxRibbonButton_4321b94973c24db992f23d1e2560e58f";
            this.adxRibbonButtonInitiateCallOnTabAppointment.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabAppointment.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabAppointment.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.adxRibbonButtonInitiateCallOnTabAppointment.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabAppointment.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonInspectorButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabAppointment.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabAppointment.Caption");
            this.adxRibbonButtonInitiateCallOnTabAppointment.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabAppointment.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabAppointment.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabAppointment.SuperTip");
            // 
            // adxRibbonTabContact
            // 
            resources.ApplyResources(this.adxRibbonTabContact, "adxRibbonTabContact");
            this.adxRibbonTabContact.Controls.Add(this.adxRibbonGroupContact);
            this.adxRibbonTabContact.Id = "adxRibbonTab_77560316ae444cc696d1b5d7c5a12065";
            this.adxRibbonTabContact.IdMso = "TabContact";
            this.adxRibbonTabContact.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookContact;
            this.adxRibbonTabContact.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabContact.Caption");
            // 
            // adxRibbonGroupContact
            // 
            resources.ApplyResources(this.adxRibbonGroupContact, "adxRibbonGroupContact");
            this.adxRibbonGroupContact.Controls.Add(this.adxRibbonButtonInitiateCallOnTabContact);
            this.adxRibbonGroupContact.Id = "adxRibbonGroup_7c442c18a5bf4f61b6560609de5ec1b7";
            this.adxRibbonGroupContact.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupContact.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookContact;
            this.adxRibbonGroupContact.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupContact.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabContact
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabContact, "adxRibbonButtonInitiateCallOnTabContact");
            this.adxRibbonButtonInitiateCallOnTabContact.Id = "adxRibbonButton_4221b94973c24db992f23d1e2560e58f";
            this.adxRibbonButtonInitiateCallOnTabContact.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabContact.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabContact.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookContact;
            this.adxRibbonButtonInitiateCallOnTabContact.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabContact.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonInspectorButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabContact.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabContact.Caption");
            this.adxRibbonButtonInitiateCallOnTabContact.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabContact.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabContact.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabContact.SuperTip");
            // 
            // adxRibbonTabTask
            // 
            resources.ApplyResources(this.adxRibbonTabTask, "adxRibbonTabTask");
            this.adxRibbonTabTask.Controls.Add(this.adxRibbonGroupTask);
            this.adxRibbonTabTask.Id = "adxRibbonTab_76560316ae444cc696d1b5d7c5a12065";
            this.adxRibbonTabTask.IdMso = "TabTask";
            this.adxRibbonTabTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            this.adxRibbonTabTask.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabTask.Caption");
            // 
            // adxRibbonGroupTask
            // 
            resources.ApplyResources(this.adxRibbonGroupTask, "adxRibbonGroupTask");
            this.adxRibbonGroupTask.Controls.Add(this.adxRibbonButtonInitiateCallOnTabTask);
            this.adxRibbonGroupTask.Id = "adxRibbonGroup_7b442c18a5bf4f61b6560609de5ec1b7";
            this.adxRibbonGroupTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            this.adxRibbonGroupTask.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupTask.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabTask
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabTask, "adxRibbonButtonInitiateCallOnTabTask");
            this.adxRibbonButtonInitiateCallOnTabTask.Id = "adxRibbonButton_4121b94973c24db992f23d1e2560e58f";
            this.adxRibbonButtonInitiateCallOnTabTask.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            this.adxRibbonButtonInitiateCallOnTabTask.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabTask.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabTask.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabTask.Caption");
            this.adxRibbonButtonInitiateCallOnTabTask.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabTask.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabTask.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabTask.SuperTip");
            // 
            // adxRibbonContextMenuInitiateCall
            // 
            this.adxRibbonContextMenuInitiateCall.ContextMenuNames.AddRange(new string[] {
            "Outlook.Explorer.ContextMenuCalendarItem",
            "Outlook.Explorer.ContextMenuContactItem",
            "Outlook.Explorer.ContextMenuMailItem",
            "Outlook.Explorer.ContextMenuTaskItem",
            "Outlook.Appointment.ContextMenuCalendarMoreActions",
            "Outlook.Task.ContextMenuTasksMoreActions",
            "Outlook.Explorer.ContextMenuTasksMoreActions",
            "Outlook.Explorer.ContextMenuJournalItem"});
            this.adxRibbonContextMenuInitiateCall.Controls.Add(this.adxRibbonMenuSeparator);
            this.adxRibbonContextMenuInitiateCall.Controls.Add(this.adxRibbonButtonInitiateCallOnContextMenu);
            this.adxRibbonContextMenuInitiateCall.Ribbons = ((AddinExpress.MSO.ADXRibbons)((((AddinExpress.MSO.ADXRibbons.msrOutlookAppointment | AddinExpress.MSO.ADXRibbons.msrOutlookContact) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookJournal) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookTask) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer)); // for JournalItem and TaskItem and AppointmentItem and ContactItem
            // 
            // adxRibbonMenuSeparator
            // 
            resources.ApplyResources(this.adxRibbonMenuSeparator, "adxRibbonMenuSeparator");
            this.adxRibbonMenuSeparator.Id = "adxRibbonMenuSeparator_ec882aa6c7b14ebab0dc37672425cffc";
            this.adxRibbonMenuSeparator.Ribbons = ((AddinExpress.MSO.ADXRibbons)((((AddinExpress.MSO.ADXRibbons.msrOutlookAppointment | AddinExpress.MSO.ADXRibbons.msrOutlookContact) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookJournal) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookTask) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer));
            this.adxRibbonMenuSeparator.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonMenuSeparator.Caption");
            // 
            // adxRibbonButtonInitiateCallOnContextMenu
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnContextMenu, "adxRibbonButtonInitiateCallOnContextMenu");
            this.adxRibbonButtonInitiateCallOnContextMenu.Id = "adxRibbonButton_813fddcdfd40455eaff00e20c1d0eb52";
            this.adxRibbonButtonInitiateCallOnContextMenu.ImageList = this.imageList16x16;
            this.adxRibbonButtonInitiateCallOnContextMenu.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(115)))), ((int)(((byte)(117)))));
            this.adxRibbonButtonInitiateCallOnContextMenu.Ribbons = ((AddinExpress.MSO.ADXRibbons)((((AddinExpress.MSO.ADXRibbons.msrOutlookAppointment | AddinExpress.MSO.ADXRibbons.msrOutlookContact) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookJournal) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookTask) 
                        | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer));
            this.adxRibbonButtonInitiateCallOnContextMenu.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnContextMenu.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnContextMenu.Caption");
            // 
            // adxOlExplorerCommandBar
            // 
            resources.ApplyResources(this.adxOlExplorerCommandBar, "adxOlExplorerCommandBar");
            this.adxOlExplorerCommandBar.CommandBarTag = "f046a34a-7c0e-478b-8091-de20d3235564";
            this.adxOlExplorerCommandBar.Controls.Add(this.adxCommandBarButtonInitiateCall);
            this.adxOlExplorerCommandBar.Temporary = true;
            this.adxOlExplorerCommandBar.UpdateCounter = 18;
            this.adxOlExplorerCommandBar.CommandBarName = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxOlExplorerCommandBar.CommandBarName");
            this.adxOlExplorerCommandBar.Description = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxOlExplorerCommandBar.Description");
            // 
            // adxCommandBarButtonInitiateCall
            // 
            this.adxCommandBarButtonInitiateCall.BeginGroup = true;
            resources.ApplyResources(this.adxCommandBarButtonInitiateCall, "adxCommandBarButtonInitiateCall");
            this.adxCommandBarButtonInitiateCall.ControlTag = "7f9d4607-5a6d-4847-bae2-474468342f7f";
            this.adxCommandBarButtonInitiateCall.ImageList = this.imageList16x16;
            this.adxCommandBarButtonInitiateCall.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(115)))), ((int)(((byte)(117)))));
            this.adxCommandBarButtonInitiateCall.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
            this.adxCommandBarButtonInitiateCall.Temporary = true;
            this.adxCommandBarButtonInitiateCall.UpdateCounter = 27;
            this.adxCommandBarButtonInitiateCall.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonInitiateCall_Click);
            this.adxCommandBarButtonInitiateCall.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxCommandBarButtonInitiateCall.Caption");
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.adxOutlookEvents_ItemSend);
            this.adxOutlookEvents.OptionPagesAdd += new AddinExpress.MSO.ADXOlOptionPages_EventHandler(this.adxOutlookEvents_OptionPagesAdd);
            this.adxOutlookEvents.Quit += new System.EventHandler(this.adxOutlookEvents_Quit);
            this.adxOutlookEvents.NewInspector += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_NewInspector);
            this.adxOutlookEvents.InspectorActivate += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_InspectorActivate);
            this.adxOutlookEvents.InspectorClose += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_InspectorClose);
            this.adxOutlookEvents.ExplorerActivate += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerActivate);
            this.adxOutlookEvents.ExplorerFolderSwitch += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerFolderSwitch);
            this.adxOutlookEvents.ExplorerClose += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerClose);
            this.adxOutlookEvents.ExplorerViewSwitch += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerViewSwitch);
            this.adxOutlookEvents.ExplorerSelectionChange += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerSelectionChange);
            // 
            // adxContextMenu
            // 
            resources.ApplyResources(this.adxContextMenu, "adxContextMenu");
            this.adxContextMenu.CommandBarTag = "32a64e1f-55da-49bd-892a-53d421e73554";
            this.adxContextMenu.Controls.Add(this.adxContextMenuButtonInitiateCall);
            this.adxContextMenu.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxContextMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxContextMenu.Temporary = true;
            this.adxContextMenu.UpdateCounter = 19;
            this.adxContextMenu.CommandBarName = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxContextMenu.CommandBarName");
            // 
            // adxContextMenuButtonInitiateCall
            // 
            this.adxContextMenuButtonInitiateCall.BeginGroup = true;
            resources.ApplyResources(this.adxContextMenuButtonInitiateCall, "adxContextMenuButtonInitiateCall");
            this.adxContextMenuButtonInitiateCall.ControlTag = "c22987c0-3953-493c-8a2f-13ea279896a7";
            this.adxContextMenuButtonInitiateCall.ImageList = this.imageList16x16;
            this.adxContextMenuButtonInitiateCall.ImageTransparentColor = System.Drawing.Color.MidnightBlue;
            this.adxContextMenuButtonInitiateCall.OlExplorerItemTypes = ((AddinExpress.MSO.ADXOlExplorerItemTypes)(((((AddinExpress.MSO.ADXOlExplorerItemTypes.oliMail | AddinExpress.MSO.ADXOlExplorerItemTypes.oliAppointment) 
                        | AddinExpress.MSO.ADXOlExplorerItemTypes.oliContact) 
                        | AddinExpress.MSO.ADXOlExplorerItemTypes.oliTask) 
                        | AddinExpress.MSO.ADXOlExplorerItemTypes.oliJournal)));
            this.adxContextMenuButtonInitiateCall.OlInspectorItemTypes = ((AddinExpress.MSO.ADXOlInspectorItemTypes)(AddinExpress.MSO.ADXOlInspectorItemTypes.oliNoInspector));
            this.adxContextMenuButtonInitiateCall.OlItemTypeAction = AddinExpress.MSO.ADXOLItemTypeAction.oliActionShow;
            this.adxContextMenuButtonInitiateCall.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
            this.adxContextMenuButtonInitiateCall.Temporary = true;
            this.adxContextMenuButtonInitiateCall.UpdateCounter = 40;
            this.adxContextMenuButtonInitiateCall.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandButtonInitiateCall_Click);
            this.adxContextMenuButtonInitiateCall.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxContextMenuButtonInitiateCall.Caption");
            // 
            // adxRibbonTabJournal
            // 
            resources.ApplyResources(this.adxRibbonTabJournal, "adxRibbonTabJournal");
            this.adxRibbonTabJournal.Controls.Add(this.adxRibbonGroupJournal);
            this.adxRibbonTabJournal.Id = "adxRibbonTab_76560316ae444cc696d1b5d7c5a12067";
            this.adxRibbonTabJournal.IdMso = "TabJournal";
            this.adxRibbonTabJournal.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookJournal;
            this.adxRibbonTabJournal.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabJournal.Caption");
            // 
            // adxRibbonGroupJournal
            // 
            resources.ApplyResources(this.adxRibbonGroupJournal, "adxRibbonGroupJournal");
            this.adxRibbonGroupJournal.Controls.Add(this.adxRibbonButtonInitiateCallOnTabJournal);
            this.adxRibbonGroupJournal.Id = "adxRibbonGroup_7b442c18a5bf4f61b6560609de5ec1b9";
            this.adxRibbonGroupJournal.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupJournal.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookJournal;
            this.adxRibbonGroupJournal.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupJournal.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabJournal
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabJournal, "adxRibbonButtonInitiateCallOnTabJournal");
            this.adxRibbonButtonInitiateCallOnTabJournal.Id = "adxRibbonButton_4121b94973c24db992f23d1e2560e59f";
            this.adxRibbonButtonInitiateCallOnTabJournal.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabJournal.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabJournal.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookJournal;
            this.adxRibbonButtonInitiateCallOnTabJournal.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabJournal.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonInspectorButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabJournal.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabJournal.Caption");
            this.adxRibbonButtonInitiateCallOnTabJournal.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabJournal.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabJournal.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabJournal.SuperTip");
            // 
            // adxRibbonTabJournals
            // 
            resources.ApplyResources(this.adxRibbonTabJournals, "adxRibbonTabJournals");
            this.adxRibbonTabJournals.Controls.Add(this.adxRibbonGroupJournals);
            this.adxRibbonTabJournals.Id = "adxRibbonTab_a0a6af8e0c0b48b6baf61e4ca2ac50e8";
            this.adxRibbonTabJournals.IdMso = "TabJournals";
            this.adxRibbonTabJournals.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonTabJournals.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonTabJournals.Caption");
            // 
            // adxRibbonGroupJournals
            // 
            resources.ApplyResources(this.adxRibbonGroupJournals, "adxRibbonGroupJournals");
            this.adxRibbonGroupJournals.Controls.Add(this.adxRibbonButtonInitiateCallOnTabJournals);
            this.adxRibbonGroupJournals.Id = "adxRibbonGroup_be57d19a897b4c87afe03d8e52e76ed2";
            this.adxRibbonGroupJournals.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupJournals.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonGroupJournals.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonGroupJournals.Caption");
            // 
            // adxRibbonButtonInitiateCallOnTabJournals
            // 
            resources.ApplyResources(this.adxRibbonButtonInitiateCallOnTabJournals, "adxRibbonButtonInitiateCallOnTabJournals");
            this.adxRibbonButtonInitiateCallOnTabJournals.Id = "adxRibbonButton_00ac9522a24d4433807990100c15aace";
            this.adxRibbonButtonInitiateCallOnTabJournals.ImageList = this.imageList32x32;
            this.adxRibbonButtonInitiateCallOnTabJournals.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonInitiateCallOnTabJournals.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonInitiateCallOnTabJournals.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonXControlSizeLarge;
            this.adxRibbonButtonInitiateCallOnTabJournals.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonExplorerButtonInitiateCall_OnClick);
            this.adxRibbonButtonInitiateCallOnTabJournals.Caption = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabJournals.Caption");
            this.adxRibbonButtonInitiateCallOnTabJournals.ScreenTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabJournals.ScreenTip");
            this.adxRibbonButtonInitiateCallOnTabJournals.SuperTip = IpPbxOutlookAddin.Properties.Resources.ResourceManager.GetString("adxRibbonButtonInitiateCallOnTabJournals.SuperTip");
            // 
            // adxOlFormsManager
            // 
            this.adxOlFormsManager.Items.Add(this.adxOlFormsCollectionItem);
            this.adxOlFormsManager.ADXFolderSwitch += new AddinExpress.OL.ADXOlFormsManager.FolderSwitch_EventHandler(this.adxOlFormsManager_ADXFolderSwitch);
            this.adxOlFormsManager.ADXBeforeFormInstanceCreate += new AddinExpress.OL.ADXOlFormsManager.BeforeFormInstanceCreate_EventHandler(this.adxOlFormsManager_ADXBeforeFormInstanceCreate);
            this.adxOlFormsManager.ADXReadingPaneHide += new AddinExpress.OL.ADXOlFormsManager.ReadingPaneHide_EventHandler(this.adxOlFormsManager_ADXReadingPaneHide);
            this.adxOlFormsManager.ADXReadingPaneShow += new AddinExpress.OL.ADXOlFormsManager.ReadingPaneShow_EventHandler(this.adxOlFormsManager_ADXReadingPaneShow);
            this.adxOlFormsManager.ADXReadingPaneMove += new AddinExpress.OL.ADXOlFormsManager.ReadingPaneMove_EventHandler(this.adxOlFormsManager_ADXReadingPaneMove);
            this.adxOlFormsManager.SetOwner(this);
            // 
            // adxOlFormsCollectionItem
            // 
            this.adxOlFormsCollectionItem.Cached = AddinExpress.OL.ADXOlCachingStrategy.oliUntilOutlookShutDown;
            this.adxOlFormsCollectionItem.ExplorerItemTypes = AddinExpress.OL.ADXOlExplorerItemTypes.oliMail;
            this.adxOlFormsCollectionItem.ExplorerLayout = AddinExpress.OL.ADXOlExplorerLayout.oliAbove;
            this.adxOlFormsCollectionItem.FormClassName = "IpPbxOutlookAddin.VoicemailPlayerForm";
            this.adxOlFormsCollectionItem.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.oliMail;
            this.adxOlFormsCollectionItem.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.oliTopMost;
            this.adxOlFormsCollectionItem.Splitter = AddinExpress.OL.ADXOlSplitterBehavior.oliFixed;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OnRibbonBeforeLoad += new AddinExpress.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);

        }
        #endregion

        #region Add-in Express automatic code

        /// <summary>
        /// Holds the single 16x16 icon used by the ribbon context-menu button, the command bar
        /// button and the classic context-menu button.
        /// </summary>
        private System.Windows.Forms.ImageList imageList16x16;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabMail;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupMail;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabCalendar;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupCalendar;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabContacts;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupContacts;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabTasks;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupTasks;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabReadMessage;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupReadMessage;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabAppointment;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupAppointment;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabContact;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupContact;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabTask;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupTask;
        private AddinExpress.MSO.ADXRibbonContextMenu adxRibbonContextMenuInitiateCall;
        private AddinExpress.MSO.ADXRibbonMenuSeparator adxRibbonMenuSeparator;
        /// <summary>
        /// Classic explorer command bar. It stays in use for the ribbon only when
        /// InitializeUseForRibbon finds major version 12.
        /// </summary>
        private AddinExpress.MSO.ADXOlExplorerCommandBar adxOlExplorerCommandBar;
        /// <summary>
        /// Source of the Outlook application events. InitializeComponent subscribes ItemSend,
        /// OptionPagesAdd, Quit and the inspector and explorer events to the adxOutlookEvents_
        /// handlers.
        /// </summary>
        private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookEvents;
        /// <summary>
        /// Classic context menu for Outlook. Its single button goes to
        /// adxCommandButtonInitiateCall_Click and is shown only in explorers.
        /// </summary>
        private AddinExpress.MSO.ADXContextMenu adxContextMenu;
        private AddinExpress.MSO.ADXCommandBarButton adxContextMenuButtonInitiateCall;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabJournal;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupJournal;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabJournals;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupJournals;
        /// <summary>
        /// Holds the single 32x32 icon used by every large ribbon tab button.
        /// </summary>
        private System.Windows.Forms.ImageList imageList32x32;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnMail;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnCalendar;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabContacts;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabTasks;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabReadMessage;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabAppointment;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabContact;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabTask;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnContextMenu;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonInitiateCall;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabJournal;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonInitiateCallOnTabJournals;
        /// <summary>
        /// Forms manager that hosts the voicemail player. Its folder-switch, before-create and
        /// reading-pane events feed the VoicemailPlayer_ handlers.
        /// </summary>
        private AddinExpress.OL.ADXOlFormsManager adxOlFormsManager;
        /// <summary>
        /// Describes the player form: class VoicemailPlayerForm, shown above the reading pane in
        /// mail explorers and topmost in mail inspectors, with a fixed splitter and instances
        /// cached until Outlook shuts down. The lookups GetForm, FormInstanceCount and
        /// FormInstances all go through this item.
        /// </summary>
        private AddinExpress.OL.ADXOlFormsCollectionItem adxOlFormsCollectionItem;
        #endregion
    }

    // End of Addin Express Automatic Code Section
}

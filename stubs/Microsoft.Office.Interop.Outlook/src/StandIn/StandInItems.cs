// Stand-in for the e-mail client's items (contacts, journal entries, appointments, tasks, mails): plain
// in-memory objects that a StandInApplication keeps in its folders. Saving puts an item into its folder (and
// raises the folder's ItemAdd / ItemChange), Display and Details are recorded in the application's Shown list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    public abstract class StandInItem : OutlookItem
    {
        private static int lastId;

        protected StandInItem(StandInApplication application, StandInFolder folder)
        {
            Application = application;
            Folder = folder;
        }

        public StandInApplication Application { get; }
        public StandInFolder Folder { get; internal set; }
        public string EntryID { get; private set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Categories { get; set; }
        public abstract OlObjectClass Class { get; }
        public dynamic Parent => Folder;
        /// <summary>
        /// Only Save sets this, and only to true; changing a property afterwards leaves it true,
        /// whereas Outlook sets Saved back to false once a saved item is modified.
        /// </summary>
        public bool Saved { get; private set; }

        public void Save()
        {
            if (Folder == null) throw new InvalidOperationException("The item has no folder to be saved in.");
            bool isNew = EntryID == null;
            // On the first save only, the ID becomes "0000" plus eight hex digits of a
            // process-wide counter, so the third item saved gets "000000000003"; Outlook's store
            // issues its own, longer IDs.
            if (isNew) EntryID = "0000" + System.Threading.Interlocked.Increment(ref lastId).ToString("X8");
            Saved = true;
            Folder.StandInItems.Stored(this, isNew);
        }

        /// <summary>
        /// Modal is ignored here; Outlook opens the item in an inspector window, modal when asked.
        /// </summary>
        public void Display(object Modal = null) => Application.Show("Display", this);
        /// <summary>
        /// This does nothing and ignores SaveMode, while Outlook closes the item's inspector and
        /// saves, discards or prompts as SaveMode says.
        /// </summary>
        public void Close(int SaveMode) { }

        public void Delete()
        {
            Folder?.StandInItems.Removed(this);
        }
    }

    public class StandInContactItem : StandInItem, ContactItem
    {
        public StandInContactItem(StandInApplication application, StandInFolder folder) : base(application, folder) { }
        public override OlObjectClass Class => OlObjectClass.olContact;
        public string FileAs { get; set; }
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string ISDNNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string OtherFaxNumber { get; set; }
        public string Email1Address { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email2Address { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email3Address { get; set; }
        public string Email3DisplayName { get; set; }
    }

    public class StandInJournalItem : StandInItem, JournalItem
    {
        public StandInJournalItem(StandInApplication application, StandInFolder folder) : base(application, folder) { }
        public override OlObjectClass Class => OlObjectClass.olJournal;
        public string Type { get; set; }
        public string BillingInformation { get; set; }
        public int Duration { get; set; }
        public DateTime Start { get; set; }
        public string Companies { get; set; }
        public Links Links { get; } = new StandInLinks();
    }

    public class StandInAppointmentItem : StandInItem, AppointmentItem
    {
        public StandInAppointmentItem(StandInApplication application, StandInFolder folder) : base(application, folder)
        {
            Recipients = new StandInRecipients(application);
        }
        public override OlObjectClass Class => OlObjectClass.olAppointment;
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Duration { get => (int)(End - Start).TotalMinutes; set => End = Start.AddMinutes(value); }
        public string Location { get; set; }
        public string RequiredAttendees
        {
            get => string.Join("; ", ((StandInRecipients)Recipients).List.Select(r => r.Name));
            set
            {
                ((StandInRecipients)Recipients).List.Clear();
                foreach (string name in (value ?? string.Empty).Split(';').Select(n => n.Trim()).Where(n => n.Length > 0))
                    Recipients.Add(name);
            }
        }
        public OlMeetingStatus MeetingStatus { get; set; }
        public OlSensitivity Sensitivity { get; set; }
        public OlBusyStatus BusyStatus { get; set; } = OlBusyStatus.olBusy;
        public Recipients Recipients { get; }
    }

    public class StandInTaskItem : StandInItem, TaskItem
    {
        public StandInTaskItem(StandInApplication application, StandInFolder folder) : base(application, folder)
        {
            Recipients = new StandInRecipients(application);
        }
        public override OlObjectClass Class => OlObjectClass.olTask;
        public string Owner { get; set; }
        public Recipients Recipients { get; }
    }

    public class StandInMailItem : StandInItem, MailItem
    {
        public StandInMailItem(StandInApplication application, StandInFolder folder) : base(application, folder)
        {
            Recipients = new StandInRecipients(application);
        }
        public override OlObjectClass Class => OlObjectClass.olMail;
        public string To { get; set; }
        public string CC { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; } = "SMTP";
        public DateTime ReceivedTime { get; set; } = DateTime.Now;
        public Recipients Recipients { get; }
        public StandInAttachments StandInAttachments { get; } = new StandInAttachments();
        public Attachments Attachments => StandInAttachments;
        /// <summary>The mail's internet headers, by name, as the property accessor reads them.</summary>
        public Dictionary<string, object> Headers { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public PropertyAccessor PropertyAccessor => new StandInPropertyAccessor(this);
        public string MessageClass { get; set; } = "IPM.Note";
        public bool UnRead { get; set; } = true;

        private ItemEvents_10_CloseEventHandler close;
        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add => close += value; remove => close -= value; }

        /// <summary>The user closes the mail's window; false when a handler cancels it.</summary>
        public bool CloseWindow()
        {
            bool cancel = false;
            close?.Invoke(ref cancel);
            return !cancel;
        }
    }

    /// <summary>
    /// Reads the mail's headers through the named-property schema ".../string/{00020386-0000-0000-C000-000000000046}/Name"
    /// (and the plain header name); the whole transport header block is PR_TRANSPORT_MESSAGE_HEADERS (0x007D001F).
    /// </summary>
    public class StandInPropertyAccessor : PropertyAccessor
    {
        private readonly StandInMailItem mail;
        public StandInPropertyAccessor(StandInMailItem mail) { this.mail = mail; }

        public dynamic GetProperty(string SchemaName)
        {
            if (SchemaName.EndsWith("/0x007D001F", StringComparison.OrdinalIgnoreCase) || SchemaName.EndsWith("/0x007D001E", StringComparison.OrdinalIgnoreCase))
                return string.Join("\r\n", mail.Headers.Select(h => h.Key + ": " + h.Value));
            string name = SchemaName.Substring(SchemaName.LastIndexOf('/') + 1);
            if (mail.Headers.TryGetValue(name, out object value)) return value;
            throw new System.Runtime.InteropServices.COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.", unchecked((int)0x8004010F));
        }

        public void SetProperty(string SchemaName, object Value)
        {
            mail.Headers[SchemaName.Substring(SchemaName.LastIndexOf('/') + 1)] = Value;
        }
    }

    public class StandInAttachment : Attachment
    {
        public string FileName { get; set; }
        public string DisplayName { get; set; }
        public byte[] Content { get; set; } = new byte[0];
        public int Size => Content.Length;
        public void SaveAsFile(string Path) => System.IO.File.WriteAllBytes(Path, Content);
    }

    public class StandInAttachments : Attachments
    {
        public List<StandInAttachment> List { get; } = new List<StandInAttachment>();
        public int Count => List.Count;
        public Attachment this[object Index] => List[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class StandInLink : Link
    {
        public StandInLink(object item) { Item = item; }
        public string Name => (Item as ContactItem)?.FullName ?? (Item as ContactItem)?.FileAs;
        public dynamic Item { get; }
    }

    public class StandInLinks : Links
    {
        public List<StandInLink> List { get; } = new List<StandInLink>();
        public int Count => List.Count;
        public Link this[object Index] => List[Convert.ToInt32(Index) - 1];
        public Link Add(object Item) { var link = new StandInLink(Item); List.Add(link); return link; }
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }
}

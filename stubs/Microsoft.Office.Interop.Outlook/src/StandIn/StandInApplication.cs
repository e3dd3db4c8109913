// Stand-in for the running e-mail client (its Application and MAPI NameSpace): an in-memory mailbox with the
// default folders (Contacts, Calendar, Journal, Tasks, Inbox, ...), an address book (global address list
// entries with their calendars) and inspectors. What the client would show on screen (Display, Details,
// inspectors) is recorded in Shown, so a caller can see what was opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    public class StandInApplication : Application
    {
        public StandInApplication(string storeName = "Mailbox", bool exchangeStore = true)
        {
            StandInSession = new StandInNameSpace(this, storeName, exchangeStore);
            StandInInspectors = new StandInInspectors(this);
        }

        public StandInNameSpace StandInSession { get; }
        public NameSpace Session => StandInSession;
        public StandInInspectors StandInInspectors { get; }
        public Inspectors Inspectors => StandInInspectors;
        /// <summary>
        /// A fixed value in this stub, unlike Outlook, which reports the version that is installed.
        /// </summary>
        public string Version => "16.0.0.0";
        public string Name => "Outlook";
        public StandInExplorer StandInExplorer { get; set; }

        /// <summary>The Office language settings (reached late-bound, as Office's LanguageSettings object).</summary>
        public StandInLanguageSettings LanguageSettings { get; } = new StandInLanguageSettings();

        /// <summary>What was shown, in order: ("Display", item or folder), ("Details", address entry), ("Inspector", item).</summary>
        public List<KeyValuePair<string, object>> Shown { get; } = new List<KeyValuePair<string, object>>();

        internal void Show(string how, object what)
        {
            lock (Shown) Shown.Add(new KeyValuePair<string, object>(how, what));
        }

        public dynamic CreateItem(OlItemType ItemType)
        {
            return NewItem(ItemType, StandInSession.DefaultFolderFor(ItemType));
        }

        internal StandInItem NewItem(OlItemType type, StandInFolder folder)
        {
            switch (type)
            {
                case OlItemType.olContactItem: return new StandInContactItem(this, folder);
                case OlItemType.olJournalItem: return new StandInJournalItem(this, folder);
                case OlItemType.olAppointmentItem: return new StandInAppointmentItem(this, folder);
                case OlItemType.olTaskItem: return new StandInTaskItem(this, folder);
                case OlItemType.olMailItem: return new StandInMailItem(this, folder);
                // Distribution lists, notes, posts and other item types throw here, while
                // Outlook's CreateItem creates them.
                default: throw new ArgumentException("The stand-in does not create items of type " + type + ".");
            }
        }

        public NameSpace GetNamespace(string Type)
        {
            if (!string.Equals(Type, "MAPI", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Only the MAPI namespace exists.");
            return StandInSession;
        }

        public Explorer ActiveExplorer() => StandInExplorer;

        public Explorers Explorers => new StandInExplorers(StandInExplorer);

        public dynamic ActiveInspector() => StandInInspectors.List.LastOrDefault();
    }

    public class StandInNameSpace : NameSpace
    {
        private readonly StandInApplication application;
        private readonly Dictionary<OlDefaultFolders, StandInFolder> defaultFolders = new Dictionary<OlDefaultFolders, StandInFolder>();

        public StandInNameSpace(StandInApplication application, string storeName, bool exchangeStore)
        {
            this.application = application;
            Store = new StandInStore("S000" + Guid.NewGuid().ToString("N"), storeName,
                exchangeStore ? OlExchangeStoreType.olPrimaryExchangeMailbox : OlExchangeStoreType.olNotExchange);
            Root = new StandInFolder(application, storeName, OlItemType.olMailItem, Store);
            RootFolders.List.Add(Root);
            Add(OlDefaultFolders.olFolderInbox, "Inbox", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderCalendar, "Calendar", OlItemType.olAppointmentItem);
            Add(OlDefaultFolders.olFolderContacts, "Contacts", OlItemType.olContactItem);
            Add(OlDefaultFolders.olFolderJournal, "Journal", OlItemType.olJournalItem);
            Add(OlDefaultFolders.olFolderTasks, "Tasks", OlItemType.olTaskItem);
            Add(OlDefaultFolders.olFolderOutbox, "Outbox", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderSentMail, "Sent Items", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderDrafts, "Drafts", OlItemType.olMailItem);
            Add(OlDefaultFolders.olFolderDeletedItems, "Deleted Items", OlItemType.olMailItem);
            GlobalAddressList = new StandInAddressList("Global Address List");
        }

        private void Add(OlDefaultFolders id, string name, OlItemType type) => defaultFolders[id] = Root.AddFolder(name, type);

        public StandInStore Store { get; }
        public StandInFolder Root { get; }
        public StandInFolders RootFolders { get; } = new StandInFolders();
        public Folders Folders => RootFolders;
        public StandInAddressList GlobalAddressList { get; }
        /// <summary>
        /// Always null in this stub, unlike Outlook, which gives a Recipient for the signed-in
        /// user, so code that reads CurrentUser gets nothing to resolve.
        /// </summary>
        public Recipient CurrentUser => null;
        public AddressLists AddressLists => new StandInAddressLists(GlobalAddressList);

        public StandInFolder DefaultFolder(OlDefaultFolders id) => defaultFolders[id];

        internal StandInFolder DefaultFolderFor(OlItemType type)
        {
            switch (type)
            {
                case OlItemType.olContactItem: return DefaultFolder(OlDefaultFolders.olFolderContacts);
                case OlItemType.olJournalItem: return DefaultFolder(OlDefaultFolders.olFolderJournal);
                case OlItemType.olAppointmentItem: return DefaultFolder(OlDefaultFolders.olFolderCalendar);
                case OlItemType.olTaskItem: return DefaultFolder(OlDefaultFolders.olFolderTasks);
                default: return DefaultFolder(OlDefaultFolders.olFolderDrafts);
            }
        }

        public IEnumerable<StandInFolder> AllFolders() => RootFolders.List.SelectMany(f => f.SelfAndDescendants());

        /// <summary>Adds a saved contact to the default contacts folder (or the given one).</summary>
        public StandInContactItem AddContact(Action<StandInContactItem> fill, StandInFolder folder = null)
        {
            var contact = new StandInContactItem(application, folder ?? DefaultFolder(OlDefaultFolders.olFolderContacts));
            fill(contact);
            contact.Save();
            return contact;
        }

        /// <summary>Adds an Exchange user to the global address list; its calendar serves its free/busy.</summary>
        public StandInAddressEntry AddExchangeUser(string name, string smtpAddress, Action<StandInAddressEntry> fill = null)
        {
            var entry = new StandInAddressEntry(application, name, "/o=Org/ou=Site/cn=Recipients/cn=" + name.Replace(" ", ""), "EX")
            {
                PrimarySmtpAddress = smtpAddress
            };
            fill?.Invoke(entry);
            GlobalAddressList.Entries.List.Add(entry);
            return entry;
        }

        public Recipient CreateRecipient(string RecipientName) => new StandInRecipient(application, RecipientName);

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => DefaultFolder(FolderType);

        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null)
        {
            return AllFolders().FirstOrDefault(f => f.EntryID == EntryIDFolder && (EntryIDStore == null || EntryIDStore is string s && s == f.StoreID))
                ?? throw new System.Runtime.InteropServices.COMException("The folder could not be found.", unchecked((int)0x8004010F));
        }

        public dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            foreach (StandInFolder folder in AllFolders())
            {
                if (EntryIDStore is string store && store != folder.StoreID) continue;
                object item = folder.StandInItems.List.FirstOrDefault(i => ((StandInItem)i).EntryID == EntryIDItem);
                if (item != null) return item;
            }
            throw new System.Runtime.InteropServices.COMException("The item could not be found.", unchecked((int)0x8004010F));
        }

        public MAPIFolder GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType)
        {
            if (Recipient == null || !Recipient.Resolve())
                throw new System.Runtime.InteropServices.COMException("The recipient could not be resolved.", unchecked((int)0x80004005));
            // Only a calendar can be opened here, and only for an Exchange entry that owns one;
            // Outlook's GetSharedDefaultFolder also opens other shared default folders, such as
            // Inbox, Contacts or Tasks, when permissions allow.
            if (FolderType != OlDefaultFolders.olFolderCalendar || !(Recipient.AddressEntry is StandInAddressEntry entry) || entry.Calendar == null)
                throw new System.Runtime.InteropServices.COMException("The folder is not shared.", unchecked((int)0x80004005));
            return entry.Calendar;
        }

        public AddressList GetGlobalAddressList() => GlobalAddressList;

        /// <summary>
        /// What a name resolves to: an address-book entry by name, alias or address, else a contact by its name
        /// or e-mail address (as an SMTP entry); case does not matter.
        /// </summary>
        internal StandInAddressEntry Find(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            bool Same(string a) => string.Equals(a, text.Trim(), StringComparison.OrdinalIgnoreCase);
            StandInAddressEntry entry = GlobalAddressList.Entries.List.FirstOrDefault(e =>
                Same(e.Name) || Same(e.Alias) || Same(e.PrimarySmtpAddress) || Same(e.Address));
            if (entry != null) return entry;
            StandInContactItem contact = AllFolders().Where(f => f.DefaultItemType == OlItemType.olContactItem)
                .SelectMany(f => f.StandInItems.List.OfType<StandInContactItem>())
                .FirstOrDefault(c => Same(c.FullName) || Same(c.FileAs) || Same(c.Email1Address) || Same(c.Email1DisplayName));
            if (contact == null || string.IsNullOrEmpty(contact.Email1Address)) return null;
            return new StandInAddressEntry(application, contact.FullName ?? contact.FileAs, contact.Email1Address, "SMTP") { Contact = contact };
        }
    }

    public class StandInRecipient : Recipient
    {
        private readonly StandInApplication application;
        private StandInAddressEntry entry;

        public StandInRecipient(StandInApplication application, string name)
        {
            this.application = application;
            Name = name;
        }

        public string Name { get; private set; }
        public string Address => entry?.Address;
        public bool Resolved => entry != null;
        public AddressEntry AddressEntry => entry;

        public bool Resolve()
        {
            entry = application.StandInSession.Find(Name);
            if (entry != null) Name = entry.Name;
            return entry != null;
        }

        /// <summary>
        /// One character per slot of MinPerChar minutes from midnight of Start's day: the highest
        /// busy status of the appointments in the slot (0 free, 1 tentative, 2 busy, 3 out of office; with
        /// CompleteFormat false only 0 and 1), for a week.
        /// </summary>
        public string FreeBusy(DateTime Start, int MinPerChar, object CompleteFormat = null)
        {
            if (!Resolved && !Resolve())
                throw new System.Runtime.InteropServices.COMException("The recipient could not be resolved.", unchecked((int)0x80004005));
            if (MinPerChar <= 0) throw new ArgumentOutOfRangeException(nameof(MinPerChar));
            bool complete = CompleteFormat is bool b && b;
            var appointments = entry.Calendar?.StandInItems.List.OfType<StandInAppointmentItem>().ToList() ?? new List<StandInAppointmentItem>();
            var result = new System.Text.StringBuilder();
            DateTime slot = Start.Date;
            // The string covers 7 days here, unlike Outlook, which returns 30 days of free/busy
            // data from Start's midnight; with MinPerChar 30, this loop gives 7*24*60/30 = 336
            // characters.
            for (int i = 0; i < 7 * 24 * 60 / MinPerChar; i++, slot = slot.AddMinutes(MinPerChar))
            {
                DateTime slotEnd = slot.AddMinutes(MinPerChar);
                int status = appointments.Where(a => a.Start < slotEnd && a.End > slot)
                    .Select(a => (int)a.BusyStatus).DefaultIfEmpty(0).Max();
                result.Append(complete ? Math.Min(status, 3) : (status > 0 ? 1 : 0));
            }
            return result.ToString();
        }
    }

    public class StandInRecipients : Recipients
    {
        private readonly StandInApplication application;
        public StandInRecipients(StandInApplication application) { this.application = application; }
        public List<StandInRecipient> List { get; } = new List<StandInRecipient>();
        public int Count => List.Count;
        public Recipient this[object Index] => List[Convert.ToInt32(Index) - 1];

        public Recipient Add(string Name)
        {
            var recipient = new StandInRecipient(application, Name);
            List.Add(recipient);
            return recipient;
        }

        public bool ResolveAll()
        {
            bool all = true;
            foreach (StandInRecipient r in List) all &= r.Resolve();
            return all;
        }

        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    /// <summary>An address-book entry: an Exchange user ("EX", with its own calendar) or an SMTP address.</summary>
    public class StandInAddressEntry : ExchangeUser
    {
        private readonly StandInApplication application;

        public StandInAddressEntry(StandInApplication application, string name, string address, string type)
        {
            this.application = application;
            Name = name;
            Address = address;
            Type = type;
            ID = "A000" + Guid.NewGuid().ToString("N");
            if (type == "EX")
                Calendar = new StandInFolder(application, "Calendar", OlItemType.olAppointmentItem,
                    new StandInStore("S000" + Guid.NewGuid().ToString("N"), name, OlExchangeStoreType.olExchangeMailbox));
        }

        public string Name { get; set; }
        public string ID { get; }
        public string Address { get; set; }
        public string Type { get; }
        public OlAddressEntryUserType AddressEntryUserType =>
            Type == "EX" ? OlAddressEntryUserType.olExchangeUserAddressEntry : OlAddressEntryUserType.olSmtpAddressEntry;
        public StandInFolder Calendar { get; }
        public StandInContactItem Contact { get; set; }
        public string PrimarySmtpAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string Alias { get; set; }

        /// <summary>Adds an appointment to this user's calendar.</summary>
        public StandInAppointmentItem AddAppointment(string subject, DateTime start, DateTime end, OlBusyStatus status)
        {
            var appointment = new StandInAppointmentItem(application, Calendar) { Subject = subject, Start = start, End = end, BusyStatus = status };
            appointment.Save();
            return appointment;
        }

        public ExchangeUser GetExchangeUser() => Type == "EX" ? this : null;
        public ContactItem GetContact() => Contact;
        public void Details(object HWnd = null) => application.Show("Details", this);
    }

    public class StandInAddressEntries : AddressEntries
    {
        public List<StandInAddressEntry> List { get; } = new List<StandInAddressEntry>();
        public int Count => List.Count;
        public AddressEntry this[object Index] => List[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class StandInAddressList : AddressList
    {
        public StandInAddressList(string name) { Name = name; }
        public string Name { get; }
        public StandInAddressEntries Entries { get; } = new StandInAddressEntries();
        public AddressEntries AddressEntries => Entries;
    }

    public class StandInAddressLists : AddressLists
    {
        private readonly List<StandInAddressList> lists;
        public StandInAddressLists(params StandInAddressList[] lists) { this.lists = lists.ToList(); }
        public int Count => lists.Count;
        public AddressList this[object Index] => lists[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => lists.GetEnumerator();
    }

    public class StandInInspector : Inspector
    {
        private readonly StandInApplication application;
        public StandInInspector(StandInApplication application, object item) { this.application = application; CurrentItem = item; }
        public dynamic CurrentItem { get; }
        public string Caption => (CurrentItem as OutlookItem)?.Subject ?? string.Empty;
        public bool Visible { get; private set; }
        public void Display(object Modal = null) { Visible = true; application.Show("Inspector", (object)CurrentItem); }
        /// <summary>
        /// Empty in this stub; Outlook brings the inspector window to the front.
        /// </summary>
        public void Activate() { }
        /// <summary>
        /// SaveMode is ignored here, so the item is neither saved nor discarded; Outlook acts on
        /// the save mode before it closes the window.
        /// </summary>
        public void Close(int SaveMode) { Visible = false; application.StandInInspectors.List.Remove(this); }
    }

    public class StandInInspectors : Inspectors
    {
        private readonly StandInApplication application;
        public StandInInspectors(StandInApplication application) { this.application = application; }
        public List<StandInInspector> List { get; } = new List<StandInInspector>();
        public int Count => List.Count;
        public Inspector this[object Index] => List[Convert.ToInt32(Index) - 1];

        public Inspector Add(object Item)
        {
            if (Item == null) throw new ArgumentNullException(nameof(Item));
            var inspector = new StandInInspector(application, Item);
            List.Add(inspector);
            return inspector;
        }

        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class StandInExplorer : Explorer
    {
        public StandInExplorer(StandInFolder folder) { StandInCurrentFolder = folder; }
        public StandInFolder StandInCurrentFolder { get; set; }
        public dynamic CurrentFolder => StandInCurrentFolder;
        public StandInSelection StandInSelection { get; } = new StandInSelection();
        public Selection Selection => StandInSelection;
        public string Caption => StandInCurrentFolder?.Name ?? string.Empty;
    }

    /// <summary>
    /// Office's LanguageSettings: LanguageID[MsoAppLanguageID] gives the LCID of the install (1), UI (2) or help
    /// (3) language.
    /// </summary>
    public class StandInLanguageSettings
    {
        public int UiLanguageId { get; set; } = 1033;
        public LanguageIds LanguageID => new LanguageIds(this);

        public class LanguageIds
        {
            private readonly StandInLanguageSettings settings;
            internal LanguageIds(StandInLanguageSettings settings) { this.settings = settings; }
            /// <summary>
            /// Only id 2 follows UiLanguageId; install, help and any other id give 1033 here,
            /// unlike Office, which reports the languages that are actually set.
            /// </summary>
            public int this[object id] => Convert.ToInt32(id) == 2 ? settings.UiLanguageId : 1033;
        }
    }

    public class StandInExplorers : Explorers
    {
        private readonly List<StandInExplorer> list = new List<StandInExplorer>();
        public StandInExplorers(StandInExplorer explorer) { if (explorer != null) list.Add(explorer); }
        public int Count => list.Count;
        public Explorer this[object Index] => list[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class StandInSelection : Selection
    {
        public List<object> List { get; } = new List<object>();
        public int Count => List.Count;
        public dynamic this[object Index] => List[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }
}

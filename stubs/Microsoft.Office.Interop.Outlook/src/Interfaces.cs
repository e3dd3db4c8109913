// Stands in for the e-mail client's object model interop (Microsoft.Office.Interop.Outlook): the interfaces
// and members the phone client link (IpPbxOutlookAccess) and the add-in (IpPbxOutlookAddin) call, declared as plain interfaces so that the
// in-memory stand-in application (StandIn/*.cs) can serve them. Members the object model types as VARIANT
// (object) and that the callers use as typed values are dynamic, as the compiler sees them with embedded
// interop types.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Declares the object model's interfaces as the callers program against them. An application
    /// gives a session namespace, and from there folders, address lists and recipients are reached.
    /// A folder's Items collection is enumerated, filtered or sorted, and raises add, change and
    /// remove events through the three delegates declared first. Items and other VARIANT results
    /// come back as dynamic values.
    /// </summary>
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
    public delegate void ItemsEvents_ItemRemoveEventHandler();

    public interface _Application
    {
        NameSpace Session { get; }
        Inspectors Inspectors { get; }
        string Version { get; }
        string Name { get; }
        dynamic CreateItem(OlItemType ItemType);
        NameSpace GetNamespace(string Type);
        Explorer ActiveExplorer();
        dynamic ActiveInspector();
        Explorers Explorers { get; }
    }

    /// <summary>
    /// Unlike the real interop, where Application also inherits the application events interface
    /// (ItemSend, NewMail, Startup, Quit and others), this stub exposes no events.
    /// </summary>
    public interface Application : _Application
    {
    }

    public interface _NameSpace
    {
        Recipient CreateRecipient(string RecipientName);
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null);
        dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null);
        MAPIFolder GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType);
        AddressList GetGlobalAddressList();
    }

    public interface NameSpace : _NameSpace
    {
        Folders Folders { get; }
        Recipient CurrentUser { get; }
        AddressLists AddressLists { get; }
    }

    public interface MAPIFolder
    {
        string Name { get; set; }
        string EntryID { get; }
        string StoreID { get; }
        Items Items { get; }
        Folders Folders { get; }
        OlItemType DefaultItemType { get; }
        dynamic Parent { get; }
        string FolderPath { get; }
        Store Store { get; }
        void Display();
    }

    public interface Store
    {
        string StoreID { get; }
        string DisplayName { get; }
        OlExchangeStoreType ExchangeStoreType { get; }
        bool IsDataFileStore { get; }
    }

    public interface Folder : MAPIFolder
    {
    }

    public interface Folders : IEnumerable
    {
        int Count { get; }
        MAPIFolder this[object Index] { get; }
    }

    public interface _Items : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
        bool IncludeRecurrences { get; set; }
        void Sort(string Property, object Descending = null);
        Items Restrict(string Filter);
        dynamic GetFirst();
        dynamic GetNext();
        dynamic Add(object Type = null);
    }

    public interface Items : _Items
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;
        event ItemsEvents_ItemChangeEventHandler ItemChange;
        event ItemsEvents_ItemRemoveEventHandler ItemRemove;
    }

    /// <summary>What every item kind has.</summary>
    public interface OutlookItem
    {
        string EntryID { get; }
        string Subject { get; set; }
        string Body { get; set; }
        string Categories { get; set; }
        OlObjectClass Class { get; }
        dynamic Parent { get; }
        bool Saved { get; }
        void Save();
        void Display(object Modal = null);
        /// <summary>
        /// SaveMode is an int here; the real interop types it as the OlInspectorClose enumeration.
        /// </summary>
        void Close(int SaveMode);
        void Delete();
    }

    public interface _ContactItem : OutlookItem
    {
        string FileAs { get; set; }
        string FullName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string CompanyName { get; set; }
        string Department { get; set; }
        string JobTitle { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string Business2TelephoneNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string Home2TelephoneNumber { get; set; }
        string MobileTelephoneNumber { get; set; }
        string AssistantTelephoneNumber { get; set; }
        string CallbackTelephoneNumber { get; set; }
        string CarTelephoneNumber { get; set; }
        string ISDNNumber { get; set; }
        string OtherTelephoneNumber { get; set; }
        string PagerNumber { get; set; }
        string PrimaryTelephoneNumber { get; set; }
        string RadioTelephoneNumber { get; set; }
        string CompanyMainTelephoneNumber { get; set; }
        string TelexNumber { get; set; }
        string TTYTDDTelephoneNumber { get; set; }
        string BusinessFaxNumber { get; set; }
        string HomeFaxNumber { get; set; }
        string OtherFaxNumber { get; set; }
        string Email1Address { get; set; }
        string Email1DisplayName { get; set; }
        string Email2Address { get; set; }
        string Email2DisplayName { get; set; }
        string Email3Address { get; set; }
        string Email3DisplayName { get; set; }
    }

    /// <summary>
    /// ContactItem has no item events here, and neither do AppointmentItem, TaskItem and
    /// JournalItem. The real classes, like MailItem, also inherit the item events interface.
    /// </summary>
    public interface ContactItem : _ContactItem
    {
    }

    public interface _JournalItem : OutlookItem
    {
        string Type { get; set; }
        string BillingInformation { get; set; }
        int Duration { get; set; }
        DateTime Start { get; set; }
        string Companies { get; set; }
        Links Links { get; }
    }

    public interface JournalItem : _JournalItem
    {
    }

    public interface _AppointmentItem : OutlookItem
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        int Duration { get; set; }
        string Location { get; set; }
        string RequiredAttendees { get; set; }
        OlMeetingStatus MeetingStatus { get; set; }
        OlSensitivity Sensitivity { get; set; }
        OlBusyStatus BusyStatus { get; set; }
        Recipients Recipients { get; }
    }

    public interface AppointmentItem : _AppointmentItem
    {
    }

    public interface _TaskItem : OutlookItem
    {
        string Owner { get; set; }
        Recipients Recipients { get; }
    }

    public interface TaskItem : _TaskItem
    {
    }

    public interface _MailItem : OutlookItem
    {
        string To { get; set; }
        string CC { get; set; }
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        DateTime ReceivedTime { get; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
        PropertyAccessor PropertyAccessor { get; }
        string MessageClass { get; set; }
        bool UnRead { get; set; }
    }

    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);

    /// <summary>The events of an item (the ones the callers use).</summary>
    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_CloseEventHandler Close;
    }

    public interface MailItem : _MailItem, ItemEvents_10_Event
    {
    }

    public interface Recipient
    {
        string Name { get; }
        string Address { get; }
        bool Resolved { get; }
        AddressEntry AddressEntry { get; }
        bool Resolve();
        string FreeBusy(DateTime Start, int MinPerChar, object CompleteFormat = null);
    }

    public interface Recipients : IEnumerable
    {
        int Count { get; }
        Recipient this[object Index] { get; }
        Recipient Add(string Name);
        bool ResolveAll();
    }

    public interface AddressEntry
    {
        string Name { get; }
        string ID { get; }
        string Address { get; }
        string Type { get; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        ExchangeUser GetExchangeUser();
        ContactItem GetContact();
        void Details(object HWnd = null);
    }

    public interface AddressEntries : IEnumerable
    {
        int Count { get; }
        AddressEntry this[object Index] { get; }
    }

    public interface AddressList
    {
        string Name { get; }
        AddressEntries AddressEntries { get; }
    }

    public interface AddressLists : IEnumerable
    {
        int Count { get; }
        AddressList this[object Index] { get; }
    }

    public interface _ExchangeUser : AddressEntry
    {
        string PrimarySmtpAddress { get; }
        string FirstName { get; }
        string LastName { get; }
        string CompanyName { get; }
        string Department { get; }
        string JobTitle { get; }
        string BusinessTelephoneNumber { get; }
        string MobileTelephoneNumber { get; }
        string Alias { get; }
    }

    public interface ExchangeUser : _ExchangeUser
    {
    }

    public interface _Inspector
    {
        dynamic CurrentItem { get; }
        string Caption { get; }
        void Display(object Modal = null);
        void Activate();
        /// <summary>
        /// SaveMode is again an int here, where the real interop uses OlInspectorClose.
        /// </summary>
        void Close(int SaveMode);
    }

    public interface Inspector : _Inspector
    {
    }

    public interface _Inspectors : IEnumerable
    {
        int Count { get; }
        Inspector this[object Index] { get; }
        Inspector Add(object Item);
    }

    /// <summary>
    /// This stub has no NewInspector event; the real Inspectors also inherits the inspectors events
    /// interface.
    /// </summary>
    public interface Inspectors : _Inspectors
    {
    }

    public interface Link
    {
        string Name { get; }
        dynamic Item { get; }
    }

    public interface Links : IEnumerable
    {
        int Count { get; }
        Link this[object Index] { get; }
        Link Add(object Item);
    }

    public interface Attachment
    {
        string FileName { get; }
        string DisplayName { get; }
        int Size { get; }
        void SaveAsFile(string Path);
    }

    public interface Attachments : IEnumerable
    {
        int Count { get; }
        Attachment this[object Index] { get; }
    }

    public interface _PropertyAccessor
    {
        dynamic GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
    }

    public interface PropertyAccessor : _PropertyAccessor
    {
    }

    public interface _Explorer
    {
        dynamic CurrentFolder { get; }
        Selection Selection { get; }
        string Caption { get; }
    }

    /// <summary>
    /// The real Explorer also inherits the explorer events interface, with SelectionChange among
    /// others; this stub has none.
    /// </summary>
    public interface Explorer : _Explorer
    {
    }

    public interface _Explorers : IEnumerable
    {
        int Count { get; }
        Explorer this[object Index] { get; }
    }

    public interface Explorers : _Explorers
    {
    }

    public interface _MeetingItem : OutlookItem
    {
        string SenderName { get; }
        string SenderEmailAddress { get; }
        Recipients Recipients { get; }
        AppointmentItem GetAssociatedAppointment(bool AddToCalendar);
    }

    public interface MeetingItem : _MeetingItem
    {
    }

    public interface _TaskRequestItem : OutlookItem
    {
        TaskItem GetAssociatedTask(bool AddToTaskList);
    }

    public interface TaskRequestItem : _TaskRequestItem { }
    public interface TaskRequestAcceptItem : _TaskRequestItem { }
    public interface TaskRequestDeclineItem : _TaskRequestItem { }

    public interface Selection : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
    }
}

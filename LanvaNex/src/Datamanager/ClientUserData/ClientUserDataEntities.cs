/*
 * Maps per-user list tables to LINQ to SQL entity classes, each list pairing a parent class that
 * holds an EntitySet of child rows with a child class that holds an EntityRef back to its parent.
 * Every setter raises PropertyChanging before and PropertyChanged after a real change, which lets
 * a DataContext track edits without copying each loaded entity. Parent constructors pass add and
 * remove callbacks into their EntitySet, and child reference setters update the parent's set.
 * Adding a child to a set or assigning its parent reference therefore keeps both sides and the
 * child's foreign key field in step. Primary keys and Timestamp columns come from the database and
 * are read back after SubmitChanges, so keys copied from an unsaved parent read 0 until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace LanvaNex.Datamanager.ClientUserData
{
    // LINQ to SQL entities of the client profile lists (the .dbml is lost). The tables and columns
    // are those of the EF model of the same names in IpPbx.Configuration.Controller.Model (IpPbx.Configuration.Controller);
    // NameKeyList and NameKeyListEntry are written from their callers here.

    [Table(Name = "dbo.LineKeyList")]
    public partial class LineKeyList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One static args object with an empty property name serves every PropertyChanging raise
        /// of this class, so a notification allocates nothing. The DataContext's change tracker
        /// reacts to the event itself and snapshots the whole entity, so it needs no member name.
        /// </summary>
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        /// <summary>
        /// A LINQ to SQL DataContext subscribes here when it tracks the list. It copies the loaded
        /// values the first time this fires and later compares them to decide which columns to
        /// write. An entity without INotifyPropertyChanging would be copied as soon as it is
        /// loaded.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Fired only after the new value is stored and only for a real change. It carries the
        /// property's name so bound views know what to refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each backing field is named by the Storage argument of its attribute. When rows are
        /// loaded, LINQ to SQL writes these fields directly rather than going through the setters,
        /// so loading raises no change events.
        /// </summary>
        private int _LineKeyListID;
        /// <summary>
        /// IsDbGenerated keeps this key out of the INSERT, and AutoSync.OnInsert copies the
        /// identity the database chose back into the field afterwards. Until then a new list
        /// reports 0, and so does every child key copied from it.
        /// </summary>
        [Column(Storage = "_LineKeyListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int LineKeyListID { get { return _LineKeyListID; } set { if (!object.Equals(_LineKeyListID, value)) { SendPropertyChanging(); _LineKeyListID = value; SendPropertyChanged("LineKeyListID"); } } }
        /// <summary>
        /// The owning user's ID. These classes give it no association, so it is a bare number that
        /// nothing here validates.
        /// </summary>
        private int _UserID;
        /// <summary>
        /// Every setter in this file follows one pattern: object.Equals compares old and new, and
        /// nothing is raised when they match. Otherwise PropertyChanging fires, the field is
        /// written, then PropertyChanged fires with the property's name. Setting UserID from 5 to 5
        /// raises nothing; from 5 to 7 it raises both, in that order.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        /// <summary>
        /// String columns carry no DbType or CanBeNull, so they accept null and declare no length.
        /// A value too long for the column is not caught by the setter; it only surfaces if the
        /// database rejects the write.
        /// </summary>
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        /// <summary>
        /// Kept apart from Name: neither setter copies into the other, so renaming the list changes
        /// only the property that is assigned.
        /// </summary>
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        /// <summary>
        /// Not generated by the database and not set anywhere in this class. DateTime is a value
        /// type, so a new list holds DateTime.MinValue here until a time is assigned before the
        /// insert.
        /// </summary>
        private DateTime _Created;
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        /// <summary>
        /// Changes only when assigned. Editing Name or the entries leaves it as it was, so it stays
        /// current only if it is set on every edit.
        /// </summary>
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        /// <summary>
        /// Null is written as SQL NULL. object.Equals treats two nulls as equal, so clearing an
        /// already empty value raises no events and does not mark the row as changed.
        /// </summary>
        private Nullable<DateTime> _Imported;
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        /// <summary>
        /// An upper bound stored with the list. Neither this setter nor the entry set compares
        /// LineKeyListEntries.Count with it, so adding entries past it is not prevented here.
        /// </summary>
        private int _MaxLineKeyCount;
        [Column(Storage = "_MaxLineKeyCount")]
        public int MaxLineKeyCount { get { return _MaxLineKeyCount; } set { if (!object.Equals(_MaxLineKeyCount, value)) { SendPropertyChanging(); _MaxLineKeyCount = value; SendPropertyChanged("MaxLineKeyCount"); } } }
        /// <summary>
        /// Row version written by the server. IsVersion makes LINQ to SQL add it to the WHERE
        /// clause of every UPDATE and DELETE, so a row changed elsewhere since loading fails with a
        /// ChangeConflictException. AutoSync.Always reloads it after every insert and update.
        /// </summary>
        private byte[] _Timestamp;
        /// <summary>
        /// UpdateCheck.Never leaves the version out of the per-column comparison. For byte[],
        /// object.Equals compares references, so assigning a different array with the same bytes
        /// still raises both events.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        /// <summary>
        /// Created once in the constructor and never swapped. The property setter calls Assign,
        /// which clears this set and adds the given items, running the remove callback for every
        /// old entry and the add callback for every new one.
        /// </summary>
        private EntitySet<LineKeyListEntry> _LineKeyListEntries;
        /// <summary>
        /// ThisKey names this list's key and OtherKey the entry's foreign key, so loading fetches
        /// entries whose LineKeyListID equals this one. The association Name matches the one on
        /// LineKeyListEntry.LineKeyList, and that shared name is how the two ends are paired.
        /// </summary>
        [Association(Name = "LineKeyList_LineKeyListEntry", Storage = "_LineKeyListEntries", ThisKey = "LineKeyListID", OtherKey = "LineKeyListID")]
        public EntitySet<LineKeyListEntry> LineKeyListEntries { get { return _LineKeyListEntries; } set { _LineKeyListEntries.Assign(value); } }
        /// <summary>
        /// The constructor wires the child set. The first callback runs when an entry is added and
        /// points that entry's LineKeyList at this list; the second runs when it is removed and
        /// sets that reference to null.
        /// </summary>
        public LineKeyList()
        {
            // Trace: list.LineKeyListEntries.Add(e) raises the list's PropertyChanging and sets
            // e.LineKeyList = list. That setter calls Add(e) on this same set, which EntitySet
            // ignores while it is already adding e, then copies list.LineKeyListID into
            // e.LineKeyListID. Add(null) throws ArgumentNullException before any callback runs.
            _LineKeyListEntries = new EntitySet<LineKeyListEntry>(e => { SendPropertyChanging(); e.LineKeyList = this; }, e => { SendPropertyChanging(); e.LineKeyList = null; });
        }
        /// <summary>
        /// Virtual so a subclass can override it. Raising with the shared empty-name args is all
        /// the change tracker needs.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        /// <summary>
        /// Builds new args on each call because each names its property. The null-conditional call
        /// skips evaluating the argument when nobody is subscribed, so unobserved entities allocate
        /// nothing.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.LineKeyListEntry")]
    public partial class LineKeyListEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Same shared empty-name args as LineKeyList. The field is private and static, so each
        /// entity class holds its own instance.
        /// </summary>
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        /// <summary>
        /// Handlers run synchronously inside the setter before the field is written. A handler that
        /// throws stops the setter with the old value still in place.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _LineKeyListEntryID;
        /// <summary>
        /// Identity of one line key row, filled in on insert. Two unsaved entries both read 0, so
        /// this value cannot tell them apart before submission.
        /// </summary>
        [Column(Storage = "_LineKeyListEntryID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int LineKeyListEntryID { get { return _LineKeyListEntryID; } set { if (!object.Equals(_LineKeyListEntryID, value)) { SendPropertyChanging(); _LineKeyListEntryID = value; SendPropertyChanged("LineKeyListEntryID"); } } }
        /// <summary>
        /// Foreign key to LineKeyList.LineKeyListID. The LineKeyList setter writes this field
        /// directly, so moving an entry raises PropertyChanged for "LineKeyList" but never for
        /// "LineKeyListID".
        /// </summary>
        private int _LineKeyListID;
        /// <summary>
        /// Assigning this property changes only the number. The LineKeyList reference and the entry
        /// sets of both the old and the new list stay as they were.
        /// </summary>
        [Column(Storage = "_LineKeyListID")]
        public int LineKeyListID { get { return _LineKeyListID; } set { if (!object.Equals(_LineKeyListID, value)) { SendPropertyChanging(); _LineKeyListID = value; SendPropertyChanged("LineKeyListID"); } } }
        private int _LineKeyNumber;
        /// <summary>
        /// Position of the key in its list. Nothing in these classes keeps these numbers unique or
        /// gap-free within a list, and the entry set holds entries in the order they were loaded or
        /// added, not sorted by this number.
        /// </summary>
        [Column(Storage = "_LineKeyNumber")]
        public int LineKeyNumber { get { return _LineKeyNumber; } set { if (!object.Equals(_LineKeyNumber, value)) { SendPropertyChanging(); _LineKeyNumber = value; SendPropertyChanged("LineKeyNumber"); } } }
        private string _ExtensionOutgoing;
        /// <summary>
        /// A single outgoing extension stored as one string; the setter does not parse or check it.
        /// </summary>
        [Column(Storage = "_ExtensionOutgoing")]
        public string ExtensionOutgoing { get { return _ExtensionOutgoing; } set { if (!object.Equals(_ExtensionOutgoing, value)) { SendPropertyChanging(); _ExtensionOutgoing = value; SendPropertyChanged("ExtensionOutgoing"); } } }
        private string _ExtensionsIncomming;
        /// <summary>
        /// The spelling follows the column. With no Name in the attribute, LINQ to SQL uses the
        /// member name as the column name, so renaming this property would also rename the column
        /// it maps to.
        /// </summary>
        [Column(Storage = "_ExtensionsIncomming")]
        public string ExtensionsIncomming { get { return _ExtensionsIncomming; } set { if (!object.Equals(_ExtensionsIncomming, value)) { SendPropertyChanging(); _ExtensionsIncomming = value; SendPropertyChanged("ExtensionsIncomming"); } } }
        private string _Label;
        /// <summary>
        /// A nullable text column. Replacing null with text, or text with null, always counts as a
        /// change.
        /// </summary>
        [Column(Storage = "_Label")]
        public string Label { get { return _Label; } set { if (!object.Equals(_Label, value)) { SendPropertyChanging(); _Label = value; SendPropertyChanged("Label"); } } }
        private bool _ExtOutByAdmin;
        /// <summary>
        /// bool is a value type, so these flag columns map as non-nullable and a new entry starts
        /// with false in each.
        /// </summary>
        [Column(Storage = "_ExtOutByAdmin")]
        public bool ExtOutByAdmin { get { return _ExtOutByAdmin; } set { if (!object.Equals(_ExtOutByAdmin, value)) { SendPropertyChanging(); _ExtOutByAdmin = value; SendPropertyChanged("ExtOutByAdmin"); } } }
        private bool _HideDialNumber;
        [Column(Storage = "_HideDialNumber")]
        public bool HideDialNumber { get { return _HideDialNumber; } set { if (!object.Equals(_HideDialNumber, value)) { SendPropertyChanging(); _HideDialNumber = value; SendPropertyChanged("HideDialNumber"); } } }
        private bool _EnableWrapUpTime;
        /// <summary>
        /// Paired with WrapUpTimeout below but stored separately. Switching this off leaves the
        /// timeout value untouched.
        /// </summary>
        [Column(Storage = "_EnableWrapUpTime")]
        public bool EnableWrapUpTime { get { return _EnableWrapUpTime; } set { if (!object.Equals(_EnableWrapUpTime, value)) { SendPropertyChanging(); _EnableWrapUpTime = value; SendPropertyChanged("EnableWrapUpTime"); } } }
        private Nullable<int> _WrapUpTimeout;
        /// <summary>
        /// Nullable: null is written as SQL NULL. Nothing links this setter to EnableWrapUpTime, so
        /// a timeout can be stored while wrap-up is off, and the setting can be on with no timeout.
        /// </summary>
        [Column(Storage = "_WrapUpTimeout")]
        public Nullable<int> WrapUpTimeout { get { return _WrapUpTimeout; } set { if (!object.Equals(_WrapUpTimeout, value)) { SendPropertyChanging(); _WrapUpTimeout = value; SendPropertyChanged("WrapUpTimeout"); } } }
        private bool _LineDisabled;
        /// <summary>
        /// LineDisabled and DefaultLine are independent flags. Nothing here stops several entries
        /// of one list from being DefaultLine, or a default entry from also being disabled.
        /// </summary>
        [Column(Storage = "_LineDisabled")]
        public bool LineDisabled { get { return _LineDisabled; } set { if (!object.Equals(_LineDisabled, value)) { SendPropertyChanging(); _LineDisabled = value; SendPropertyChanged("LineDisabled"); } } }
        private bool _DefaultLine;
        [Column(Storage = "_DefaultLine")]
        public bool DefaultLine { get { return _DefaultLine; } set { if (!object.Equals(_DefaultLine, value)) { SendPropertyChanging(); _DefaultLine = value; SendPropertyChanged("DefaultLine"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// The entry's own server-maintained version, separate from the list's. Changing an entry
        /// alters only this row's Timestamp, never the parent's.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        /// <summary>
        /// Parent reference, paired with LineKeyList.LineKeyListEntries by the shared association
        /// Name. IsForeignKey marks this end as the key holder, with ThisKey being the entry's
        /// LineKeyListID. A default EntityRef has no loaded or assigned value, which is why the
        /// setter's test lets the first assignment through even when it equals the current null.
        /// </summary>
        private EntityRef<LineKeyList> _LineKeyList;
        /// <summary>
        /// Setter trace: e is in list A (ID 3) and is set to B (ID 8). PropertyChanging fires, then
        /// the reference is cleared before A's set removes e, so A's remove callback, which sets
        /// e.LineKeyList to null, finds null already and does nothing. The reference becomes B, B's
        /// set adds e (its callback finds B in place), and LineKeyListID becomes 8. Assigning null
        /// instead ends with the key at 0.
        /// </summary>
        [Association(Name = "LineKeyList_LineKeyListEntry", Storage = "_LineKeyList", ThisKey = "LineKeyListID", OtherKey = "LineKeyListID", IsForeignKey = true)]
        public LineKeyList LineKeyList { get { return _LineKeyList.Entity; } set { LineKeyList previous = _LineKeyList.Entity; if (previous != value || !_LineKeyList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _LineKeyList.Entity = null; previous.LineKeyListEntries.Remove(this); } _LineKeyList.Entity = value; if (value != null) { value.LineKeyListEntries.Add(this); _LineKeyListID = value.LineKeyListID; } else { _LineKeyListID = default(int); } SendPropertyChanged("LineKeyList"); } } }
        /// <summary>
        /// Starts with no parent, so reading LineKeyList on a new entry gives null. When a
        /// DataContext materializes the entry it can give this field a deferred source, so the
        /// first read queries the parent list.
        /// </summary>
        public LineKeyListEntry()
        {
            _LineKeyList = default(EntityRef<LineKeyList>);
        }
        /// <summary>
        /// Raised by every setter of the entry, including the LineKeyList setter when the entry
        /// moves. The list's set callbacks also end up here through that setter, so adding an entry
        /// notifies both the list and the entry.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.HotKeyList")]
    public partial class HotKeyList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-name args; change tracking needs only the fact that something is about to
        /// change.
        /// </summary>
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        /// <summary>
        /// Handlers see the value as it was, because this fires before the field is written.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _HotKeyListID;
        /// <summary>
        /// Identity key read back only after insert. To build children before then, link them
        /// through HotKeyListEntries; at submit LINQ to SQL takes their HotKeyListID from the
        /// association once this row has its key.
        /// </summary>
        [Column(Storage = "_HotKeyListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int HotKeyListID { get { return _HotKeyListID; } set { if (!object.Equals(_HotKeyListID, value)) { SendPropertyChanging(); _HotKeyListID = value; SendPropertyChanged("HotKeyListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, a plain int with no association and no check here.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        /// <summary>
        /// List name, stored independently of DisplayName.
        /// </summary>
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time. It is not database-generated and is DateTime.MinValue on a new list until
        /// assigned.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        /// <summary>
        /// Not refreshed automatically; it keeps its last assigned value whatever else changes.
        /// </summary>
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        /// <summary>
        /// Null until an import time is assigned. Null and a value both round-trip unchanged
        /// through the nullable column.
        /// </summary>
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxHotKeyCount;
        /// <summary>
        /// Maximum number of hot keys for the list. No code here compares HotKeyListEntries with
        /// it.
        /// </summary>
        [Column(Storage = "_MaxHotKeyCount")]
        public int MaxHotKeyCount { get { return _MaxHotKeyCount; } set { if (!object.Equals(_MaxHotKeyCount, value)) { SendPropertyChanging(); _MaxHotKeyCount = value; SendPropertyChanged("MaxHotKeyCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Values assigned from code are not sent: IsDbGenerated leaves the column out of INSERT
        /// and UPDATE, and AutoSync.Always overwrites the field with the server's value afterwards.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        /// <summary>
        /// Always the same set object; assigning the property fills it through Assign rather than
        /// replacing it.
        /// </summary>
        private EntitySet<HotKeyListEntry> _HotKeyListEntries;
        /// <summary>
        /// Loaded by matching HotKeyListEntry.HotKeyListID against this list's HotKeyListID. The
        /// name is shared with HotKeyListEntry.HotKeyList.
        /// </summary>
        [Association(Name = "HotKeyList_HotKeyListEntry", Storage = "_HotKeyListEntries", ThisKey = "HotKeyListID", OtherKey = "HotKeyListID")]
        public EntitySet<HotKeyListEntry> HotKeyListEntries { get { return _HotKeyListEntries; } set { _HotKeyListEntries.Assign(value); } }
        public HotKeyList()
        {
            // Removal trace: list.HotKeyListEntries.Remove(e) raises the list's PropertyChanging
            // and sets e.HotKeyList = null. That setter clears the reference and calls Remove
            // again, which EntitySet ignores mid-removal, then sets e.HotKeyListID to 0. The entry
            // stays in memory with no parent; taking it out of the set does not delete its row.
            _HotKeyListEntries = new EntitySet<HotKeyListEntry>(e => { SendPropertyChanging(); e.HotKeyList = this; }, e => { SendPropertyChanging(); e.HotKeyList = null; });
        }
        /// <summary>
        /// Raised from both set callbacks before the entry changes, so the list is recorded as
        /// touched whenever its children move.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.HotKeyListEntry")]
    public partial class HotKeyListEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Per-class shared args for PropertyChanging, with an empty property name.
        /// </summary>
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _HotKeyListEntryID;
        /// <summary>
        /// Identity of one hot key row. It reads 0 before insert and the server's value afterwards.
        /// </summary>
        [Column(Storage = "_HotKeyListEntryID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int HotKeyListEntryID { get { return _HotKeyListEntryID; } set { if (!object.Equals(_HotKeyListEntryID, value)) { SendPropertyChanging(); _HotKeyListEntryID = value; SendPropertyChanged("HotKeyListEntryID"); } } }
        private int _HotKeyListID;
        /// <summary>
        /// Key of the owning list. The HotKeyList setter writes the field directly, and setting
        /// this property alone moves the entry into no set.
        /// </summary>
        [Column(Storage = "_HotKeyListID")]
        public int HotKeyListID { get { return _HotKeyListID; } set { if (!object.Equals(_HotKeyListID, value)) { SendPropertyChanging(); _HotKeyListID = value; SendPropertyChanged("HotKeyListID"); } } }
        private int _HotKeyNumber;
        /// <summary>
        /// Slot number of the key within its list. Nothing here keeps it unique.
        /// </summary>
        [Column(Storage = "_HotKeyNumber")]
        public int HotKeyNumber { get { return _HotKeyNumber; } set { if (!object.Equals(_HotKeyNumber, value)) { SendPropertyChanging(); _HotKeyNumber = value; SendPropertyChanged("HotKeyNumber"); } } }
        private bool _HotkeyCtrl;
        /// <summary>
        /// Ctrl, Shift and Alt are three independent non-nullable flags. Together with KeyCode and
        /// ScanCode they describe one key combination, and nothing here stops two entries in one
        /// list from holding the same combination.
        /// </summary>
        [Column(Storage = "_HotkeyCtrl")]
        public bool HotkeyCtrl { get { return _HotkeyCtrl; } set { if (!object.Equals(_HotkeyCtrl, value)) { SendPropertyChanging(); _HotkeyCtrl = value; SendPropertyChanged("HotkeyCtrl"); } } }
        private bool _HotkeyShift;
        [Column(Storage = "_HotkeyShift")]
        public bool HotkeyShift { get { return _HotkeyShift; } set { if (!object.Equals(_HotkeyShift, value)) { SendPropertyChanging(); _HotkeyShift = value; SendPropertyChanged("HotkeyShift"); } } }
        private bool _HotkeyAlt;
        [Column(Storage = "_HotkeyAlt")]
        public bool HotkeyAlt { get { return _HotkeyAlt; } set { if (!object.Equals(_HotkeyAlt, value)) { SendPropertyChanging(); _HotkeyAlt = value; SendPropertyChanged("HotkeyAlt"); } } }
        private int _KeyCode;
        /// <summary>
        /// Key code and scan code are stored as plain ints, with no conversion or range check. They
        /// are separate columns, so one can change without the other.
        /// </summary>
        [Column(Storage = "_KeyCode")]
        public int KeyCode { get { return _KeyCode; } set { if (!object.Equals(_KeyCode, value)) { SendPropertyChanging(); _KeyCode = value; SendPropertyChanged("KeyCode"); } } }
        private int _ScanCode;
        [Column(Storage = "_ScanCode")]
        public int ScanCode { get { return _ScanCode; } set { if (!object.Equals(_ScanCode, value)) { SendPropertyChanging(); _ScanCode = value; SendPropertyChanged("ScanCode"); } } }
        private int _Command;
        /// <summary>
        /// Action number bound to the key. It is a non-nullable int that starts at 0 on a new entry
        /// and is not interpreted in this class.
        /// </summary>
        [Column(Storage = "_Command")]
        public int Command { get { return _Command; } set { if (!object.Equals(_Command, value)) { SendPropertyChanging(); _Command = value; SendPropertyChanged("Command"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version used for the optimistic concurrency check on this row's updates
        /// and deletes.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        /// <summary>
        /// Parent reference, following the same EntityRef pattern as LineKeyListEntry.LineKeyList.
        /// </summary>
        private EntityRef<HotKeyList> _HotKeyList;
        /// <summary>
        /// If e already points at list and the reference has been loaded or assigned, setting
        /// e.HotKeyList = list does nothing. Setting a different list runs the full move, ending
        /// with HotKeyListID equal to the new list's key, or 0 when that list is unsaved or the
        /// value is null.
        /// </summary>
        [Association(Name = "HotKeyList_HotKeyListEntry", Storage = "_HotKeyList", ThisKey = "HotKeyListID", OtherKey = "HotKeyListID", IsForeignKey = true)]
        public HotKeyList HotKeyList { get { return _HotKeyList.Entity; } set { HotKeyList previous = _HotKeyList.Entity; if (previous != value || !_HotKeyList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _HotKeyList.Entity = null; previous.HotKeyListEntries.Remove(this); } _HotKeyList.Entity = value; if (value != null) { value.HotKeyListEntries.Add(this); _HotKeyListID = value.HotKeyListID; } else { _HotKeyListID = default(int); } SendPropertyChanged("HotKeyList"); } } }
        public HotKeyListEntry()
        {
            // A default EntityRef: no parent and no loaded value until one is assigned or loaded.
            _HotKeyList = default(EntityRef<HotKeyList>);
        }
        /// <summary>
        /// Also reached through the HotKeyList setter, so moving an entry between lists raises this
        /// once per move.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.UrlKeyList")]
    public partial class UrlKeyList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _UrlKeyListID;
        /// <summary>
        /// Key of the URL key list, assigned by the database when the row is inserted and copied
        /// back by AutoSync.OnInsert.
        /// </summary>
        [Column(Storage = "_UrlKeyListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int UrlKeyListID { get { return _UrlKeyListID; } set { if (!object.Equals(_UrlKeyListID, value)) { SendPropertyChanging(); _UrlKeyListID = value; SendPropertyChanged("UrlKeyListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID. Nothing here ties a user to one URL key list or checks the number.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        /// <summary>
        /// Name of the list, separate from DisplayName; both are nullable strings.
        /// </summary>
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Set only when assigned; a new list holds DateTime.MinValue.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        /// <summary>
        /// Nullable import time; null is stored as SQL NULL.
        /// </summary>
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxUrlKeyCount;
        /// <summary>
        /// Maximum number of URL keys, stored only; UrlKeyListEntries is not checked against it.
        /// </summary>
        [Column(Storage = "_MaxUrlKeyCount")]
        public int MaxUrlKeyCount { get { return _MaxUrlKeyCount; } set { if (!object.Equals(_MaxUrlKeyCount, value)) { SendPropertyChanging(); _MaxUrlKeyCount = value; SendPropertyChanged("MaxUrlKeyCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// CanBeNull = false declares the version column non-nullable in the mapping, while
        /// IsDbGenerated and AutoSync.Always leave its value entirely to the server.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<UrlKeyListEntry> _UrlKeyListEntries;
        /// <summary>
        /// Children are matched on UrlKeyListEntry.UrlKeyListID. The association Name ties this set
        /// to UrlKeyListEntry.UrlKeyList.
        /// </summary>
        [Association(Name = "UrlKeyList_UrlKeyListEntry", Storage = "_UrlKeyListEntries", ThisKey = "UrlKeyListID", OtherKey = "UrlKeyListID")]
        public EntitySet<UrlKeyListEntry> UrlKeyListEntries { get { return _UrlKeyListEntries; } set { _UrlKeyListEntries.Assign(value); } }
        public UrlKeyList()
        {
            // Both callbacks raise this list's PropertyChanging before touching the entry, so the
            // tracker holds the list's loaded values before its set changes, then assign the
            // entry's UrlKeyList.
            _UrlKeyListEntries = new EntitySet<UrlKeyListEntry>(e => { SendPropertyChanging(); e.UrlKeyList = this; }, e => { SendPropertyChanging(); e.UrlKeyList = null; });
        }
        /// <summary>
        /// Virtual notification hook shared by every setter and both set callbacks.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.UrlKeyListEntry")]
    public partial class UrlKeyListEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _UrlKeyListEntryID;
        /// <summary>
        /// Row identity generated on insert; 0 on a new entry.
        /// </summary>
        [Column(Storage = "_UrlKeyListEntryID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int UrlKeyListEntryID { get { return _UrlKeyListEntryID; } set { if (!object.Equals(_UrlKeyListEntryID, value)) { SendPropertyChanging(); _UrlKeyListEntryID = value; SendPropertyChanged("UrlKeyListEntryID"); } } }
        private int _UrlKeyListID;
        /// <summary>
        /// Foreign key to UrlKeyList.UrlKeyListID. It is written by the UrlKeyList setter without
        /// raising its own events.
        /// </summary>
        [Column(Storage = "_UrlKeyListID")]
        public int UrlKeyListID { get { return _UrlKeyListID; } set { if (!object.Equals(_UrlKeyListID, value)) { SendPropertyChanging(); _UrlKeyListID = value; SendPropertyChanged("UrlKeyListID"); } } }
        private int _UrlKeyNumber;
        /// <summary>
        /// Key slot number in the list. Not checked for uniqueness or range here.
        /// </summary>
        [Column(Storage = "_UrlKeyNumber")]
        public int UrlKeyNumber { get { return _UrlKeyNumber; } set { if (!object.Equals(_UrlKeyNumber, value)) { SendPropertyChanging(); _UrlKeyNumber = value; SendPropertyChanged("UrlKeyNumber"); } } }
        private string _CommandLine;
        /// <summary>
        /// Command line kept as one string. Nothing in this class splits, quotes or checks it.
        /// </summary>
        [Column(Storage = "_CommandLine")]
        public string CommandLine { get { return _CommandLine; } set { if (!object.Equals(_CommandLine, value)) { SendPropertyChanging(); _CommandLine = value; SendPropertyChanged("CommandLine"); } } }
        private string _CurrentDirectory;
        /// <summary>
        /// Working directory for the command, stored as given; null is accepted.
        /// </summary>
        [Column(Storage = "_CurrentDirectory")]
        public string CurrentDirectory { get { return _CurrentDirectory; } set { if (!object.Equals(_CurrentDirectory, value)) { SendPropertyChanging(); _CurrentDirectory = value; SendPropertyChanged("CurrentDirectory"); } } }
        private string _Label;
        /// <summary>
        /// Caption text for the key, nullable.
        /// </summary>
        [Column(Storage = "_Label")]
        public string Label { get { return _Label; } set { if (!object.Equals(_Label, value)) { SendPropertyChanging(); _Label = value; SendPropertyChanged("Label"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// The entry's own row version, refreshed from the server after each insert and update.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private string _UserBitmap;
        /// <summary>
        /// Declared after Timestamp, but LINQ to SQL binds columns by name, so its place among the
        /// members does not affect the mapping. Stored as a nullable string with no conversion
        /// here.
        /// </summary>
        [Column(Storage = "_UserBitmap")]
        public string UserBitmap { get { return _UserBitmap; } set { if (!object.Equals(_UserBitmap, value)) { SendPropertyChanging(); _UserBitmap = value; SendPropertyChanged("UserBitmap"); } } }
        private EntityRef<UrlKeyList> _UrlKeyList;
        /// <summary>
        /// Parent end of UrlKeyList_UrlKeyListEntry. Setting it adds this entry to the new list's
        /// UrlKeyListEntries and copies that list's key, or sets the key to 0 for null.
        /// </summary>
        [Association(Name = "UrlKeyList_UrlKeyListEntry", Storage = "_UrlKeyList", ThisKey = "UrlKeyListID", OtherKey = "UrlKeyListID", IsForeignKey = true)]
        public UrlKeyList UrlKeyList { get { return _UrlKeyList.Entity; } set { UrlKeyList previous = _UrlKeyList.Entity; if (previous != value || !_UrlKeyList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _UrlKeyList.Entity = null; previous.UrlKeyListEntries.Remove(this); } _UrlKeyList.Entity = value; if (value != null) { value.UrlKeyListEntries.Add(this); _UrlKeyListID = value.UrlKeyListID; } else { _UrlKeyListID = default(int); } SendPropertyChanged("UrlKeyList"); } } }
        public UrlKeyListEntry()
        {
            // Starts with no parent reference.
            _UrlKeyList = default(EntityRef<UrlKeyList>);
        }
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.PhoneSetting")]
    public partial class PhoneSetting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _PhoneSettingID;
        /// <summary>
        /// Identity of the phone settings row, generated on insert.
        /// </summary>
        [Column(Storage = "_PhoneSettingID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int PhoneSettingID { get { return _PhoneSettingID; } set { if (!object.Equals(_PhoneSettingID, value)) { SendPropertyChanging(); _PhoneSettingID = value; SendPropertyChanged("PhoneSettingID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID. Nothing here limits a user to one row, or one row per phone type.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _PhoneType;
        /// <summary>
        /// Phone model as a nullable string; it is not interpreted in this class.
        /// </summary>
        [Column(Storage = "_PhoneType")]
        public string PhoneType { get { return _PhoneType; } set { if (!object.Equals(_PhoneType, value)) { SendPropertyChanging(); _PhoneType = value; SendPropertyChanged("PhoneType"); } } }
        private Nullable<int> _RingingToneInternal;
        /// <summary>
        /// Every tone and volume value here is a Nullable&lt;int&gt;, so a row can leave a setting
        /// as SQL NULL. Going from null to 0 raises both events, because object.Equals treats a
        /// boxed 0 and null as different.
        /// </summary>
        [Column(Storage = "_RingingToneInternal")]
        public Nullable<int> RingingToneInternal { get { return _RingingToneInternal; } set { if (!object.Equals(_RingingToneInternal, value)) { SendPropertyChanging(); _RingingToneInternal = value; SendPropertyChanged("RingingToneInternal"); } } }
        private Nullable<int> _VolumeOfRingingToneInternal;
        /// <summary>
        /// Volume for the internal ringing tone, nullable and not range-checked.
        /// </summary>
        [Column(Storage = "_VolumeOfRingingToneInternal")]
        public Nullable<int> VolumeOfRingingToneInternal { get { return _VolumeOfRingingToneInternal; } set { if (!object.Equals(_VolumeOfRingingToneInternal, value)) { SendPropertyChanging(); _VolumeOfRingingToneInternal = value; SendPropertyChanged("VolumeOfRingingToneInternal"); } } }
        private Nullable<int> _RingingToneExternal;
        /// <summary>
        /// External ringing tone number, stored independently of the internal one.
        /// </summary>
        [Column(Storage = "_RingingToneExternal")]
        public Nullable<int> RingingToneExternal { get { return _RingingToneExternal; } set { if (!object.Equals(_RingingToneExternal, value)) { SendPropertyChanging(); _RingingToneExternal = value; SendPropertyChanged("RingingToneExternal"); } } }
        private Nullable<int> _VolumeOfRingingToneExternal;
        [Column(Storage = "_VolumeOfRingingToneExternal")]
        public Nullable<int> VolumeOfRingingToneExternal { get { return _VolumeOfRingingToneExternal; } set { if (!object.Equals(_VolumeOfRingingToneExternal, value)) { SendPropertyChanging(); _VolumeOfRingingToneExternal = value; SendPropertyChanged("VolumeOfRingingToneExternal"); } } }
        private Nullable<int> _VolumeOfHandsfreeSpeaker;
        /// <summary>
        /// Speaker and microphone volumes are separate nullable columns. The setters accept any
        /// int, negative values included.
        /// </summary>
        [Column(Storage = "_VolumeOfHandsfreeSpeaker")]
        public Nullable<int> VolumeOfHandsfreeSpeaker { get { return _VolumeOfHandsfreeSpeaker; } set { if (!object.Equals(_VolumeOfHandsfreeSpeaker, value)) { SendPropertyChanging(); _VolumeOfHandsfreeSpeaker = value; SendPropertyChanged("VolumeOfHandsfreeSpeaker"); } } }
        private Nullable<int> _VolumeOfHandsetSpeaker;
        [Column(Storage = "_VolumeOfHandsetSpeaker")]
        public Nullable<int> VolumeOfHandsetSpeaker { get { return _VolumeOfHandsetSpeaker; } set { if (!object.Equals(_VolumeOfHandsetSpeaker, value)) { SendPropertyChanging(); _VolumeOfHandsetSpeaker = value; SendPropertyChanged("VolumeOfHandsetSpeaker"); } } }
        private Nullable<int> _VolumeOfHeadsetSpeaker;
        [Column(Storage = "_VolumeOfHeadsetSpeaker")]
        public Nullable<int> VolumeOfHeadsetSpeaker { get { return _VolumeOfHeadsetSpeaker; } set { if (!object.Equals(_VolumeOfHeadsetSpeaker, value)) { SendPropertyChanging(); _VolumeOfHeadsetSpeaker = value; SendPropertyChanged("VolumeOfHeadsetSpeaker"); } } }
        private Nullable<int> _VolumeOfHandsfreeMicrophone;
        [Column(Storage = "_VolumeOfHandsfreeMicrophone")]
        public Nullable<int> VolumeOfHandsfreeMicrophone { get { return _VolumeOfHandsfreeMicrophone; } set { if (!object.Equals(_VolumeOfHandsfreeMicrophone, value)) { SendPropertyChanging(); _VolumeOfHandsfreeMicrophone = value; SendPropertyChanged("VolumeOfHandsfreeMicrophone"); } } }
        private Nullable<int> _SelfLabelingFlags;
        /// <summary>
        /// Flag bits are stored as one nullable int. No bit of it is read or checked in this class.
        /// </summary>
        [Column(Storage = "_SelfLabelingFlags")]
        public Nullable<int> SelfLabelingFlags { get { return _SelfLabelingFlags; } set { if (!object.Equals(_SelfLabelingFlags, value)) { SendPropertyChanging(); _SelfLabelingFlags = value; SendPropertyChanged("SelfLabelingFlags"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time, which stays DateTime.MinValue until assigned.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        /// <summary>
        /// Updated only by assignment, never by changes to other columns or to the prog keys.
        /// </summary>
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxProgKeyCount;
        /// <summary>
        /// Bound on the number of prog keys. PhoneSettingProgKeys is not checked against it here,
        /// and it is a non-nullable int, unlike the settings above.
        /// </summary>
        [Column(Storage = "_MaxProgKeyCount")]
        public int MaxProgKeyCount { get { return _MaxProgKeyCount; } set { if (!object.Equals(_MaxProgKeyCount, value)) { SendPropertyChanging(); _MaxProgKeyCount = value; SendPropertyChanged("MaxProgKeyCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Concurrency version of this row, written by the server.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private Nullable<int> _LcdContrastValue;
        /// <summary>
        /// Contrast values come after Timestamp. The order has no effect on the mapping because
        /// columns are matched by name.
        /// </summary>
        [Column(Storage = "_LcdContrastValue")]
        public Nullable<int> LcdContrastValue { get { return _LcdContrastValue; } set { if (!object.Equals(_LcdContrastValue, value)) { SendPropertyChanging(); _LcdContrastValue = value; SendPropertyChanged("LcdContrastValue"); } } }
        private Nullable<int> _LabelContrastValue;
        [Column(Storage = "_LabelContrastValue")]
        public Nullable<int> LabelContrastValue { get { return _LabelContrastValue; } set { if (!object.Equals(_LabelContrastValue, value)) { SendPropertyChanging(); _LabelContrastValue = value; SendPropertyChanged("LabelContrastValue"); } } }
        private Nullable<int> _OptionLabelContrastValue1;
        /// <summary>
        /// Four numbered nullable columns rather than a collection, so each option label contrast
        /// must be read and written through its own property.
        /// </summary>
        [Column(Storage = "_OptionLabelContrastValue1")]
        public Nullable<int> OptionLabelContrastValue1 { get { return _OptionLabelContrastValue1; } set { if (!object.Equals(_OptionLabelContrastValue1, value)) { SendPropertyChanging(); _OptionLabelContrastValue1 = value; SendPropertyChanged("OptionLabelContrastValue1"); } } }
        private Nullable<int> _OptionLabelContrastValue2;
        [Column(Storage = "_OptionLabelContrastValue2")]
        public Nullable<int> OptionLabelContrastValue2 { get { return _OptionLabelContrastValue2; } set { if (!object.Equals(_OptionLabelContrastValue2, value)) { SendPropertyChanging(); _OptionLabelContrastValue2 = value; SendPropertyChanged("OptionLabelContrastValue2"); } } }
        private Nullable<int> _OptionLabelContrastValue3;
        [Column(Storage = "_OptionLabelContrastValue3")]
        public Nullable<int> OptionLabelContrastValue3 { get { return _OptionLabelContrastValue3; } set { if (!object.Equals(_OptionLabelContrastValue3, value)) { SendPropertyChanging(); _OptionLabelContrastValue3 = value; SendPropertyChanged("OptionLabelContrastValue3"); } } }
        private Nullable<int> _OptionLabelContrastValue4;
        [Column(Storage = "_OptionLabelContrastValue4")]
        public Nullable<int> OptionLabelContrastValue4 { get { return _OptionLabelContrastValue4; } set { if (!object.Equals(_OptionLabelContrastValue4, value)) { SendPropertyChanging(); _OptionLabelContrastValue4 = value; SendPropertyChanged("OptionLabelContrastValue4"); } } }
        private EntitySet<PhoneSettingProgKey> _PhoneSettingProgKeys;
        /// <summary>
        /// One-to-many from PhoneSetting to PhoneSettingProgKey, keyed on PhoneSettingID at both
        /// ends.
        /// </summary>
        [Association(Name = "PhoneSetting_PhoneSettingProgKey", Storage = "_PhoneSettingProgKeys", ThisKey = "PhoneSettingID", OtherKey = "PhoneSettingID")]
        public EntitySet<PhoneSettingProgKey> PhoneSettingProgKeys { get { return _PhoneSettingProgKeys; } set { _PhoneSettingProgKeys.Assign(value); } }
        public PhoneSetting()
        {
            // Adding a prog key to this set points its PhoneSetting at this row and copies
            // PhoneSettingID. Removing it sets that reference to null and the key to 0.
            _PhoneSettingProgKeys = new EntitySet<PhoneSettingProgKey>(e => { SendPropertyChanging(); e.PhoneSetting = this; }, e => { SendPropertyChanging(); e.PhoneSetting = null; });
        }
        /// <summary>
        /// Also raised from the prog key set callbacks before a child is attached or detached.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.PhoneSettingProgKey")]
    public partial class PhoneSettingProgKey : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _PhoneSettingProgKeyID;
        /// <summary>
        /// Identity of one prog key row; 0 until the insert is read back.
        /// </summary>
        [Column(Storage = "_PhoneSettingProgKeyID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int PhoneSettingProgKeyID { get { return _PhoneSettingProgKeyID; } set { if (!object.Equals(_PhoneSettingProgKeyID, value)) { SendPropertyChanging(); _PhoneSettingProgKeyID = value; SendPropertyChanged("PhoneSettingProgKeyID"); } } }
        private int _PhoneSettingID;
        /// <summary>
        /// Key of the owning PhoneSetting. Changing it directly leaves the PhoneSetting reference
        /// and both sets as they were.
        /// </summary>
        [Column(Storage = "_PhoneSettingID")]
        public int PhoneSettingID { get { return _PhoneSettingID; } set { if (!object.Equals(_PhoneSettingID, value)) { SendPropertyChanging(); _PhoneSettingID = value; SendPropertyChanged("PhoneSettingID"); } } }
        private int _ProgKeyNumber;
        /// <summary>
        /// Number of the programmable key; uniqueness within one phone setting is not enforced
        /// here.
        /// </summary>
        [Column(Storage = "_ProgKeyNumber")]
        public int ProgKeyNumber { get { return _ProgKeyNumber; } set { if (!object.Equals(_ProgKeyNumber, value)) { SendPropertyChanging(); _ProgKeyNumber = value; SendPropertyChanged("ProgKeyNumber"); } } }
        private int _ItspKeyCode;
        /// <summary>
        /// Key code stored as a plain int with no mapping to any enumeration in this class.
        /// </summary>
        [Column(Storage = "_ItspKeyCode")]
        public int ItspKeyCode { get { return _ItspKeyCode; } set { if (!object.Equals(_ItspKeyCode, value)) { SendPropertyChanging(); _ItspKeyCode = value; SendPropertyChanged("ItspKeyCode"); } } }
        private int _SortOfKey;
        /// <summary>
        /// SortOfKey and Mapping are non-nullable ints; their values are not interpreted here.
        /// </summary>
        [Column(Storage = "_SortOfKey")]
        public int SortOfKey { get { return _SortOfKey; } set { if (!object.Equals(_SortOfKey, value)) { SendPropertyChanging(); _SortOfKey = value; SendPropertyChanged("SortOfKey"); } } }
        private int _Mapping;
        [Column(Storage = "_Mapping")]
        public int Mapping { get { return _Mapping; } set { if (!object.Equals(_Mapping, value)) { SendPropertyChanging(); _Mapping = value; SendPropertyChanged("Mapping"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Row version maintained by the server.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<PhoneSetting> _PhoneSetting;
        /// <summary>
        /// Trace: assigning PhoneSetting = s (ID 12) to a key with no parent yet. previous is null,
        /// so nothing is removed; the reference becomes s, s.PhoneSettingProgKeys gains the key,
        /// and PhoneSettingID becomes 12. If s is unsaved, PhoneSettingID becomes 0 instead.
        /// </summary>
        [Association(Name = "PhoneSetting_PhoneSettingProgKey", Storage = "_PhoneSetting", ThisKey = "PhoneSettingID", OtherKey = "PhoneSettingID", IsForeignKey = true)]
        public PhoneSetting PhoneSetting { get { return _PhoneSetting.Entity; } set { PhoneSetting previous = _PhoneSetting.Entity; if (previous != value || !_PhoneSetting.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _PhoneSetting.Entity = null; previous.PhoneSettingProgKeys.Remove(this); } _PhoneSetting.Entity = value; if (value != null) { value.PhoneSettingProgKeys.Add(this); _PhoneSettingID = value.PhoneSettingID; } else { _PhoneSettingID = default(int); } SendPropertyChanged("PhoneSetting"); } } }
        public PhoneSettingProgKey()
        {
            // A new prog key has no PhoneSetting until one is assigned or loaded.
            _PhoneSetting = default(EntityRef<PhoneSetting>);
        }
        /// <summary>
        /// Raised before each change to the prog key, including its move between phone settings.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.Tab")]
    public partial class Tab : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared empty-name args for this class.
        /// </summary>
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _TabID;
        /// <summary>
        /// Identity of the tab row, generated on insert.
        /// </summary>
        [Column(Storage = "_TabID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int TabID { get { return _TabID; } set { if (!object.Equals(_TabID, value)) { SendPropertyChanging(); _TabID = value; SendPropertyChanged("TabID"); } } }
        private int _TabListID;
        /// <summary>
        /// Foreign key to TabList.TabListID. The TabList setter writes it directly and keeps it in
        /// step with the reference.
        /// </summary>
        [Column(Storage = "_TabListID")]
        public int TabListID { get { return _TabListID; } set { if (!object.Equals(_TabListID, value)) { SendPropertyChanging(); _TabListID = value; SendPropertyChanged("TabListID"); } } }
        private int _TabNumber;
        /// <summary>
        /// Order of the tab within its list. TabList.Tabs holds tabs in load or add order, not
        /// sorted by this number.
        /// </summary>
        [Column(Storage = "_TabNumber")]
        public int TabNumber { get { return _TabNumber; } set { if (!object.Equals(_TabNumber, value)) { SendPropertyChanging(); _TabNumber = value; SendPropertyChanged("TabNumber"); } } }
        private string _Title;
        /// <summary>
        /// Tab caption, a nullable string.
        /// </summary>
        [Column(Storage = "_Title")]
        public string Title { get { return _Title; } set { if (!object.Equals(_Title, value)) { SendPropertyChanging(); _Title = value; SendPropertyChanged("Title"); } } }
        private int _GroupID;
        /// <summary>
        /// A plain int column. Unlike TabListID it has no association here, so no group is loaded
        /// or checked through it.
        /// </summary>
        [Column(Storage = "_GroupID")]
        public int GroupID { get { return _GroupID; } set { if (!object.Equals(_GroupID, value)) { SendPropertyChanging(); _GroupID = value; SendPropertyChanged("GroupID"); } } }
        private int _PageNumber;
        /// <summary>
        /// Page number stored with the tab, not range-checked.
        /// </summary>
        [Column(Storage = "_PageNumber")]
        public int PageNumber { get { return _PageNumber; } set { if (!object.Equals(_PageNumber, value)) { SendPropertyChanging(); _PageNumber = value; SendPropertyChanged("PageNumber"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the tab row.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<TabList> _TabList;
        /// <summary>
        /// The set on the other side is named Tabs, and the setter adds to and removes from it
        /// under that name.
        /// </summary>
        [Association(Name = "TabList_Tab", Storage = "_TabList", ThisKey = "TabListID", OtherKey = "TabListID", IsForeignKey = true)]
        public TabList TabList { get { return _TabList.Entity; } set { TabList previous = _TabList.Entity; if (previous != value || !_TabList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _TabList.Entity = null; previous.Tabs.Remove(this); } _TabList.Entity = value; if (value != null) { value.Tabs.Add(this); _TabListID = value.TabListID; } else { _TabListID = default(int); } SendPropertyChanged("TabList"); } } }
        public Tab()
        {
            // No TabList until one is assigned or loaded.
            _TabList = default(EntityRef<TabList>);
        }
        /// <summary>
        /// Raised before any tab column or the parent reference changes.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.TabList")]
    public partial class TabList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _TabListID;
        /// <summary>
        /// Identity of the tab list, read back after insert.
        /// </summary>
        [Column(Storage = "_TabListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int TabListID { get { return _TabListID; } set { if (!object.Equals(_TabListID, value)) { SendPropertyChanging(); _TabListID = value; SendPropertyChanged("TabListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, a plain unchecked int.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time; DateTime.MinValue until assigned.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        /// <summary>
        /// Not touched when tabs are added or removed.
        /// </summary>
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        /// <summary>
        /// Import time, nullable.
        /// </summary>
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxCount;
        /// <summary>
        /// Named MaxCount rather than after its items. Like the other lists' maximums, it is stored
        /// but never checked against Tabs here.
        /// </summary>
        [Column(Storage = "_MaxCount")]
        public int MaxCount { get { return _MaxCount; } set { if (!object.Equals(_MaxCount, value)) { SendPropertyChanging(); _MaxCount = value; SendPropertyChanged("MaxCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Row version of the list, independent of the tabs' versions.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<Tab> _Tabs;
        /// <summary>
        /// Loads every Tab whose TabListID equals this list's key.
        /// </summary>
        [Association(Name = "TabList_Tab", Storage = "_Tabs", ThisKey = "TabListID", OtherKey = "TabListID")]
        public EntitySet<Tab> Tabs { get { return _Tabs; } set { _Tabs.Assign(value); } }
        public TabList()
        {
            // Assign trace: tabList.Tabs = new[] { t1 } with t1 in list L. Assign removes the
            // current tabs, setting each one's TabList to null. Adding t1 then sets t1.TabList to
            // this list, whose setter first removes t1 from L.Tabs and then copies this TabListID.
            _Tabs = new EntitySet<Tab>(e => { SendPropertyChanging(); e.TabList = this; }, e => { SendPropertyChanging(); e.TabList = null; });
        }
        /// <summary>
        /// Raised from both Tabs callbacks before a tab joins or leaves.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.CallbackOnBusyList")]
    public partial class CallbackOnBusyList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _CallbackOnBusyListID;
        /// <summary>
        /// Identity of the callback list, generated on insert.
        /// </summary>
        [Column(Storage = "_CallbackOnBusyListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int CallbackOnBusyListID { get { return _CallbackOnBusyListID; } set { if (!object.Equals(_CallbackOnBusyListID, value)) { SendPropertyChanging(); _CallbackOnBusyListID = value; SendPropertyChanged("CallbackOnBusyListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID; no association.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        /// <summary>
        /// Changes only when assigned.
        /// </summary>
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private DateTime? _Imported;
        /// <summary>
        /// Declared as DateTime?, the same Nullable&lt;DateTime&gt; type as the other lists'
        /// Imported columns.
        /// </summary>
        [Column(Storage = "_Imported")]
        public DateTime? Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxCount;
        /// <summary>
        /// Maximum item count, stored only; CallbackOnBusyItems is not checked against it.
        /// </summary>
        [Column(Storage = "_MaxCount")]
        public int MaxCount { get { return _MaxCount; } set { if (!object.Equals(_MaxCount, value)) { SendPropertyChanging(); _MaxCount = value; SendPropertyChanged("MaxCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version for concurrency checks on this list.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<CallbackOnBusyItem> _CallbackOnBusyItems;
        /// <summary>
        /// Loads items whose CallbackOnBusyListID matches this key.
        /// </summary>
        [Association(Name = "CallbackOnBusyList_CallbackOnBusyItem", Storage = "_CallbackOnBusyItems", ThisKey = "CallbackOnBusyListID", OtherKey = "CallbackOnBusyListID")]
        public EntitySet<CallbackOnBusyItem> CallbackOnBusyItems { get { return _CallbackOnBusyItems; } set { _CallbackOnBusyItems.Assign(value); } }
        public CallbackOnBusyList()
        {
            // Add and remove callbacks set or clear each item's CallbackOnBusyList, which keeps
            // its foreign key in step.
            _CallbackOnBusyItems = new EntitySet<CallbackOnBusyItem>(e => { SendPropertyChanging(); e.CallbackOnBusyList = this; }, e => { SendPropertyChanging(); e.CallbackOnBusyList = null; });
        }
        /// <summary>
        /// Also fired by the item set callbacks.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.CallbackOnBusyItem")]
    public partial class CallbackOnBusyItem : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _CallbackOnBusyItemID;
        /// <summary>
        /// Identity of the item row, generated on insert.
        /// </summary>
        [Column(Storage = "_CallbackOnBusyItemID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int CallbackOnBusyItemID { get { return _CallbackOnBusyItemID; } set { if (!object.Equals(_CallbackOnBusyItemID, value)) { SendPropertyChanging(); _CallbackOnBusyItemID = value; SendPropertyChanged("CallbackOnBusyItemID"); } } }
        private int _CallbackOnBusyListID;
        /// <summary>
        /// Key of the owning callback list. The CallbackOnBusyList setter writes it, or writes 0
        /// for null.
        /// </summary>
        [Column(Storage = "_CallbackOnBusyListID")]
        public int CallbackOnBusyListID { get { return _CallbackOnBusyListID; } set { if (!object.Equals(_CallbackOnBusyListID, value)) { SendPropertyChanging(); _CallbackOnBusyListID = value; SendPropertyChanged("CallbackOnBusyListID"); } } }
        private int _CallbackOnBusyItemNumber;
        /// <summary>
        /// Number of the item in its list; not kept unique or contiguous here.
        /// </summary>
        [Column(Storage = "_CallbackOnBusyItemNumber")]
        public int CallbackOnBusyItemNumber { get { return _CallbackOnBusyItemNumber; } set { if (!object.Equals(_CallbackOnBusyItemNumber, value)) { SendPropertyChanging(); _CallbackOnBusyItemNumber = value; SendPropertyChanged("CallbackOnBusyItemNumber"); } } }
        private int _ItemId;
        /// <summary>
        /// A separate int column from the generated key CallbackOnBusyItemID. The database does not
        /// fill it, so it holds whatever value is assigned, 0 on a new item.
        /// </summary>
        [Column(Storage = "_ItemId")]
        public int ItemId { get { return _ItemId; } set { if (!object.Equals(_ItemId, value)) { SendPropertyChanging(); _ItemId = value; SendPropertyChanged("ItemId"); } } }
        private DateTime _Time;
        /// <summary>
        /// Non-nullable time; a new item holds DateTime.MinValue until one is assigned.
        /// </summary>
        [Column(Storage = "_Time")]
        public DateTime Time { get { return _Time; } set { if (!object.Equals(_Time, value)) { SendPropertyChanging(); _Time = value; SendPropertyChanged("Time"); } } }
        private string _PeersNumber;
        /// <summary>
        /// Peer's number as a nullable string.
        /// </summary>
        [Column(Storage = "_PeersNumber")]
        public string PeersNumber { get { return _PeersNumber; } set { if (!object.Equals(_PeersNumber, value)) { SendPropertyChanging(); _PeersNumber = value; SendPropertyChanged("PeersNumber"); } } }
        private string _PeersPbxUserName;
        /// <summary>
        /// Peer's PBX user name, stored independently of PeersNumber.
        /// </summary>
        [Column(Storage = "_PeersPbxUserName")]
        public string PeersPbxUserName { get { return _PeersPbxUserName; } set { if (!object.Equals(_PeersPbxUserName, value)) { SendPropertyChanging(); _PeersPbxUserName = value; SendPropertyChanged("PeersPbxUserName"); } } }
        private int? _PeerUserId;
        /// <summary>
        /// Nullable: null is stored as SQL NULL. PeersNumber and PeersPbxUserName are kept whether
        /// or not this is set.
        /// </summary>
        [Column(Storage = "_PeerUserId")]
        public int? PeerUserId { get { return _PeerUserId; } set { if (!object.Equals(_PeerUserId, value)) { SendPropertyChanging(); _PeerUserId = value; SendPropertyChanged("PeerUserId"); } } }
        private string _OwnExtension;
        /// <summary>
        /// The item's own extension as text.
        /// </summary>
        [Column(Storage = "_OwnExtension")]
        public string OwnExtension { get { return _OwnExtension; } set { if (!object.Equals(_OwnExtension, value)) { SendPropertyChanging(); _OwnExtension = value; SendPropertyChanged("OwnExtension"); } } }
        private bool _Singaled;
        /// <summary>
        /// The spelling follows the column, since the member name becomes the column name. The flag
        /// starts false on a new item.
        /// </summary>
        [Column(Storage = "_Singaled")]
        public bool Singaled { get { return _Singaled; } set { if (!object.Equals(_Singaled, value)) { SendPropertyChanging(); _Singaled = value; SendPropertyChanged("Singaled"); } } }
        private int _OwnLine;
        /// <summary>
        /// Line number on this side, a non-nullable int starting at 0.
        /// </summary>
        [Column(Storage = "_OwnLine")]
        public int OwnLine { get { return _OwnLine; } set { if (!object.Equals(_OwnLine, value)) { SendPropertyChanging(); _OwnLine = value; SendPropertyChanged("OwnLine"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written row version of the item.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<CallbackOnBusyList> _CallbackOnBusyList;
        /// <summary>
        /// Parent end of CallbackOnBusyList_CallbackOnBusyItem. Assigning it moves the item into
        /// the new list's CallbackOnBusyItems and copies that list's key.
        /// </summary>
        [Association(Name = "CallbackOnBusyList_CallbackOnBusyItem", Storage = "_CallbackOnBusyList", ThisKey = "CallbackOnBusyListID", OtherKey = "CallbackOnBusyListID", IsForeignKey = true)]
        public CallbackOnBusyList CallbackOnBusyList { get { return _CallbackOnBusyList.Entity; } set { CallbackOnBusyList previous = _CallbackOnBusyList.Entity; if (previous != value || !_CallbackOnBusyList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _CallbackOnBusyList.Entity = null; previous.CallbackOnBusyItems.Remove(this); } _CallbackOnBusyList.Entity = value; if (value != null) { value.CallbackOnBusyItems.Add(this); _CallbackOnBusyListID = value.CallbackOnBusyListID; } else { _CallbackOnBusyListID = default(int); } SendPropertyChanged("CallbackOnBusyList"); } } }
        public CallbackOnBusyItem()
        {
            // An item starts without a parent reference.
            _CallbackOnBusyList = default(EntityRef<CallbackOnBusyList>);
        }
        /// <summary>
        /// Raised before every column change of the item.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.ClientUserDataList")]
    public partial class ClientUserDataList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _ClientUserDataListID;
        /// <summary>
        /// Identity of the user data list, generated on insert.
        /// </summary>
        [Column(Storage = "_ClientUserDataListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int ClientUserDataListID { get { return _ClientUserDataListID; } set { if (!object.Equals(_ClientUserDataListID, value)) { SendPropertyChanging(); _ClientUserDataListID = value; SendPropertyChanged("ClientUserDataListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, unchecked here.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time, set only by assignment.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private DateTime? _Imported;
        /// <summary>
        /// Nullable import time.
        /// </summary>
        [Column(Storage = "_Imported")]
        public DateTime? Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxCount;
        /// <summary>
        /// Maximum entry count, stored only.
        /// </summary>
        [Column(Storage = "_MaxCount")]
        public int MaxCount { get { return _MaxCount; } set { if (!object.Equals(_MaxCount, value)) { SendPropertyChanging(); _MaxCount = value; SendPropertyChanged("MaxCount"); } } }
        private int _Filter;
        /// <summary>
        /// An int column stored with the list. No code here applies it to
        /// ClientUserDataListEntries.
        /// </summary>
        [Column(Storage = "_Filter")]
        public int Filter { get { return _Filter; } set { if (!object.Equals(_Filter, value)) { SendPropertyChanging(); _Filter = value; SendPropertyChanged("Filter"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Row version of the list, written by the server.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<ClientUserDataListEntry> _ClientUserDataListEntries;
        /// <summary>
        /// Entries of this list. Each entry also belongs to a ClientUserDataKey, so one entry sits
        /// in two sets at once, and the two are maintained separately.
        /// </summary>
        [Association(Name = "ClientUserDataList_ClientUserDataListEntry", Storage = "_ClientUserDataListEntries", ThisKey = "ClientUserDataListID", OtherKey = "ClientUserDataListID")]
        public EntitySet<ClientUserDataListEntry> ClientUserDataListEntries { get { return _ClientUserDataListEntries; } set { _ClientUserDataListEntries.Assign(value); } }
        public ClientUserDataList()
        {
            // The callbacks set only the entry's ClientUserDataList. Adding an entry here leaves
            // its ClientUserDataKey untouched.
            _ClientUserDataListEntries = new EntitySet<ClientUserDataListEntry>(e => { SendPropertyChanging(); e.ClientUserDataList = this; }, e => { SendPropertyChanging(); e.ClientUserDataList = null; });
        }
        /// <summary>
        /// Raised from both entry set callbacks before an entry joins or leaves.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.ClientUserDataListEntry")]
    public partial class ClientUserDataListEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _ClientUserDataListEntryID;
        /// <summary>
        /// Identity of the entry row, generated on insert.
        /// </summary>
        [Column(Storage = "_ClientUserDataListEntryID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int ClientUserDataListEntryID { get { return _ClientUserDataListEntryID; } set { if (!object.Equals(_ClientUserDataListEntryID, value)) { SendPropertyChanging(); _ClientUserDataListEntryID = value; SendPropertyChanged("ClientUserDataListEntryID"); } } }
        private int _ClientUserDataListID;
        /// <summary>
        /// Key of the owning list, written by the ClientUserDataList setter.
        /// </summary>
        [Column(Storage = "_ClientUserDataListID")]
        public int ClientUserDataListID { get { return _ClientUserDataListID; } set { if (!object.Equals(_ClientUserDataListID, value)) { SendPropertyChanging(); _ClientUserDataListID = value; SendPropertyChanged("ClientUserDataListID"); } } }
        private int _UserDataKey;
        /// <summary>
        /// Foreign key to ClientUserDataKey.ClientUserDataKeyID. The names differ, so the
        /// association lists both. The ClientUserDataKey setter writes this field with the key's
        /// ID, or 0 for null.
        /// </summary>
        [Column(Storage = "_UserDataKey")]
        public int UserDataKey { get { return _UserDataKey; } set { if (!object.Equals(_UserDataKey, value)) { SendPropertyChanging(); _UserDataKey = value; SendPropertyChanged("UserDataKey"); } } }
        private int _ValueInt;
        /// <summary>
        /// Both ValueInt and ValueString are stored for every entry: ValueInt is a non-nullable int
        /// starting at 0, ValueString a nullable string. Nothing here decides which one a given key
        /// uses.
        /// </summary>
        [Column(Storage = "_ValueInt")]
        public int ValueInt { get { return _ValueInt; } set { if (!object.Equals(_ValueInt, value)) { SendPropertyChanging(); _ValueInt = value; SendPropertyChanged("ValueInt"); } } }
        private string _ValueString;
        [Column(Storage = "_ValueString")]
        public string ValueString { get { return _ValueString; } set { if (!object.Equals(_ValueString, value)) { SendPropertyChanging(); _ValueString = value; SendPropertyChanged("ValueString"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Row version of the entry, written by the server.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<ClientUserDataKey> _ClientUserDataKey;
        /// <summary>
        /// Trace: entry.ClientUserDataKey = k (ID 4) adds the entry to k.ClientUserDataListEntries
        /// and sets UserDataKey to 4. Setting it to null removes the entry from k's set and sets
        /// UserDataKey to 0. The ClientUserDataList reference below is unaffected either way.
        /// </summary>
        [Association(Name = "ClientUserDataKey_ClientUserDataListEntry", Storage = "_ClientUserDataKey", ThisKey = "UserDataKey", OtherKey = "ClientUserDataKeyID", IsForeignKey = true)]
        public ClientUserDataKey ClientUserDataKey { get { return _ClientUserDataKey.Entity; } set { ClientUserDataKey previous = _ClientUserDataKey.Entity; if (previous != value || !_ClientUserDataKey.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _ClientUserDataKey.Entity = null; previous.ClientUserDataListEntries.Remove(this); } _ClientUserDataKey.Entity = value; if (value != null) { value.ClientUserDataListEntries.Add(this); _UserDataKey = value.ClientUserDataKeyID; } else { _UserDataKey = default(int); } SendPropertyChanged("ClientUserDataKey"); } } }
        private EntityRef<ClientUserDataList> _ClientUserDataList;
        /// <summary>
        /// Second parent end, to the list. It follows the same move sequence and writes
        /// ClientUserDataListID.
        /// </summary>
        [Association(Name = "ClientUserDataList_ClientUserDataListEntry", Storage = "_ClientUserDataList", ThisKey = "ClientUserDataListID", OtherKey = "ClientUserDataListID", IsForeignKey = true)]
        public ClientUserDataList ClientUserDataList { get { return _ClientUserDataList.Entity; } set { ClientUserDataList previous = _ClientUserDataList.Entity; if (previous != value || !_ClientUserDataList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _ClientUserDataList.Entity = null; previous.ClientUserDataListEntries.Remove(this); } _ClientUserDataList.Entity = value; if (value != null) { value.ClientUserDataListEntries.Add(this); _ClientUserDataListID = value.ClientUserDataListID; } else { _ClientUserDataListID = default(int); } SendPropertyChanged("ClientUserDataList"); } } }
        public ClientUserDataListEntry()
        {
            // Both parent references start empty and must each be assigned or loaded on their own;
            // setting one never sets the other.
            _ClientUserDataKey = default(EntityRef<ClientUserDataKey>);
            _ClientUserDataList = default(EntityRef<ClientUserDataList>);
        }
        /// <summary>
        /// Raised by both reference setters as well as by the column setters.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.ClientUserDataKey")]
    public partial class ClientUserDataKey : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _ClientUserDataKeyID;
        /// <summary>
        /// Identity of the key definition, generated on insert.
        /// </summary>
        [Column(Storage = "_ClientUserDataKeyID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int ClientUserDataKeyID { get { return _ClientUserDataKeyID; } set { if (!object.Equals(_ClientUserDataKeyID, value)) { SendPropertyChanging(); _ClientUserDataKeyID = value; SendPropertyChanged("ClientUserDataKeyID"); } } }
        private string _Name;
        /// <summary>
        /// Entries refer to this row by its ID, not by Name, so renaming a key leaves every entry
        /// pointing at it.
        /// </summary>
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the key row.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<ClientUserDataListEntry> _ClientUserDataListEntries;
        /// <summary>
        /// OtherKey is UserDataKey, the entry's column for this key's ID. Loading the set fetches
        /// every entry, from any list, that uses this key.
        /// </summary>
        [Association(Name = "ClientUserDataKey_ClientUserDataListEntry", Storage = "_ClientUserDataListEntries", ThisKey = "ClientUserDataKeyID", OtherKey = "UserDataKey")]
        public EntitySet<ClientUserDataListEntry> ClientUserDataListEntries { get { return _ClientUserDataListEntries; } set { _ClientUserDataListEntries.Assign(value); } }
        public ClientUserDataKey()
        {
            // The callbacks assign the entry's ClientUserDataKey. Adding an entry here moves it
            // off any other key but leaves its list membership as it was.
            _ClientUserDataListEntries = new EntitySet<ClientUserDataListEntry>(e => { SendPropertyChanging(); e.ClientUserDataKey = this; }, e => { SendPropertyChanging(); e.ClientUserDataKey = null; });
        }
        /// <summary>
        /// Also raised from the entry set callbacks.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.NumberHistoryList")]
    public partial class NumberHistoryList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _NumberHistoryListID;
        /// <summary>
        /// Identity of the number history list, generated on insert.
        /// </summary>
        [Column(Storage = "_NumberHistoryListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int NumberHistoryListID { get { return _NumberHistoryListID; } set { if (!object.Equals(_NumberHistoryListID, value)) { SendPropertyChanging(); _NumberHistoryListID = value; SendPropertyChanged("NumberHistoryListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, with no association.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time; DateTime.MinValue until assigned.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxHistoryCount;
        /// <summary>
        /// A cap on history entries, stored only. Nothing here drops old entries when
        /// NumberHistoryListEntries grows past it.
        /// </summary>
        [Column(Storage = "_MaxHistoryCount")]
        public int MaxHistoryCount { get { return _MaxHistoryCount; } set { if (!object.Equals(_MaxHistoryCount, value)) { SendPropertyChanging(); _MaxHistoryCount = value; SendPropertyChanged("MaxHistoryCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written row version.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<NumberHistoryListEntry> _NumberHistoryListEntries;
        /// <summary>
        /// Loads entries whose NumberHistoryListID equals this key.
        /// </summary>
        [Association(Name = "NumberHistoryList_NumberHistoryListEntry", Storage = "_NumberHistoryListEntries", ThisKey = "NumberHistoryListID", OtherKey = "NumberHistoryListID")]
        public EntitySet<NumberHistoryListEntry> NumberHistoryListEntries { get { return _NumberHistoryListEntries; } set { _NumberHistoryListEntries.Assign(value); } }
        public NumberHistoryList()
        {
            // Adding an entry sets its NumberHistoryList to this list and copies the key; removing
            // it clears the reference and sets the key to 0 without deleting the row.
            _NumberHistoryListEntries = new EntitySet<NumberHistoryListEntry>(e => { SendPropertyChanging(); e.NumberHistoryList = this; }, e => { SendPropertyChanging(); e.NumberHistoryList = null; });
        }
        /// <summary>
        /// Raised before the list or its entry set changes.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.NumberHistoryListEntry")]
    public partial class NumberHistoryListEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _NumberHistoryListEntryID;
        /// <summary>
        /// Identity of one history entry, generated on insert.
        /// </summary>
        [Column(Storage = "_NumberHistoryListEntryID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int NumberHistoryListEntryID { get { return _NumberHistoryListEntryID; } set { if (!object.Equals(_NumberHistoryListEntryID, value)) { SendPropertyChanging(); _NumberHistoryListEntryID = value; SendPropertyChanged("NumberHistoryListEntryID"); } } }
        private int _NumberHistoryListID;
        /// <summary>
        /// Key of the owning history list, kept in step by the NumberHistoryList setter.
        /// </summary>
        [Column(Storage = "_NumberHistoryListID")]
        public int NumberHistoryListID { get { return _NumberHistoryListID; } set { if (!object.Equals(_NumberHistoryListID, value)) { SendPropertyChanging(); _NumberHistoryListID = value; SendPropertyChanged("NumberHistoryListID"); } } }
        private int _HistoryNumber;
        /// <summary>
        /// Position of the number in the history. These classes do not renumber entries when one is
        /// added or removed.
        /// </summary>
        [Column(Storage = "_HistoryNumber")]
        public int HistoryNumber { get { return _HistoryNumber; } set { if (!object.Equals(_HistoryNumber, value)) { SendPropertyChanging(); _HistoryNumber = value; SendPropertyChanged("HistoryNumber"); } } }
        private string _DialNumber;
        /// <summary>
        /// Stored as a string, which keeps leading zeros and dial symbols that an int column would
        /// lose.
        /// </summary>
        [Column(Storage = "_DialNumber")]
        public string DialNumber { get { return _DialNumber; } set { if (!object.Equals(_DialNumber, value)) { SendPropertyChanging(); _DialNumber = value; SendPropertyChanged("DialNumber"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the entry row.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<NumberHistoryList> _NumberHistoryList;
        /// <summary>
        /// Parent end of NumberHistoryList_NumberHistoryListEntry. It moves the entry between
        /// lists' NumberHistoryListEntries and copies the key.
        /// </summary>
        [Association(Name = "NumberHistoryList_NumberHistoryListEntry", Storage = "_NumberHistoryList", ThisKey = "NumberHistoryListID", OtherKey = "NumberHistoryListID", IsForeignKey = true)]
        public NumberHistoryList NumberHistoryList { get { return _NumberHistoryList.Entity; } set { NumberHistoryList previous = _NumberHistoryList.Entity; if (previous != value || !_NumberHistoryList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _NumberHistoryList.Entity = null; previous.NumberHistoryListEntries.Remove(this); } _NumberHistoryList.Entity = value; if (value != null) { value.NumberHistoryListEntries.Add(this); _NumberHistoryListID = value.NumberHistoryListID; } else { _NumberHistoryListID = default(int); } SendPropertyChanged("NumberHistoryList"); } } }
        public NumberHistoryListEntry()
        {
            // An entry starts with no history list.
            _NumberHistoryList = default(EntityRef<NumberHistoryList>);
        }
        /// <summary>
        /// Raised once per change, before the field is written.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.RingingSoundSetting")]
    public partial class RingingSoundSetting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _RingingSoundSettingID;
        /// <summary>
        /// Identity of the ringing sound setting, generated on insert.
        /// </summary>
        [Column(Storage = "_RingingSoundSettingID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int RingingSoundSettingID { get { return _RingingSoundSettingID; } set { if (!object.Equals(_RingingSoundSettingID, value)) { SendPropertyChanging(); _RingingSoundSettingID = value; SendPropertyChanged("RingingSoundSettingID"); } } }
        private int _RingingSoundSettingListID;
        /// <summary>
        /// Key of the owning RingingSoundSettingList, written by the reference setter.
        /// </summary>
        [Column(Storage = "_RingingSoundSettingListID")]
        public int RingingSoundSettingListID { get { return _RingingSoundSettingListID; } set { if (!object.Equals(_RingingSoundSettingListID, value)) { SendPropertyChanging(); _RingingSoundSettingListID = value; SendPropertyChanged("RingingSoundSettingListID"); } } }
        private int _RingingSoundSettingNumber;
        /// <summary>
        /// Number of the setting within its list; not kept unique here.
        /// </summary>
        [Column(Storage = "_RingingSoundSettingNumber")]
        public int RingingSoundSettingNumber { get { return _RingingSoundSettingNumber; } set { if (!object.Equals(_RingingSoundSettingNumber, value)) { SendPropertyChanging(); _RingingSoundSettingNumber = value; SendPropertyChanged("RingingSoundSettingNumber"); } } }
        private string _Name;
        /// <summary>
        /// Nullable name text.
        /// </summary>
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _Number;
        /// <summary>
        /// A string column, separate from the int RingingSoundSettingNumber above.
        /// </summary>
        [Column(Storage = "_Number")]
        public string Number { get { return _Number; } set { if (!object.Equals(_Number, value)) { SendPropertyChanging(); _Number = value; SendPropertyChanged("Number"); } } }
        private string _FileName;
        /// <summary>
        /// File name stored as text. No file is opened or checked here.
        /// </summary>
        [Column(Storage = "_FileName")]
        public string FileName { get { return _FileName; } set { if (!object.Equals(_FileName, value)) { SendPropertyChanging(); _FileName = value; SendPropertyChanged("FileName"); } } }
        private int _RingingInterval;
        /// <summary>
        /// RingingInterval and RingingLevel are non-nullable ints, 0 on a new setting, with no
        /// range check in the setters.
        /// </summary>
        [Column(Storage = "_RingingInterval")]
        public int RingingInterval { get { return _RingingInterval; } set { if (!object.Equals(_RingingInterval, value)) { SendPropertyChanging(); _RingingInterval = value; SendPropertyChanged("RingingInterval"); } } }
        private int _RingingLevel;
        [Column(Storage = "_RingingLevel")]
        public int RingingLevel { get { return _RingingLevel; } set { if (!object.Equals(_RingingLevel, value)) { SendPropertyChanging(); _RingingLevel = value; SendPropertyChanged("RingingLevel"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the setting row.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<RingingSoundSettingList> _RingingSoundSettingList;
        /// <summary>
        /// Child end of RingingSoundSettingList_RingingSoundSetting. The setter adds to and removes
        /// from RingingSoundSettings on the parent.
        /// </summary>
        [Association(Name = "RingingSoundSettingList_RingingSoundSetting", Storage = "_RingingSoundSettingList", ThisKey = "RingingSoundSettingListID", OtherKey = "RingingSoundSettingListID", IsForeignKey = true)]
        public RingingSoundSettingList RingingSoundSettingList { get { return _RingingSoundSettingList.Entity; } set { RingingSoundSettingList previous = _RingingSoundSettingList.Entity; if (previous != value || !_RingingSoundSettingList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _RingingSoundSettingList.Entity = null; previous.RingingSoundSettings.Remove(this); } _RingingSoundSettingList.Entity = value; if (value != null) { value.RingingSoundSettings.Add(this); _RingingSoundSettingListID = value.RingingSoundSettingListID; } else { _RingingSoundSettingListID = default(int); } SendPropertyChanged("RingingSoundSettingList"); } } }
        public RingingSoundSetting()
        {
            // A new setting has no list until one is assigned or loaded.
            _RingingSoundSettingList = default(EntityRef<RingingSoundSettingList>);
        }
        /// <summary>
        /// Raised before every change, including a move to another list.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.RingingSoundSettingList")]
    public partial class RingingSoundSettingList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _RingingSoundSettingListID;
        /// <summary>
        /// Identity of the ringing sound list, generated on insert.
        /// </summary>
        [Column(Storage = "_RingingSoundSettingListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int RingingSoundSettingListID { get { return _RingingSoundSettingListID; } set { if (!object.Equals(_RingingSoundSettingListID, value)) { SendPropertyChanging(); _RingingSoundSettingListID = value; SendPropertyChanged("RingingSoundSettingListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, unchecked.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time, assigned rather than generated.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxCount;
        /// <summary>
        /// Maximum number of settings, stored only.
        /// </summary>
        [Column(Storage = "_MaxCount")]
        public int MaxCount { get { return _MaxCount; } set { if (!object.Equals(_MaxCount, value)) { SendPropertyChanging(); _MaxCount = value; SendPropertyChanged("MaxCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Row version of the list, refreshed after each write.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<RingingSoundSetting> _RingingSoundSettings;
        /// <summary>
        /// The set is named RingingSoundSettings, and RingingSoundSetting's reference setter uses
        /// that name when it moves a setting.
        /// </summary>
        [Association(Name = "RingingSoundSettingList_RingingSoundSetting", Storage = "_RingingSoundSettings", ThisKey = "RingingSoundSettingListID", OtherKey = "RingingSoundSettingListID")]
        public EntitySet<RingingSoundSetting> RingingSoundSettings { get { return _RingingSoundSettings; } set { _RingingSoundSettings.Assign(value); } }
        public RingingSoundSettingList()
        {
            // The callbacks raise this list's PropertyChanging, then set or clear the setting's
            // RingingSoundSettingList.
            _RingingSoundSettings = new EntitySet<RingingSoundSetting>(e => { SendPropertyChanging(); e.RingingSoundSettingList = this; }, e => { SendPropertyChanging(); e.RingingSoundSettingList = null; });
        }
        /// <summary>
        /// Fires from both set callbacks as well as from the setters.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.SpecialRelation")]
    public partial class SpecialRelation : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _SpecialRelationID;
        /// <summary>
        /// Identity of the special relation row, generated on insert.
        /// </summary>
        [Column(Storage = "_SpecialRelationID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int SpecialRelationID { get { return _SpecialRelationID; } set { if (!object.Equals(_SpecialRelationID, value)) { SendPropertyChanging(); _SpecialRelationID = value; SendPropertyChanged("SpecialRelationID"); } } }
        private int _SpecialRelationListID;
        /// <summary>
        /// Key of the owning list, written by the SpecialRelationList setter.
        /// </summary>
        [Column(Storage = "_SpecialRelationListID")]
        public int SpecialRelationListID { get { return _SpecialRelationListID; } set { if (!object.Equals(_SpecialRelationListID, value)) { SendPropertyChanging(); _SpecialRelationListID = value; SendPropertyChanged("SpecialRelationListID"); } } }
        private int _SpecialRelationNumber;
        /// <summary>
        /// Number of the relation within its list.
        /// </summary>
        [Column(Storage = "_SpecialRelationNumber")]
        public int SpecialRelationNumber { get { return _SpecialRelationNumber; } set { if (!object.Equals(_SpecialRelationNumber, value)) { SendPropertyChanging(); _SpecialRelationNumber = value; SendPropertyChanged("SpecialRelationNumber"); } } }
        private int _PartnerUserID;
        /// <summary>
        /// The partner's user ID as a plain int. It has no association, so the partner is not
        /// loaded or checked, and 0 is stored like any other value.
        /// </summary>
        [Column(Storage = "_PartnerUserID")]
        public int PartnerUserID { get { return _PartnerUserID; } set { if (!object.Equals(_PartnerUserID, value)) { SendPropertyChanging(); _PartnerUserID = value; SendPropertyChanged("PartnerUserID"); } } }
        private int _RelationType;
        /// <summary>
        /// Relation kind as a non-nullable int, not interpreted in this class.
        /// </summary>
        [Column(Storage = "_RelationType")]
        public int RelationType { get { return _RelationType; } set { if (!object.Equals(_RelationType, value)) { SendPropertyChanging(); _RelationType = value; SendPropertyChanged("RelationType"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the relation row.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<SpecialRelationList> _SpecialRelationList;
        /// <summary>
        /// Parent end of SpecialRelationList_SpecialRelation. It keeps SpecialRelationListID and
        /// the parent's SpecialRelations set in step.
        /// </summary>
        [Association(Name = "SpecialRelationList_SpecialRelation", Storage = "_SpecialRelationList", ThisKey = "SpecialRelationListID", OtherKey = "SpecialRelationListID", IsForeignKey = true)]
        public SpecialRelationList SpecialRelationList { get { return _SpecialRelationList.Entity; } set { SpecialRelationList previous = _SpecialRelationList.Entity; if (previous != value || !_SpecialRelationList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _SpecialRelationList.Entity = null; previous.SpecialRelations.Remove(this); } _SpecialRelationList.Entity = value; if (value != null) { value.SpecialRelations.Add(this); _SpecialRelationListID = value.SpecialRelationListID; } else { _SpecialRelationListID = default(int); } SendPropertyChanged("SpecialRelationList"); } } }
        public SpecialRelation()
        {
            // A new relation starts without a list.
            _SpecialRelationList = default(EntityRef<SpecialRelationList>);
        }
        /// <summary>
        /// Raised before any relation column or the parent reference changes.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.SpecialRelationList")]
    public partial class SpecialRelationList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _SpecialRelationListID;
        /// <summary>
        /// Identity of the special relation list, generated on insert.
        /// </summary>
        [Column(Storage = "_SpecialRelationListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int SpecialRelationListID { get { return _SpecialRelationListID; } set { if (!object.Equals(_SpecialRelationListID, value)) { SendPropertyChanging(); _SpecialRelationListID = value; SendPropertyChanged("SpecialRelationListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, unchecked.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time, DateTime.MinValue until assigned.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxCount;
        /// <summary>
        /// Maximum relation count, stored only.
        /// </summary>
        [Column(Storage = "_MaxCount")]
        public int MaxCount { get { return _MaxCount; } set { if (!object.Equals(_MaxCount, value)) { SendPropertyChanging(); _MaxCount = value; SendPropertyChanged("MaxCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written row version.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<SpecialRelation> _SpecialRelations;
        /// <summary>
        /// Loads relations whose SpecialRelationListID matches this key.
        /// </summary>
        [Association(Name = "SpecialRelationList_SpecialRelation", Storage = "_SpecialRelations", ThisKey = "SpecialRelationListID", OtherKey = "SpecialRelationListID")]
        public EntitySet<SpecialRelation> SpecialRelations { get { return _SpecialRelations; } set { _SpecialRelations.Assign(value); } }
        public SpecialRelationList()
        {
            // Adding a relation points it at this list and copies the key; removing it sets its
            // list to null and its key to 0.
            _SpecialRelations = new EntitySet<SpecialRelation>(e => { SendPropertyChanging(); e.SpecialRelationList = this; }, e => { SendPropertyChanging(); e.SpecialRelationList = null; });
        }
        /// <summary>
        /// Raised from both set callbacks before a relation joins or leaves.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.NameKeyList")]
    public partial class NameKeyList : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _NameKeyListID;
        /// <summary>
        /// Identity of the name key list, generated on insert.
        /// </summary>
        [Column(Storage = "_NameKeyListID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int NameKeyListID { get { return _NameKeyListID; } set { if (!object.Equals(_NameKeyListID, value)) { SendPropertyChanging(); _NameKeyListID = value; SendPropertyChanged("NameKeyListID"); } } }
        private int _UserID;
        /// <summary>
        /// The owning user's ID, a plain int.
        /// </summary>
        [Column(Storage = "_UserID")]
        public int UserID { get { return _UserID; } set { if (!object.Equals(_UserID, value)) { SendPropertyChanging(); _UserID = value; SendPropertyChanged("UserID"); } } }
        private string _Name;
        [Column(Storage = "_Name")]
        public string Name { get { return _Name; } set { if (!object.Equals(_Name, value)) { SendPropertyChanging(); _Name = value; SendPropertyChanged("Name"); } } }
        private string _DisplayName;
        [Column(Storage = "_DisplayName")]
        public string DisplayName { get { return _DisplayName; } set { if (!object.Equals(_DisplayName, value)) { SendPropertyChanging(); _DisplayName = value; SendPropertyChanged("DisplayName"); } } }
        private DateTime _Created;
        /// <summary>
        /// Creation time, assigned rather than generated.
        /// </summary>
        [Column(Storage = "_Created")]
        public DateTime Created { get { return _Created; } set { if (!object.Equals(_Created, value)) { SendPropertyChanging(); _Created = value; SendPropertyChanged("Created"); } } }
        private DateTime _Updated;
        [Column(Storage = "_Updated")]
        public DateTime Updated { get { return _Updated; } set { if (!object.Equals(_Updated, value)) { SendPropertyChanging(); _Updated = value; SendPropertyChanged("Updated"); } } }
        private Nullable<DateTime> _Imported;
        [Column(Storage = "_Imported")]
        public Nullable<DateTime> Imported { get { return _Imported; } set { if (!object.Equals(_Imported, value)) { SendPropertyChanging(); _Imported = value; SendPropertyChanged("Imported"); } } }
        private int _MaxNameKeyCount;
        /// <summary>
        /// Maximum name key count. NameKeyListEntries is not checked against it here.
        /// </summary>
        [Column(Storage = "_MaxNameKeyCount")]
        public int MaxNameKeyCount { get { return _MaxNameKeyCount; } set { if (!object.Equals(_MaxNameKeyCount, value)) { SendPropertyChanging(); _MaxNameKeyCount = value; SendPropertyChanged("MaxNameKeyCount"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the list row.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntitySet<NameKeyListEntry> _NameKeyListEntries;
        /// <summary>
        /// Loads entries whose NameKeyListID equals this key. The association Name pairs it with
        /// NameKeyListEntry.NameKeyList.
        /// </summary>
        [Association(Name = "NameKeyList_NameKeyListEntry", Storage = "_NameKeyListEntries", ThisKey = "NameKeyListID", OtherKey = "NameKeyListID")]
        public EntitySet<NameKeyListEntry> NameKeyListEntries { get { return _NameKeyListEntries; } set { _NameKeyListEntries.Assign(value); } }
        public NameKeyList()
        {
            // The callbacks set or clear each entry's NameKeyList, which copies this key into the
            // entry or resets it to 0.
            _NameKeyListEntries = new EntitySet<NameKeyListEntry>(e => { SendPropertyChanging(); e.NameKeyList = this; }, e => { SendPropertyChanging(); e.NameKeyList = null; });
        }
        /// <summary>
        /// Also raised by the entry set callbacks.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [Table(Name = "dbo.NameKeyListEntry")]
    public partial class NameKeyListEntry : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _NameKeyListEntryID;
        /// <summary>
        /// Identity of one name key entry, generated on insert.
        /// </summary>
        [Column(Storage = "_NameKeyListEntryID", AutoSync = AutoSync.OnInsert, IsPrimaryKey = true, IsDbGenerated = true)]
        public int NameKeyListEntryID { get { return _NameKeyListEntryID; } set { if (!object.Equals(_NameKeyListEntryID, value)) { SendPropertyChanging(); _NameKeyListEntryID = value; SendPropertyChanged("NameKeyListEntryID"); } } }
        private int _NameKeyListID;
        /// <summary>
        /// Key of the owning list. It is written by the NameKeyList setter, and setting it alone
        /// moves the entry into no set.
        /// </summary>
        [Column(Storage = "_NameKeyListID")]
        public int NameKeyListID { get { return _NameKeyListID; } set { if (!object.Equals(_NameKeyListID, value)) { SendPropertyChanging(); _NameKeyListID = value; SendPropertyChanged("NameKeyListID"); } } }
        private int _NameKeyNumber;
        /// <summary>
        /// Number of the name key within its list; not kept unique here.
        /// </summary>
        [Column(Storage = "_NameKeyNumber")]
        public int NameKeyNumber { get { return _NameKeyNumber; } set { if (!object.Equals(_NameKeyNumber, value)) { SendPropertyChanging(); _NameKeyNumber = value; SendPropertyChanged("NameKeyNumber"); } } }
        private string _DialNumber;
        /// <summary>
        /// Number to dial, kept as a nullable string.
        /// </summary>
        [Column(Storage = "_DialNumber")]
        public string DialNumber { get { return _DialNumber; } set { if (!object.Equals(_DialNumber, value)) { SendPropertyChanging(); _DialNumber = value; SendPropertyChanged("DialNumber"); } } }
        private string _Label;
        /// <summary>
        /// Caption shown for the key, nullable.
        /// </summary>
        [Column(Storage = "_Label")]
        public string Label { get { return _Label; } set { if (!object.Equals(_Label, value)) { SendPropertyChanging(); _Label = value; SendPropertyChanged("Label"); } } }
        private string _UserBitmap;
        /// <summary>
        /// Stored as a nullable string with no conversion in this class.
        /// </summary>
        [Column(Storage = "_UserBitmap")]
        public string UserBitmap { get { return _UserBitmap; } set { if (!object.Equals(_UserBitmap, value)) { SendPropertyChanging(); _UserBitmap = value; SendPropertyChanged("UserBitmap"); } } }
        private bool _DeleteForDial;
        /// <summary>
        /// DeleteForDial, DialImmediately and DirectCall are independent non-nullable flags. No
        /// rule here makes them exclusive.
        /// </summary>
        [Column(Storage = "_DeleteForDial")]
        public bool DeleteForDial { get { return _DeleteForDial; } set { if (!object.Equals(_DeleteForDial, value)) { SendPropertyChanging(); _DeleteForDial = value; SendPropertyChanged("DeleteForDial"); } } }
        private bool _DialImmediately;
        [Column(Storage = "_DialImmediately")]
        public bool DialImmediately { get { return _DialImmediately; } set { if (!object.Equals(_DialImmediately, value)) { SendPropertyChanging(); _DialImmediately = value; SendPropertyChanged("DialImmediately"); } } }
        private bool _DirectCall;
        [Column(Storage = "_DirectCall")]
        public bool DirectCall { get { return _DirectCall; } set { if (!object.Equals(_DirectCall, value)) { SendPropertyChanging(); _DirectCall = value; SendPropertyChanged("DirectCall"); } } }
        private bool _HotkeyCtrl;
        /// <summary>
        /// Modifier flags of the entry's hot key. With KeyCode and ScanCode they form one
        /// combination, and duplicates across entries are not rejected here.
        /// </summary>
        [Column(Storage = "_HotkeyCtrl")]
        public bool HotkeyCtrl { get { return _HotkeyCtrl; } set { if (!object.Equals(_HotkeyCtrl, value)) { SendPropertyChanging(); _HotkeyCtrl = value; SendPropertyChanged("HotkeyCtrl"); } } }
        private bool _HotkeyShift;
        [Column(Storage = "_HotkeyShift")]
        public bool HotkeyShift { get { return _HotkeyShift; } set { if (!object.Equals(_HotkeyShift, value)) { SendPropertyChanging(); _HotkeyShift = value; SendPropertyChanged("HotkeyShift"); } } }
        private bool _HotkeyAlt;
        [Column(Storage = "_HotkeyAlt")]
        public bool HotkeyAlt { get { return _HotkeyAlt; } set { if (!object.Equals(_HotkeyAlt, value)) { SendPropertyChanging(); _HotkeyAlt = value; SendPropertyChanged("HotkeyAlt"); } } }
        private int _KeyCode;
        /// <summary>
        /// Key and scan codes stored as plain ints, with no range check.
        /// </summary>
        [Column(Storage = "_KeyCode")]
        public int KeyCode { get { return _KeyCode; } set { if (!object.Equals(_KeyCode, value)) { SendPropertyChanging(); _KeyCode = value; SendPropertyChanged("KeyCode"); } } }
        private int _ScanCode;
        [Column(Storage = "_ScanCode")]
        public int ScanCode { get { return _ScanCode; } set { if (!object.Equals(_ScanCode, value)) { SendPropertyChanging(); _ScanCode = value; SendPropertyChanged("ScanCode"); } } }
        private int _Command;
        /// <summary>
        /// Action number of the hot key, a non-nullable int not interpreted here.
        /// </summary>
        [Column(Storage = "_Command")]
        public int Command { get { return _Command; } set { if (!object.Equals(_Command, value)) { SendPropertyChanging(); _Command = value; SendPropertyChanged("Command"); } } }
        private NamekeyContactDataSource _SelectedNumberSource;
        /// <summary>
        /// DbType "Int NOT NULL" stores this NamekeyContactDataSource enum as its integer value in
        /// a non-nullable column, and loading converts it back. Renumbering the enum members would
        /// change what stored rows mean.
        /// </summary>
        [Column(Storage = "_SelectedNumberSource", DbType = "Int NOT NULL")]
        public NamekeyContactDataSource SelectedNumberSource { get { return _SelectedNumberSource; } set { if (!object.Equals(_SelectedNumberSource, value)) { SendPropertyChanging(); _SelectedNumberSource = value; SendPropertyChanged("SelectedNumberSource"); } } }
        private NamekeyContactDataSource _SelectedLabelSource;
        /// <summary>
        /// Separate from SelectedNumberSource, so the label and the number can come from different
        /// sources.
        /// </summary>
        [Column(Storage = "_SelectedLabelSource", DbType = "Int NOT NULL")]
        public NamekeyContactDataSource SelectedLabelSource { get { return _SelectedLabelSource; } set { if (!object.Equals(_SelectedLabelSource, value)) { SendPropertyChanging(); _SelectedLabelSource = value; SendPropertyChanged("SelectedLabelSource"); } } }
        private string _PluginID;
        /// <summary>
        /// Plugin identifiers are nullable strings. Nothing here checks them against each other or
        /// against SelectedNumberSource.
        /// </summary>
        [Column(Storage = "_PluginID")]
        public string PluginID { get { return _PluginID; } set { if (!object.Equals(_PluginID, value)) { SendPropertyChanging(); _PluginID = value; SendPropertyChanged("PluginID"); } } }
        private string _PluginContactID;
        [Column(Storage = "_PluginContactID")]
        public string PluginContactID { get { return _PluginContactID; } set { if (!object.Equals(_PluginContactID, value)) { SendPropertyChanging(); _PluginContactID = value; SendPropertyChanged("PluginContactID"); } } }
        private string _PluginSelectedNumberID;
        /// <summary>
        /// ID of the chosen number within the plugin contact, also a free string.
        /// </summary>
        [Column(Storage = "_PluginSelectedNumberID")]
        public string PluginSelectedNumberID { get { return _PluginSelectedNumberID; } set { if (!object.Equals(_PluginSelectedNumberID, value)) { SendPropertyChanging(); _PluginSelectedNumberID = value; SendPropertyChanged("PluginSelectedNumberID"); } } }
        private int _IpPbxEntityID;
        /// <summary>
        /// The IpPbx IDs are plain ints with no association in this file, so no entity is loaded or
        /// checked through them; 0 is a stored value like any other.
        /// </summary>
        [Column(Storage = "_IpPbxEntityID")]
        public int IpPbxEntityID { get { return _IpPbxEntityID; } set { if (!object.Equals(_IpPbxEntityID, value)) { SendPropertyChanging(); _IpPbxEntityID = value; SendPropertyChanged("IpPbxEntityID"); } } }
        private SWConfigDataSharedLib.Enums.QualilifiedEntityType _IpPbxEntityType;
        /// <summary>
        /// The SWConfigDataSharedLib.Enums.QualilifiedEntityType enum is stored the same way, as
        /// its integer value in a non-nullable column.
        /// </summary>
        [Column(Storage = "_IpPbxEntityType", DbType = "Int NOT NULL")]
        public SWConfigDataSharedLib.Enums.QualilifiedEntityType IpPbxEntityType { get { return _IpPbxEntityType; } set { if (!object.Equals(_IpPbxEntityType, value)) { SendPropertyChanging(); _IpPbxEntityType = value; SendPropertyChanged("IpPbxEntityType"); } } }
        private int _IpPbxSiteID;
        /// <summary>
        /// Site ID as a plain int, 0 on a new entry.
        /// </summary>
        [Column(Storage = "_IpPbxSiteID")]
        public int IpPbxSiteID { get { return _IpPbxSiteID; } set { if (!object.Equals(_IpPbxSiteID, value)) { SendPropertyChanging(); _IpPbxSiteID = value; SendPropertyChanged("IpPbxSiteID"); } } }
        private int _IpPbxSelectedNumberID;
        [Column(Storage = "_IpPbxSelectedNumberID")]
        public int IpPbxSelectedNumberID { get { return _IpPbxSelectedNumberID; } set { if (!object.Equals(_IpPbxSelectedNumberID, value)) { SendPropertyChanging(); _IpPbxSelectedNumberID = value; SendPropertyChanged("IpPbxSelectedNumberID"); } } }
        private int _IpPbxSelectedNumberType;
        /// <summary>
        /// Unlike IpPbxEntityType this is a plain int, not an enum, so any int is accepted.
        /// </summary>
        [Column(Storage = "_IpPbxSelectedNumberType")]
        public int IpPbxSelectedNumberType { get { return _IpPbxSelectedNumberType; } set { if (!object.Equals(_IpPbxSelectedNumberType, value)) { SendPropertyChanging(); _IpPbxSelectedNumberType = value; SendPropertyChanged("IpPbxSelectedNumberType"); } } }
        private byte[] _Timestamp;
        /// <summary>
        /// Server-written version of the entry row, reloaded after every insert and update.
        /// </summary>
        [Column(Storage = "_Timestamp", AutoSync = AutoSync.Always, IsDbGenerated = true, IsVersion = true, CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public byte[] Timestamp { get { return _Timestamp; } set { if (!object.Equals(_Timestamp, value)) { SendPropertyChanging(); _Timestamp = value; SendPropertyChanged("Timestamp"); } } }
        private EntityRef<NameKeyList> _NameKeyList;
        /// <summary>
        /// Child end of NameKeyList_NameKeyListEntry. Assigning it moves the entry between lists'
        /// NameKeyListEntries and copies NameKeyListID, or writes 0 for null or an unsaved list.
        /// </summary>
        [Association(Name = "NameKeyList_NameKeyListEntry", Storage = "_NameKeyList", ThisKey = "NameKeyListID", OtherKey = "NameKeyListID", IsForeignKey = true)]
        public NameKeyList NameKeyList { get { return _NameKeyList.Entity; } set { NameKeyList previous = _NameKeyList.Entity; if (previous != value || !_NameKeyList.HasLoadedOrAssignedValue) { SendPropertyChanging(); if (previous != null) { _NameKeyList.Entity = null; previous.NameKeyListEntries.Remove(this); } _NameKeyList.Entity = value; if (value != null) { value.NameKeyListEntries.Add(this); _NameKeyListID = value.NameKeyListID; } else { _NameKeyListID = default(int); } SendPropertyChanged("NameKeyList"); } } }
        public NameKeyListEntry()
        {
            // A new entry has no parent list until one is assigned or loaded.
            _NameKeyList = default(EntityRef<NameKeyList>);
        }
        /// <summary>
        /// Raised before every change of the entry, including its move between lists through the
        /// reference setter.
        /// </summary>
        protected virtual void SendPropertyChanging() { PropertyChanging?.Invoke(this, emptyChangingEventArgs); }
        protected virtual void SendPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
}

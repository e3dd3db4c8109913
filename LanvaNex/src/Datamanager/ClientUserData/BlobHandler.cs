/*
 * Keeps one user's client settings in two forms: the serialized byte blob built by
 * IpPbxBLOB.UserSettings, and per-section database entity lists reached through a DMBlob instance
 * that every handler shares. When BlobMigrationActive is true, reading Blob runs each Load* method
 * to copy the entity lists into a fresh UserSettings and serialize it. In the same mode, SaveBlob
 * parses an incoming blob, runs the matching SetBlobTo* methods to write each section back into
 * the cached entities, and then submits them. When the flag is false, the blob is read and written
 * as a whole through DMUser instead. Each entity list is fetched lazily and cached on the instance
 * until Clear; most are created and inserted when the store has none. A private ChangeTracker
 * listens to PropertyChanged during writes, so only sections that really changed get a new Updated
 * time and, at verbose tracing, a list of changed names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using IpPbxBLOB;
using SWConfigDataSharedLib;

namespace LanvaNex.Datamanager.ClientUserData
{
    public class BlobHandler
    {
        /// <summary>
        /// Trace source for all diagnostics in this class; SaveBlob also reads its switch level to
        /// decide whether per-section change names are collected and written out.
        /// </summary>
        internal static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo((SWConfigDataSharedLib.Tracing.TraceModules)1, typeof(BlobHandler));
        /// <summary>
        /// Selects the storage path for every instance: true routes Blob, SaveBlob and
        /// SubmitChanges through the per-section entity lists, false reads and writes the whole
        /// blob through DMUser and makes SubmitChanges and LoadStatic do nothing. Being static and
        /// public, changing it affects handlers already in use, including those whose cached
        /// BlobData came from the other path.
        /// </summary>
        public static bool BlobMigrationActive = true;
        public static DMClientUserData.UserNumbers UserNumbers = null;
        /// <summary>
        /// Single data access object shared by every BlobHandler; all entity lookups, inserts and
        /// SubmitChanges calls go through it, so every handler submits through the same instance.
        /// ResetStatic replaces it.
        /// </summary>
        private static DMBlob DMBlob = new DMBlob();

        /// <summary>
        /// Command ids written over the first 56 hot key slots by LoadHotKeyList whenever the
        /// stored list has at least 56 slots. The array index is the hot key number, so the order
        /// here fixes which command each slot gets. Its length of 56 is what the MaxHotKeyCount
        /// &gt;= 56 check guards.
        /// </summary>
        private static readonly int[] DefaultHotKeyCommands = new int[]
        {
            32808, 35200, 35100, 35101, 35102, 35103, 35104, 35105, 35106, 35107,
            35108, 35109, 35110, 35111, 35112, 36401, 35222, 35223, 35210, 35211,
            32825, 35212, 35203, 32827, 32828, 32809, 35235, 35238, 35239, 35240,
            35241, 35230, 32826, 35229, 35217, 35234, 32829, 35206, 35227, 35228,
            32817, 35204, 35218, 35219, 35220, 35215, 35214, 32902, 32789, 32790,
            57665, 32932, 32962, 32963, 32964, 32965
        };

        /// <summary>
        /// Identifies the user whose settings all lookups, inserts and trace messages refer to; set
        /// once by the constructor.
        /// </summary>
        private int UserID;
        /// <summary>
        /// Cached entity lists, one per blob section. Each is filled on first load from DMBlob or
        /// created when missing, kept for the lifetime of the handler so SaveBlob updates the same
        /// objects it loaded, and dropped again by Clear.
        /// </summary>
        private LineKeyList LineKeyList;
        private HotKeyList HotKeyList;
        private UrlKeyList UrlKeyList;
        /// <summary>
        /// Phone settings keyed by PhoneType, which is how SetBlobToPhoneSettings matches incoming
        /// phone entries to stored ones.
        /// </summary>
        private Dictionary<string, PhoneSetting> phoneSettingList;
        private NumberHistoryList RedirectionNumberHistoryList;
        private RingingSoundSettingList RingingSoundList;
        private SpecialRelationList SpecialRelationList;
        private TabList TabList;
        private CallbackOnBusyList CallbackOnBusyList;
        /// <summary>
        /// Generic key/value list named Main that holds the flat settings mapped through
        /// PredifinedClientDataKey, plus any further keys added by GetUserProfileElement.
        /// </summary>
        private ClientUserDataList GenericMainList;
        /// <summary>
        /// Index of GenericMainList entries by UserDataKey; rebuilt from the list by
        /// FillGenericMainKeyMap before each full load or write, so entries added to the list in
        /// between show up once it is rebuilt.
        /// </summary>
        private Dictionary<int, ClientUserDataListEntry> GenericMainListEntryMap;
        /// <summary>
        /// True once BlobData was produced from the entity lists; SaveBlob checks it to make sure
        /// every cached list is loaded before writing into them.
        /// </summary>
        private bool hasBeenLoadedFromDB = false;
        /// <summary>
        /// Cached serialized blob; null means not yet built or read, and the Blob getter refills it
        /// on demand.
        /// </summary>
        private byte[] BlobData = null;

        /// <summary>
        /// Only records the user id; nothing is fetched until Blob, SaveBlob or a profile element
        /// method first needs data.
        /// </summary>
        public BlobHandler(int UserID)
        {
            this.UserID = UserID;
        }

        /// <summary>
        /// Puts a fresh DMBlob into the static field first and disposes the old one afterwards, so
        /// the field never refers to a disposed object. Existing handlers keep their cached entity
        /// lists, which were obtained from the old instance.
        /// </summary>
        public static void ResetStatic()
        {
            ClassTrace.TraceInfo("ResetStatic", "()");
            DMBlob oldBlob = DMBlob;
            DMBlob = new DMBlob();
            oldBlob.Dispose();
        }

        /// <summary>
        /// Preloads data in the shared DMBlob, but only while BlobMigrationActive is true. Any
        /// exception is traced and swallowed, so a failed preload is visible only in the trace and
        /// later calls run against whatever state the DMBlob is in.
        /// </summary>
        public static void LoadStatic()
        {
            try
            {
                if (BlobMigrationActive)
                {
                    ClassTrace.TraceInfo("LoadStatic", "()");
                    DMBlob.LoadData();
                    ClassTrace.TraceVerbose("LoadStatic", "Done");
                    ClassTrace.Flush();
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError((object)exc.Message);
                ClassTrace.TraceException(exc, true);
            }
        }

        /// <summary>
        /// Drops every cached entity list so the next load fetches them again from DMBlob, and
        /// resets hasBeenLoadedFromDB so the next SaveBlob reloads the lists before writing. Each
        /// list's child collection is emptied before the reference is released. With includeBlob
        /// false the cached bytes survive, so Blob keeps returning the old blob until it is
        /// replaced.
        /// </summary>
        public void Clear(bool includeBlob)
        {
            if (this.LineKeyList != null)
            {
                this.LineKeyList.LineKeyListEntries.Clear();
                this.LineKeyList = null;
            }
            if (this.HotKeyList != null)
            {
                this.HotKeyList.HotKeyListEntries.Clear();
                this.HotKeyList = null;
            }
            if (this.UrlKeyList != null)
            {
                this.UrlKeyList.UrlKeyListEntries.Clear();
                this.UrlKeyList = null;
            }
            // Phone settings hold a nested prog key collection per phone type, so those
            // collections are emptied first, then the dictionary itself.
            if (phoneSettingList != null)
            {
                foreach (PhoneSetting phoneSetting in phoneSettingList.Values)
                    phoneSetting.PhoneSettingProgKeys.Clear();
                phoneSettingList.Clear();
                phoneSettingList = null;
            }
            if (GenericMainList != null)
            {
                GenericMainList.ClientUserDataListEntries.Clear();
                GenericMainList = null;
            }
            if (GenericMainListEntryMap != null)
            {
                GenericMainListEntryMap.Clear();
                GenericMainListEntryMap = null;
            }
            if (RedirectionNumberHistoryList != null)
            {
                RedirectionNumberHistoryList.NumberHistoryListEntries.Clear();
                RedirectionNumberHistoryList = null;
            }
            if (RingingSoundList != null)
            {
                RingingSoundList.RingingSoundSettings.Clear();
                RingingSoundList = null;
            }
            if (this.CallbackOnBusyList != null)
            {
                this.CallbackOnBusyList.CallbackOnBusyItems.Clear();
                this.CallbackOnBusyList = null;
            }
            if (this.TabList != null)
            {
                this.TabList.Tabs.Clear();
                this.TabList = null;
            }
            if (this.SpecialRelationList != null)
            {
                this.SpecialRelationList.SpecialRelations.Clear();
                this.SpecialRelationList = null;
            }
            hasBeenLoadedFromDB = false;
            if (includeBlob)
                BlobData = null;
            DMBlob.GetLineKeyList(UserID, "default");
        }

        /// <summary>
        /// Returns one entry per requested key name: the stored entry where GenericMainList has
        /// one, otherwise a fresh entry carrying only the key id. Stored matches come first in list
        /// order, blank ones after. Unlike GetUserProfileElement, blank entries are not added to
        /// the list and a missing Main list is not created; in that case the method returns an
        /// empty list even for non-empty input.
        /// </summary>
        public List<ClientUserDataListEntry> GetUserProfileElements(string[] keyList)
        {
            if (GenericMainList == null)
            {
                GenericMainList = DMBlob.GetGenericMainList(UserID);
                if (GenericMainList == null)
                    return new List<ClientUserDataListEntry>(0);
            }
            // Starts as every requested key id and shrinks as matches are found; what remains is
            // reported as blank entries. A name given twice yields its id twice and Remove takes
            // out only one copy, so for keys [A, A] with A stored the result holds the stored
            // entry followed by one blank entry for A.
            List<int> missingKeys = new List<int>();
            List<ClientUserDataListEntry> result = new List<ClientUserDataListEntry>();
            // AddKey returns the numeric id for each name; that id is what stored entries carry in
            // UserDataKey.
            foreach (string keyText in keyList)
                missingKeys.Add(ClientDataKeyList.AddKey(keyText));
            // Iterates over a ToList snapshot of the entity collection rather than over the
            // collection itself.
            foreach (ClientUserDataListEntry entry in GenericMainList.ClientUserDataListEntries.ToList())
            {
                if (missingKeys.Contains(entry.UserDataKey))
                {
                    result.Add(entry);
                    missingKeys.Remove(entry.UserDataKey);
                }
            }
            foreach (int keyId in missingKeys)
            {
                ClientUserDataListEntry newEntry = new ClientUserDataListEntry();
                newEntry.UserDataKey = keyId;
                result.Add(newEntry);
            }
            return result;
        }

        /// <summary>
        /// Returns the stored entry for one key name, creating the Main list and the entry if
        /// either is missing. A created entry starts with ValueInt 0 and an empty ValueString, is
        /// added to GenericMainList, and is reported through newEntry. GenericMainListEntryMap is
        /// not touched here and picks the entry up on its next rebuild.
        /// </summary>
        public ClientUserDataListEntry GetUserProfileElement(string keyText, out bool newEntry)
        {
            newEntry = false;
            if (GenericMainList == null)
                GenericMainList = DMBlob.GetGenericMainList(UserID);
            // A list missing in the store is created and registered with DMBlob, so the lookup
            // below can rely on GenericMainList being set.
            if (GenericMainList == null)
                InsertGenericMainList();
            ClientUserDataListEntry result = null;
            int keyId = ClientDataKeyList.AddKey(keyText);
            // Linear search over a snapshot of the list; if several entries share the key id, the
            // first one wins.
            foreach (ClientUserDataListEntry entry in GenericMainList.ClientUserDataListEntries.ToList())
            {
                if (entry.UserDataKey == keyId)
                {
                    result = entry;
                    break;
                }
            }
            if (result == null)
            {
                result = new ClientUserDataListEntry();
                result.UserDataKey = keyId;
                result.ValueInt = 0;
                result.ValueString = "";
                GenericMainList.ClientUserDataListEntries.Add(result);
                newEntry = true;
            }
            return result;
        }

        /// <summary>
        /// Lazily built blob. With migration active it is assembled from the entity lists and marks
        /// the handler as loaded from the database; otherwise it is the byte array DMUser returns
        /// for the user. Either way the result is cached in BlobData and the same array is returned
        /// on later calls until SetBlob, SaveBlob, SubmitChanges or Clear(true) changes it.
        /// </summary>
        public byte[] Blob
        {
            get
            {
                if (BlobMigrationActive)
                {
                    if (BlobData == null)
                    {
                        BlobData = GetBlobFromDataClasses();
                        hasBeenLoadedFromDB = true;
                    }
                    return BlobData;
                }
                else
                {
                    if (BlobData == null)
                    {
                        // Without migration the whole blob comes from DMUser in one call, and
                        // hasBeenLoadedFromDB is left as it is.
                        DMUser dmUser = new DMUser();
                        BlobData = dmUser.getUserData(UserID);
                    }
                    return BlobData;
                }
            }
        }

        /// <summary>
        /// Builds a blob from the cached entity lists by running each section loader against a
        /// fresh UserSettings and serializing it with GetBLOB. The loaders also fetch or create the
        /// lists, which is why SaveBlob calls this only for that side effect. Each loader fills its
        /// own fields, and all must run before GetBLOB; an exception from a loader or GetBLOB
        /// propagates to the caller.
        /// </summary>
        private byte[] GetBlobFromDataClasses()
        {
            IpPbxBLOB.UserSettings userSettings = new IpPbxBLOB.UserSettings();
            ClassTrace.TraceVerbose("GetBlobFromDataClasses", "({0}) Loading UserSettings", UserID);
            LoadLineKeyList(userSettings);
            LoadHotKeyList(userSettings);
            LoadPhoneSettingsList(userSettings);
            LoadUrlKeyList(userSettings);
            LoadRedirectionNumberHistoryList(userSettings);
            LoadRingingSoundSettingList(userSettings);
            LoadSpecialRelationList(userSettings);
            LoadTabList(userSettings);
            LoadCallbackOnBusyList(userSettings);
            LoadGenericMainList(userSettings);
            ClassTrace.TraceVerbose("GetBlobFromDataClasses", "({0}) GetBLOB", UserID);
            byte[] blob = userSettings.GetBLOB();
            userSettings.Dispose();
            ClassTrace.TraceVerbose("GetBlobFromDataClasses", "({0}) Done", UserID);
            return blob;
        }

        /// <summary>
        /// Replaces the cached blob only when the bytes differ from it, and returns whether it did.
        /// Nothing is written to storage. A following SubmitChanges rebuilds BlobData from the
        /// entity lists and so discards bytes set here.
        /// </summary>
        public bool SetBlob(byte[] Data)
        {
            if (!SHelper.CompareByteArrays(BlobData, Data))
            {
                BlobData = Data;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores a new blob for the user. Without migration the bytes are written as one binary
        /// value through DMUser. With migration the blob is parsed into a UserSettings and every
        /// section is copied into the cached entity lists; all changes are then submitted and
        /// BlobData is rebuilt from the lists. That rebuild makes the cache match what the store
        /// now holds, including normalized values and dropped entries. onModifiedSettingName, when
        /// given, receives the name of each changed generic setting.
        /// </summary>
        public void SaveBlob(byte[] blob, Action<string> onModifiedSettingName, bool saveNameKeys = true)
        {
            // Assigned before either path runs, so even when the conversion below fails and the
            // method returns early, BlobData holds the new bytes and Blob returns them.
            BlobData = blob;
            if (!BlobMigrationActive)
            {
                ClassTrace.TraceInfo("SaveBlobOld", "({0})", UserID);
                DMUser dmUser = new DMUser();
                try
                {
                    // The bytes are converted to a LINQ to SQL Binary for the write. An exception
                    // is traced and swallowed, so the caller gets no signal of failure and
                    // BlobData still holds the new bytes.
                    dmUser.setUserData(UserID, (Binary)BlobData);
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceError("_Flush", "Failed: {0}", exc.Message);
                }
            }
            else
            {
                ClassTrace.TraceInfo("SaveBlob", "({0})", UserID);
                // Per-section change names for line keys, hot keys, phone settings and callbacks
                // are only collected when the trace switch is at Verbose.
                bool logChanges = false;
                if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
                    logChanges = true;
                List<string> modifiedGlobalProperties = new List<string>();
                List<string> modifiedCallbacks = new List<string>();
                List<string> modifiedLineKeys = new List<string>();
                List<string> modifiedHotKeys = new List<string>();
                List<string> modifiedNameKeys = new List<string>();
                List<string> modifiedPhoneSettings = new List<string>();
                IpPbxBLOB.UserSettings userSettings = new IpPbxBLOB.UserSettings();
                try
                {
                    // SetBLOB parses the bytes; a malformed blob throws here, and then nothing is
                    // written to the entity lists and the error is only traced.
                    userSettings.SetBLOB(BlobData);
                }
                catch (Exception exc)
                {
                    ClassTrace.TraceError("SaveBlob", "ProfileData has not been saved because of Error while converting byte vector: {0}", exc.Message);
                    return;
                }
                // The setters below dereference the cached lists directly, so when this handler
                // has not yet built a blob from the database the lists are loaded first; the
                // returned bytes are discarded.
                if (!hasBeenLoadedFromDB)
                    GetBlobFromDataClasses();
                // Each setter works on one section and only touches the entity list cached for it;
                // all pending changes are then submitted together in the single
                // DMBlob.SubmitChanges call below.
                SetBlobToLineKeyList(userSettings, logChanges, modifiedLineKeys);
                SetBlobToHotKeyList(userSettings, logChanges, modifiedHotKeys);
                SetBlobToPhoneSettings(userSettings, logChanges, modifiedPhoneSettings);
                SetBlobToRedirectionNumberHistoryList(userSettings);
                SetBlobToRingingSoundList(userSettings);
                SetBlobToSpecialRelationList(userSettings);
                SetBlobToTabList(userSettings);
                SetBlobToCallbackList(userSettings, logChanges, modifiedCallbacks);
                // The generic list is always written with logging on, so modifiedGlobalProperties
                // is filled for onModifiedSettingName even when tracing is not verbose.
                SetBlobToGenericMainList(userSettings, true, modifiedGlobalProperties);
                SetBlobToUrlKeyList(userSettings);
                DMBlob.SubmitChanges();
                userSettings.Dispose();
                // Rebuilding from the entities rather than keeping the incoming bytes means a blob
                // read right after a save reflects normalization, for example a WrapUpTimeout of 3
                // that was stored as 120.
                BlobData = GetBlobFromDataClasses();
                hasBeenLoadedFromDB = true;
                // Called once per changed generic setting name, in the order the names were
                // recorded, regardless of the trace level.
                if (onModifiedSettingName != null)
                    modifiedGlobalProperties.ForEach(onModifiedSettingName);
                if (logChanges)
                {
                    ClassTrace.TraceVerbose("SaveBlob", "Modified Global Properties: {0}", JoinNames(modifiedGlobalProperties));
                    ClassTrace.TraceVerbose("SaveBlob", "Modified LineKeys: {0}", JoinNames(modifiedLineKeys));
                    ClassTrace.TraceVerbose("SaveBlob", "Modified NameKey Entries: {0}", JoinNames(modifiedNameKeys));
                    ClassTrace.TraceVerbose("SaveBlob", "Modified Callback Entries: {0}", JoinNames(modifiedCallbacks));
                    ClassTrace.TraceVerbose("SaveBlob", "Modified Phone Settings: {0}", JoinNames(modifiedPhoneSettings));
                    ClassTrace.TraceVerbose("SaveBlob", "Modified HotKeys: {0}", JoinNames(modifiedHotKeys));
                }
            }
        }

        /// <summary>
        /// Joins names with a comma and a space; an empty list yields an empty string, and a single
        /// name is returned without a separator.
        /// </summary>
        private static string JoinNames(List<string> names)
        {
            StringBuilder builder = new StringBuilder(200);
            foreach (string name in names)
            {
                if (builder.Length > 0)
                    builder.Append(", ");
                builder.Append(name);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Submits pending entity changes on the shared DMBlob and rebuilds BlobData from the
        /// entity lists, so bytes set through SetBlob are replaced by what the lists now hold. Does
        /// nothing without migration, leaving BlobData as it is.
        /// </summary>
        public void SubmitChanges()
        {
            if (!BlobMigrationActive)
                return;
            ClassTrace.TraceInfo("SubmitChanges", "({0})", UserID);
            DMBlob.SubmitChanges();
            BlobData = GetBlobFromDataClasses();
            hasBeenLoadedFromDB = true;
        }

        /// <summary>
        /// Copies the default line key list into userSettings, creating and inserting an empty list
        /// when the store has none; in that case the line key fields of userSettings stay as the
        /// UserSettings constructor left them. Otherwise the output array has exactly
        /// MaxLineKeyCount slots filled by line key number, so stored entries numbered at or beyond
        /// that count are not copied.
        /// </summary>
        private void LoadLineKeyList(IpPbxBLOB.UserSettings userSettings)
        {
            if (this.LineKeyList == null)
                this.LineKeyList = DMBlob.GetLineKeyList(UserID, "default");
            if (this.LineKeyList == null)
            {
                this.LineKeyList = new LineKeyList();
                this.LineKeyList.UserID = UserID;
                this.LineKeyList.Name = "default";
                this.LineKeyList.Created = DateTime.UtcNow;
                this.LineKeyList.Updated = DateTime.UtcNow;
                DMBlob.InsertLineKeyList(this.LineKeyList);
            }
            else
            {
                // The count field and the array length are both set from MaxLineKeyCount, so in a
                // loaded blob the two agree.
                userSettings.m_iNumberOfLineKeys = this.LineKeyList.MaxLineKeyCount;
                userSettings.m_LineKeySettings = new CLineKeySetting[userSettings.m_iNumberOfLineKeys];
                for (int lineKeyNumber = 0; lineKeyNumber < this.LineKeyList.MaxLineKeyCount; lineKeyNumber++)
                {
                    LineKeyListEntry lineKey = null;
                    foreach (LineKeyListEntry entry in this.LineKeyList.LineKeyListEntries)
                    {
                        if (entry.LineKeyNumber == lineKeyNumber)
                        {
                            lineKey = entry;
                            break;
                        }
                    }
                    // A gap in the numbering gets a default entry that is added to the cached
                    // list, unlike the hot key and URL key loaders, which only use a temporary
                    // default.
                    if (lineKey == null)
                    {
                        lineKey = new LineKeyListEntry();
                        lineKey.LineKeyNumber = lineKeyNumber;
                        lineKey.ExtensionOutgoing = string.Empty;
                        lineKey.ExtensionsIncomming = string.Empty;
                        lineKey.Label = string.Empty;
                        lineKey.WrapUpTimeout = 120;
                        this.LineKeyList.LineKeyListEntries.Add(lineKey);
                    }
                    CLineKeySetting setting = new CLineKeySetting();
                    // The slot index is the entry's own number, which equals the loop index
                    // because the entry was found or created with that number.
                    userSettings.m_LineKeySettings[lineKey.LineKeyNumber] = setting;
                    setting.DefaultLine = lineKey.DefaultLine ? 1 : 0;
                    setting.EnableWrapUpTime = lineKey.EnableWrapUpTime ? 1 : 0;
                    setting.ExtensionInComing = lineKey.ExtensionsIncomming;
                    setting.ExtensionOutGoing = lineKey.ExtensionOutgoing;
                    setting.ExtOutByAdmin = lineKey.ExtOutByAdmin ? 1 : 0;
                    setting.HideDialNumber = lineKey.HideDialNumber ? 1 : 0;
                    setting.LineDisabled = lineKey.LineDisabled ? 1 : 0;
                    setting.Title = lineKey.Label;
                    // WrapUpTimeout starts at 120 and is replaced only by a stored value in the
                    // inclusive range 5 to 1800. Examples: stored 600 gives 600, stored 3 or 2000
                    // gives 120 with a warning, and a null value gives 120 without a warning.
                    setting.WrapUpTimeout = 120;
                    if (lineKey.WrapUpTimeout.HasValue)
                    {
                        int wrapUpTimeout = lineKey.WrapUpTimeout.Value;
                        if (wrapUpTimeout >= 5 && wrapUpTimeout <= 1800)
                            setting.WrapUpTimeout = wrapUpTimeout;
                        else
                            ClassTrace.TraceWarning("LoadLineKeyList", "({0}) Invalid WrapUpTimeout detected for LineKey {1}. Using default value: 120", UserID, lineKey.LineKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the default hot key list into userSettings like the line keys, but a gap in the
        /// numbering only gets a temporary default entry that is not added to the list. After
        /// copying, lists with at least 56 slots get the default commands applied.
        /// </summary>
        private void LoadHotKeyList(IpPbxBLOB.UserSettings userSettings)
        {
            if (this.HotKeyList == null)
                this.HotKeyList = DMBlob.GetHotKeyList(UserID, "default");
            if (this.HotKeyList == null)
            {
                this.HotKeyList = new HotKeyList();
                this.HotKeyList.UserID = UserID;
                this.HotKeyList.Name = "default";
                this.HotKeyList.Created = DateTime.UtcNow;
                this.HotKeyList.Updated = DateTime.UtcNow;
                DMBlob.InsertHotKeyList(this.HotKeyList);
            }
            else
            {
                userSettings.m_iNumberOfHotkeys = this.HotKeyList.MaxHotKeyCount;
                userSettings.m_HotkeySettings = new HotKeyStruct[userSettings.m_iNumberOfHotkeys];
                // Remembers whether slot 25 had no stored entry, because only then may it receive
                // the fixed default key combination below.
                bool hotKey25Missing = false;
                for (int hotKeyNumber = 0; hotKeyNumber < this.HotKeyList.MaxHotKeyCount; hotKeyNumber++)
                {
                    HotKeyListEntry hotKey = null;
                    foreach (HotKeyListEntry entry in this.HotKeyList.HotKeyListEntries)
                    {
                        if (entry.HotKeyNumber == hotKeyNumber)
                        {
                            hotKey = entry;
                            break;
                        }
                    }
                    if (hotKey == null)
                    {
                        hotKey = new HotKeyListEntry();
                        hotKey.HotKeyNumber = hotKeyNumber;
                        if (hotKeyNumber == 25)
                            hotKey25Missing = true;
                    }
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber] = new HotKeyStruct();
                    // Modifier flags are bools on the entity and become 1 or 0 in the blob struct.
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber].Alt = hotKey.HotkeyAlt ? 1 : 0;
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber].Command = hotKey.Command;
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber].Ctrl = hotKey.HotkeyCtrl ? 1 : 0;
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber].Key = hotKey.KeyCode;
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber].ScanCode = hotKey.ScanCode;
                    userSettings.m_HotkeySettings[hotKey.HotKeyNumber].Shift = hotKey.HotkeyShift ? 1 : 0;
                }
                // When there are at least 56 slots, the command of each of the first 56 slots is
                // replaced by the matching DefaultHotKeyCommands value, whatever command was
                // stored; keys, scan codes and modifiers are kept. The count check keeps the
                // indexes inside the array, and shorter lists keep their stored commands.
                if (this.HotKeyList.MaxHotKeyCount >= 56)
                {
                    for (int i = 0; i < DefaultHotKeyCommands.Length; i++)
                        userSettings.m_HotkeySettings[i].Command = DefaultHotKeyCommands[i];
                    // Slot 25 gets a fixed key and scan code with no modifiers only if it had no
                    // stored entry and its scan code is still 0; a stored entry for slot 25 is
                    // never overridden here.
                    if (userSettings.m_HotkeySettings[25].ScanCode == 0 && hotKey25Missing)
                    {
                        userSettings.m_HotkeySettings[25].Alt = 0;
                        userSettings.m_HotkeySettings[25].Ctrl = 0;
                        userSettings.m_HotkeySettings[25].Shift = 0;
                        userSettings.m_HotkeySettings[25].ScanCode = 139919361;
                        userSettings.m_HotkeySettings[25].Key = 122;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the line key section of userSettings into the cached list. Entries are matched by
        /// array position, which becomes the line key number: missing numbers get new entries and
        /// existing ones are updated in place. Entries numbered at or beyond the new
        /// m_iNumberOfLineKeys are removed afterwards. Updated is set only when something was
        /// added, removed or actually changed.
        /// </summary>
        private void SetBlobToLineKeyList(IpPbxBLOB.UserSettings userSettings, bool logChanges, List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(logChanges);
            // The count and the array length are read separately: if the array is longer than the
            // count, the extra positions are written in the loop and then removed again by the
            // cleanup. For a count of 4 and an array of 6, entries 4 and 5 end up removed.
            this.LineKeyList.MaxLineKeyCount = userSettings.m_iNumberOfLineKeys;
            int lineKeyNumber = 0;
            // Iterates the array, not the count, so lineKeyNumber is the array position.
            foreach (CLineKeySetting setting in userSettings.m_LineKeySettings)
            {
                ClassTrace.TraceVerbose("SetBlobToLineKeyList", string.Format("User: {0} Line: {1} {2}, LineDisabled: {3}, OutgoingExtensions: {4}, IncommingExtensions: {5}", UserID, lineKeyNumber, setting.Title, setting.LineDisabled, setting.ExtensionOutGoing, setting.ExtensionInComing));
                LineKeyListEntry lineKey = null;
                foreach (LineKeyListEntry entry in this.LineKeyList.LineKeyListEntries)
                {
                    if (entry.LineKeyNumber == lineKeyNumber)
                    {
                        lineKey = entry;
                        break;
                    }
                }
                if (lineKey == null)
                {
                    lineKey = new LineKeyListEntry();
                    lineKey.LineKeyNumber = lineKeyNumber;
                    this.LineKeyList.LineKeyListEntries.Add(lineKey);
                    tracker.OnChange();
                    if (logChanges)
                        modifiedProperties.Add(string.Format("LineKey[{0}] added", lineKeyNumber));
                }
                // The tracker is attached only while this entry's properties are assigned, so
                // notifications outside that window are not counted; it is detached again before
                // the next entry.
                lineKey.PropertyChanged += tracker.PropertyChangedEventHandler;
                lineKey.DefaultLine = setting.DefaultLine > 0;
                lineKey.EnableWrapUpTime = setting.EnableWrapUpTime > 0;
                lineKey.ExtensionOutgoing = setting.ExtensionOutGoing;
                lineKey.ExtensionsIncomming = setting.ExtensionInComing;
                lineKey.ExtOutByAdmin = setting.ExtOutByAdmin > 0;
                lineKey.HideDialNumber = setting.HideDialNumber > 0;
                lineKey.Label = setting.Title;
                lineKey.LineDisabled = setting.LineDisabled > 0;
                lineKey.WrapUpTimeout = setting.WrapUpTimeout;
                // An out-of-range value is first written and then replaced by 120, so the stored
                // value is 120 and a warning is traced; for example 2000 from the client is saved
                // as 120.
                if (lineKey.WrapUpTimeout < 5 || lineKey.WrapUpTimeout > 1800)
                {
                    ClassTrace.TraceWarning("SetBlobToLineKeyList", "({0}) Invalid WrapUpTimeout detected for LineKey {1}. Using default value: 120", UserID, lineKey.LineKeyNumber);
                    lineKey.WrapUpTimeout = 120;
                }
                lineKey.PropertyChanged -= tracker.PropertyChangedEventHandler;
                // Names are flushed and cleared per entry so each one is prefixed with its own
                // line key index.
                if (logChanges)
                {
                    foreach (string propertyName in tracker.ChangedPoperties)
                        modifiedProperties.Add(string.Format("LineKey[{0}].{1}", lineKeyNumber, propertyName));
                    tracker.ChangedPoperties.Clear();
                }
                lineKeyNumber++;
            }
            // Removals are collected first and applied in a second loop, because a collection
            // cannot be modified while it is being enumerated.
            List<LineKeyListEntry> toRemove = new List<LineKeyListEntry>();
            foreach (LineKeyListEntry entry in this.LineKeyList.LineKeyListEntries)
            {
                if (entry.LineKeyNumber >= this.LineKeyList.MaxLineKeyCount)
                    toRemove.Add(entry);
            }
            foreach (LineKeyListEntry entry in toRemove)
            {
                if (logChanges)
                    modifiedProperties.Add(string.Format("LineKey[{0}] Removed", entry.LineKeyNumber));
                this.LineKeyList.LineKeyListEntries.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                this.LineKeyList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Writes the hot key section back. Unlike line keys, a position without a stored entry
        /// creates one only if DMClientUserData.IsHotKeyEntryConfigured accepts it, so blank slots
        /// are not stored. Existing entries that become unconfigured, or whose number is at or
        /// beyond m_iNumberOfHotkeys, are removed afterwards.
        /// </summary>
        private void SetBlobToHotKeyList(IpPbxBLOB.UserSettings userSettings, bool logChanges, List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(logChanges);
            this.HotKeyList.MaxHotKeyCount = userSettings.m_iNumberOfHotkeys;
            int hotKeyNumber = 0;
            foreach (HotKeyStruct setting in userSettings.m_HotkeySettings)
            {
                bool isNew = false;
                HotKeyListEntry hotKey = null;
                foreach (HotKeyListEntry entry in this.HotKeyList.HotKeyListEntries)
                {
                    if (entry.HotKeyNumber == hotKeyNumber)
                    {
                        hotKey = entry;
                        break;
                    }
                }
                if (hotKey == null)
                {
                    isNew = true;
                    hotKey = new HotKeyListEntry();
                    hotKey.HotKeyNumber = hotKeyNumber;
                }
                // New entries are not yet in the list, so their property assignments are not
                // counted as changes; the addition below is counted instead.
                if (!isNew)
                    hotKey.PropertyChanged += tracker.PropertyChangedEventHandler;
                hotKey.HotkeyAlt = setting.Alt > 0;
                hotKey.HotkeyCtrl = setting.Ctrl > 0;
                hotKey.HotkeyShift = setting.Shift > 0;
                hotKey.KeyCode = setting.Key;
                hotKey.ScanCode = setting.ScanCode;
                hotKey.Command = setting.Command;
                // Per-property names are reported only for existing entries; for new ones no
                // handler is attached and nothing is recorded.
                if (logChanges && !isNew)
                {
                    foreach (string propertyName in tracker.ChangedPoperties)
                        modifiedProperties.Add(string.Format("HotKey[{0}].{1}", hotKeyNumber, propertyName));
                    tracker.ChangedPoperties.Clear();
                }
                if (!isNew)
                    hotKey.PropertyChanged -= tracker.PropertyChangedEventHandler;
                // A new entry is stored only when it holds a configured key, matching the loader's
                // use of temporary defaults for unstored slots.
                if (isNew && DMClientUserData.IsHotKeyEntryConfigured(hotKey))
                {
                    this.HotKeyList.HotKeyListEntries.Add(hotKey);
                    tracker.OnChange();
                    if (logChanges)
                        modifiedProperties.Add(string.Format("HotKey[{0}] added", hotKeyNumber));
                }
                hotKeyNumber++;
            }
            List<HotKeyListEntry> toRemove = new List<HotKeyListEntry>();
            foreach (HotKeyListEntry entry in this.HotKeyList.HotKeyListEntries)
            {
                // Existing entries are removed when they fall past the count or when the incoming
                // data cleared them, so the stored list keeps configured hot keys only.
                if (entry.HotKeyNumber >= this.HotKeyList.MaxHotKeyCount || !DMClientUserData.IsHotKeyEntryConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (HotKeyListEntry entry in toRemove)
            {
                if (logChanges)
                    modifiedProperties.Add(string.Format("HotKey[{0}] Removed", entry.HotKeyNumber));
                this.HotKeyList.HotKeyListEntries.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                this.HotKeyList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies every stored phone type into m_PhoneSettings. The array is sized by the number of
        /// phone types, but a type without prog keys is skipped with a warning and does not advance
        /// the index. With three types where the second has no prog keys, slots 0 and 1 are filled
        /// and slot 2 stays unset. A missing dictionary is replaced by an empty one and nothing is
        /// copied.
        /// </summary>
        private void LoadPhoneSettingsList(IpPbxBLOB.UserSettings userSettings)
        {
            if (phoneSettingList == null)
                phoneSettingList = DMBlob.GetPhoneSetting(UserID);
            if (phoneSettingList == null)
            {
                phoneSettingList = new Dictionary<string, PhoneSetting>();
            }
            else
            {
                userSettings.m_iNumberOfPhoneSettings = phoneSettingList.Count;
                userSettings.m_PhoneSettings = new CPhoneSettings[userSettings.m_iNumberOfPhoneSettings];
                int index = 0;
                foreach (PhoneSetting phoneSetting in phoneSettingList.Values)
                {
                    if (phoneSetting.PhoneSettingProgKeys.Count == 0)
                    {
                        ClassTrace.TraceWarning("LoadPhoneSettingsList", "({0}) Invalid phone configuration detected and skipped ({1})", UserID, phoneSetting.PhoneType);
                    }
                    else
                    {
                        CPhoneSettings settings = new CPhoneSettings();
                        userSettings.m_PhoneSettings[index++] = settings;
                        ClassTrace.TraceVerbose("LoadPhoneSettingsList", "({0}) PhoneType: {1} / NumberOfProgKeys: {2} / PhoneSettingProgKeysCount: {3}", UserID, phoneSetting.PhoneType, phoneSetting.MaxProgKeyCount, phoneSetting.PhoneSettingProgKeys.Count);
                        settings.NumberOfProgKeys = phoneSetting.MaxProgKeyCount;
                        settings.PhoneType = phoneSetting.PhoneType;
                        // Nullable stored values fall back to 0; SelfLabelingFlags is stored as a
                        // signed int and converted to uint here, and SetBlobToPhoneSettings
                        // converts it back.
                        settings.RingingToneExternal = phoneSetting.RingingToneExternal ?? 0;
                        settings.RingingToneInternal = phoneSetting.RingingToneInternal ?? 0;
                        settings.SelfLabelingFlags = (uint)(phoneSetting.SelfLabelingFlags ?? 0);
                        settings.VolumeOfHandsetSpeaker = phoneSetting.VolumeOfHandsetSpeaker ?? 0;
                        settings.VolumeOfHandsfreeMicrophone = phoneSetting.VolumeOfHandsfreeMicrophone ?? 0;
                        settings.VolumeOfHandsfreeSpeaker = phoneSetting.VolumeOfHandsfreeSpeaker ?? 0;
                        settings.VolumeOfHeadsetSpeaker = phoneSetting.VolumeOfHeadsetSpeaker ?? 0;
                        settings.VolumeOfRingingToneExternal = phoneSetting.VolumeOfRingingToneExternal ?? 0;
                        settings.VolumeOfRingingToneInternal = phoneSetting.VolumeOfRingingToneInternal ?? 0;
                        settings.SetProgKeyNumber(phoneSetting.MaxProgKeyCount);
                        settings.LabelContrastValue = phoneSetting.LabelContrastValue ?? 0;
                        settings.LcdContrastValue = phoneSetting.LcdContrastValue ?? 0;
                        settings.OptionLabelContrastValue1 = phoneSetting.OptionLabelContrastValue1 ?? 0;
                        settings.OptionLabelContrastValue2 = phoneSetting.OptionLabelContrastValue2 ?? 0;
                        settings.OptionLabelContrastValue3 = phoneSetting.OptionLabelContrastValue3 ?? 0;
                        settings.OptionLabelContrastValue4 = phoneSetting.OptionLabelContrastValue4 ?? 0;
                        // The prog key array is then assigned from the stored prog keys in the
                        // order the collection enumerates them, not sorted by ProgKeyNumber.
                        List<CProgKeySetting> progKeys = new List<CProgKeySetting>();
                        foreach (PhoneSettingProgKey progKey in phoneSetting.PhoneSettingProgKeys)
                        {
                            progKeys.Add(new CProgKeySetting()
                            {
                                ItspKeyCode = progKey.ItspKeyCode,
                                Mapping = progKey.Mapping,
                                SortOfKey = progKey.SortOfKey
                            });
                        }
                        settings.m_ProgKeySettings = progKeys.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Writes each incoming phone type into the dictionary, matching on PhoneType and creating
        /// and inserting a new PhoneSetting for unknown types. Phone types that are stored but
        /// absent from the blob are left untouched. For each type, prog keys are matched by array
        /// position, and those numbered at or beyond the new MaxProgKeyCount are removed.
        /// </summary>
        private void SetBlobToPhoneSettings(IpPbxBLOB.UserSettings userSettings, bool logChanges, List<string> modifiedProperties)
        {
            if (phoneSettingList == null)
                phoneSettingList = new Dictionary<string, PhoneSetting>();
            foreach (CPhoneSettings settings in userSettings.m_PhoneSettings)
            {
                ClassTrace.TraceVerbose("SetBlobToPhoneSettings", "User: {0} Setting: {1}", UserID, settings.PhoneType);
                // A new tracker per phone type, so Updated is refreshed only on the phone settings
                // that actually changed.
                ChangeTracker tracker = new ChangeTracker(logChanges);
                PhoneSetting phoneSetting = null;
                if (phoneSettingList.ContainsKey(settings.PhoneType))
                {
                    phoneSetting = phoneSettingList[settings.PhoneType];
                }
                else
                {
                    phoneSetting = new PhoneSetting();
                    phoneSetting.UserID = UserID;
                    phoneSetting.PhoneType = settings.PhoneType;
                    phoneSetting.Created = DateTime.UtcNow;
                    phoneSetting.Updated = phoneSetting.Created;
                    DMBlob.InsertPhoneSetting(phoneSetting);
                    phoneSettingList[phoneSetting.PhoneType] = phoneSetting;
                    tracker.OnChange();
                }
                // Phone-level changes are recorded in the tracker here; when logging, they are
                // flushed into the result during the first prog key iteration, if there is one,
                // named under this phone type.
                phoneSetting.PropertyChanged += tracker.PropertyChangedEventHandler;
                phoneSetting.RingingToneExternal = settings.RingingToneExternal;
                phoneSetting.RingingToneInternal = settings.RingingToneInternal;
                phoneSetting.SelfLabelingFlags = (int)settings.SelfLabelingFlags;
                phoneSetting.VolumeOfHandsetSpeaker = settings.VolumeOfHandsetSpeaker;
                phoneSetting.VolumeOfHandsfreeMicrophone = settings.VolumeOfHandsfreeMicrophone;
                phoneSetting.VolumeOfHandsfreeSpeaker = settings.VolumeOfHandsfreeSpeaker;
                phoneSetting.VolumeOfHeadsetSpeaker = settings.VolumeOfHeadsetSpeaker;
                phoneSetting.VolumeOfRingingToneExternal = settings.VolumeOfRingingToneExternal;
                phoneSetting.VolumeOfRingingToneInternal = settings.VolumeOfRingingToneInternal;
                phoneSetting.LcdContrastValue = settings.LcdContrastValue;
                phoneSetting.LabelContrastValue = settings.LabelContrastValue;
                phoneSetting.OptionLabelContrastValue1 = settings.OptionLabelContrastValue1;
                phoneSetting.OptionLabelContrastValue2 = settings.OptionLabelContrastValue2;
                phoneSetting.OptionLabelContrastValue3 = settings.OptionLabelContrastValue3;
                phoneSetting.OptionLabelContrastValue4 = settings.OptionLabelContrastValue4;
                // MaxProgKeyCount comes from NumberOfProgKeys, not from the length of
                // m_ProgKeySettings, and it alone decides which prog keys the cleanup below
                // removes.
                phoneSetting.MaxProgKeyCount = settings.NumberOfProgKeys;
                phoneSetting.PropertyChanged -= tracker.PropertyChangedEventHandler;
                int progKeyNumber = 0;
                // Prog keys are matched by their position in m_ProgKeySettings, which becomes
                // ProgKeyNumber.
                foreach (CProgKeySetting progKeySetting in settings.m_ProgKeySettings)
                {
                    PhoneSettingProgKey progKey = null;
                    foreach (PhoneSettingProgKey entry in phoneSetting.PhoneSettingProgKeys)
                    {
                        if (entry.ProgKeyNumber == progKeyNumber)
                        {
                            progKey = entry;
                            break;
                        }
                    }
                    if (progKey == null)
                    {
                        progKey = new PhoneSettingProgKey();
                        progKey.ProgKeyNumber = progKeyNumber;
                        phoneSetting.PhoneSettingProgKeys.Add(progKey);
                        tracker.OnChange();
                    }
                    progKey.PropertyChanged += tracker.PropertyChangedEventHandler;
                    progKey.ItspKeyCode = progKeySetting.ItspKeyCode;
                    progKey.SortOfKey = progKeySetting.SortOfKey;
                    progKey.Mapping = progKeySetting.Mapping;
                    progKey.PropertyChanged -= tracker.PropertyChangedEventHandler;
                    if (logChanges)
                    {
                        foreach (string propertyName in tracker.ChangedPoperties)
                            modifiedProperties.Add(string.Format("PhoneSetting[{0}].{1}", phoneSetting.PhoneType, propertyName));
                        tracker.ChangedPoperties.Clear();
                    }
                    progKeyNumber++;
                }
                List<PhoneSettingProgKey> toRemove = new List<PhoneSettingProgKey>();
                foreach (PhoneSettingProgKey entry in phoneSetting.PhoneSettingProgKeys)
                {
                    if (entry.ProgKeyNumber >= phoneSetting.MaxProgKeyCount)
                        toRemove.Add(entry);
                }
                foreach (PhoneSettingProgKey entry in toRemove)
                {
                    phoneSetting.PhoneSettingProgKeys.Remove(entry);
                    // This removal note is added even when logging is off, and names the removed
                    // entry by its database id rather than its number.
                    modifiedProperties.Add(string.Format("Removed PhoneSetting[{0}].{1}", phoneSetting.PhoneType, entry.PhoneSettingProgKeyID));
                    tracker.OnChange();
                }
                if (tracker.HasBeenChanged)
                    phoneSetting.Updated = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Copies the default URL key list into userSettings like the hot key loader: gaps get a
        /// temporary default entry that is not added to the list. A missing list is created and
        /// inserted, and the URL key fields of userSettings are then left untouched.
        /// </summary>
        private void LoadUrlKeyList(IpPbxBLOB.UserSettings userSettings)
        {
            if (this.UrlKeyList == null)
                this.UrlKeyList = DMBlob.GetUrlKeyList(UserID, "default");
            if (this.UrlKeyList == null)
            {
                this.UrlKeyList = new UrlKeyList();
                this.UrlKeyList.UserID = UserID;
                this.UrlKeyList.Name = "default";
                this.UrlKeyList.Created = DateTime.UtcNow;
                this.UrlKeyList.Updated = DateTime.UtcNow;
                DMBlob.InsertUrlKeyList(this.UrlKeyList);
            }
            else
            {
                userSettings.m_iNumberOfUrlKeys = this.UrlKeyList.MaxUrlKeyCount;
                userSettings.m_UrlKeySettings = new CUrlSetting[userSettings.m_iNumberOfUrlKeys];
                for (int urlKeyNumber = 0; urlKeyNumber < this.UrlKeyList.MaxUrlKeyCount; urlKeyNumber++)
                {
                    UrlKeyListEntry urlKey = null;
                    foreach (UrlKeyListEntry entry in this.UrlKeyList.UrlKeyListEntries)
                    {
                        if (entry.UrlKeyNumber == urlKeyNumber)
                        {
                            urlKey = entry;
                            break;
                        }
                    }
                    if (urlKey == null)
                    {
                        urlKey = new UrlKeyListEntry();
                        urlKey.UrlKeyNumber = urlKeyNumber;
                    }
                    userSettings.m_UrlKeySettings[urlKey.UrlKeyNumber] = new CUrlSetting();
                    userSettings.m_UrlKeySettings[urlKey.UrlKeyNumber].Title = urlKey.Label;
                    userSettings.m_UrlKeySettings[urlKey.UrlKeyNumber].CommandLine = urlKey.CommandLine;
                    userSettings.m_UrlKeySettings[urlKey.UrlKeyNumber].CurrentDirectory = urlKey.CurrentDirectory;
                    userSettings.m_UrlKeySettings[urlKey.UrlKeyNumber].UserBitmap = urlKey.UserBitmap;
                }
            }
        }

        /// <summary>
        /// Writes URL keys back with a non-logging tracker, so only the Updated timestamp reflects
        /// changes. Every position first gets an entry, and the cleanup removes those at or beyond
        /// the count and those DMClientUserData.IsUrlKeyEntryConfigured rejects. Example: three
        /// incoming keys with only key 0 set and none stored: entries 0 to 2 are added, 1 and 2 are
        /// removed again, and Updated is set.
        /// </summary>
        private void SetBlobToUrlKeyList(IpPbxBLOB.UserSettings userSettings)
        {
            ChangeTracker tracker = new ChangeTracker();
            this.UrlKeyList.MaxUrlKeyCount = userSettings.m_iNumberOfUrlKeys;
            int urlKeyNumber = 0;
            foreach (CUrlSetting setting in userSettings.m_UrlKeySettings)
            {
                UrlKeyListEntry urlKey = null;
                foreach (UrlKeyListEntry entry in this.UrlKeyList.UrlKeyListEntries)
                {
                    if (entry.UrlKeyNumber == urlKeyNumber)
                    {
                        urlKey = entry;
                        break;
                    }
                }
                if (urlKey == null)
                {
                    urlKey = new UrlKeyListEntry();
                    urlKey.UrlKeyNumber = urlKeyNumber;
                    this.UrlKeyList.UrlKeyListEntries.Add(urlKey);
                    tracker.OnChange();
                }
                urlKey.PropertyChanged += tracker.PropertyChangedEventHandler;
                urlKey.CommandLine = setting.CommandLine;
                urlKey.CurrentDirectory = setting.CurrentDirectory;
                urlKey.Label = setting.Title;
                urlKey.UserBitmap = setting.UserBitmap;
                urlKeyNumber++;
                urlKey.PropertyChanged -= tracker.PropertyChangedEventHandler;
            }
            List<UrlKeyListEntry> toRemove = new List<UrlKeyListEntry>();
            foreach (UrlKeyListEntry entry in this.UrlKeyList.UrlKeyListEntries)
            {
                if (entry.UrlKeyNumber >= this.UrlKeyList.MaxUrlKeyCount || !DMClientUserData.IsUrlKeyEntryConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (UrlKeyListEntry entry in toRemove)
            {
                this.UrlKeyList.UrlKeyListEntries.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                this.UrlKeyList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies the Redirection history list into m_RedirectionHistoryArray, sized by
        /// MaxHistoryCount; numbers without a stored entry appear with an empty DialNumber and are
        /// not added to the list. No count field is set in userSettings for this section, only the
        /// array.
        /// </summary>
        private void LoadRedirectionNumberHistoryList(IpPbxBLOB.UserSettings userSettings)
        {
            if (RedirectionNumberHistoryList == null)
                RedirectionNumberHistoryList = DMBlob.GetNumberHistoryList(UserID, "Redirection");
            if (RedirectionNumberHistoryList == null)
            {
                RedirectionNumberHistoryList = new NumberHistoryList();
                RedirectionNumberHistoryList.UserID = UserID;
                RedirectionNumberHistoryList.Name = "Redirection";
                RedirectionNumberHistoryList.Created = DateTime.UtcNow;
                RedirectionNumberHistoryList.Updated = DateTime.UtcNow;
                DMBlob.InsertRedicrectionHistoryList(RedirectionNumberHistoryList);
            }
            else
            {
                int maxHistoryCount = RedirectionNumberHistoryList.MaxHistoryCount;
                userSettings.m_RedirectionHistoryArray = new CHistoryEntry[maxHistoryCount];
                for (int historyNumber = 0; historyNumber < maxHistoryCount; historyNumber++)
                {
                    NumberHistoryListEntry history = null;
                    foreach (NumberHistoryListEntry entry in RedirectionNumberHistoryList.NumberHistoryListEntries)
                    {
                        if (entry.HistoryNumber == historyNumber)
                        {
                            history = entry;
                            break;
                        }
                    }
                    if (history == null)
                    {
                        history = new NumberHistoryListEntry();
                        history.HistoryNumber = historyNumber;
                        history.DialNumber = "";
                    }
                    userSettings.m_RedirectionHistoryArray[history.HistoryNumber] = new CHistoryEntry();
                    userSettings.m_RedirectionHistoryArray[history.HistoryNumber].DialNumber = history.DialNumber;
                }
            }
        }

        /// <summary>
        /// Writes the redirection history back, taking MaxHistoryCount from the array length. New
        /// positions are added only when DMClientUserData.IsHistoryEntryConfigured accepts them,
        /// and existing entries it rejects or that lie beyond the new count are removed.
        /// </summary>
        private void SetBlobToRedirectionNumberHistoryList(IpPbxBLOB.UserSettings userSettings)
        {
            ChangeTracker tracker = new ChangeTracker();
            RedirectionNumberHistoryList.MaxHistoryCount = userSettings.m_RedirectionHistoryArray.Count();
            int historyNumber = 0;
            foreach (CHistoryEntry setting in userSettings.m_RedirectionHistoryArray)
            {
                bool isNew = false;
                NumberHistoryListEntry history = null;
                foreach (NumberHistoryListEntry entry in RedirectionNumberHistoryList.NumberHistoryListEntries)
                {
                    if (entry.HistoryNumber == historyNumber)
                    {
                        history = entry;
                        break;
                    }
                }
                if (history == null)
                {
                    history = new NumberHistoryListEntry();
                    history.HistoryNumber = historyNumber;
                    isNew = true;
                }
                if (!isNew)
                    history.PropertyChanged += tracker.PropertyChangedEventHandler;
                history.DialNumber = setting.DialNumber;
                if (!isNew)
                    history.PropertyChanged -= tracker.PropertyChangedEventHandler;
                if (isNew && DMClientUserData.IsHistoryEntryConfigured(history))
                {
                    RedirectionNumberHistoryList.NumberHistoryListEntries.Add(history);
                    tracker.OnChange();
                }
                historyNumber++;
            }
            List<NumberHistoryListEntry> toRemove = new List<NumberHistoryListEntry>();
            foreach (NumberHistoryListEntry entry in RedirectionNumberHistoryList.NumberHistoryListEntries)
            {
                if (entry.HistoryNumber >= RedirectionNumberHistoryList.MaxHistoryCount || !DMClientUserData.IsHistoryEntryConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (NumberHistoryListEntry entry in toRemove)
            {
                RedirectionNumberHistoryList.NumberHistoryListEntries.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                RedirectionNumberHistoryList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies ringing sound settings into m_RingingSoundArray, sized by MaxCount. Gaps in the
        /// numbering get a default entry that is added to the cached list, as with line keys.
        /// RingingLevel is stored signed and converted to uint for the blob field.
        /// </summary>
        private void LoadRingingSoundSettingList(IpPbxBLOB.UserSettings userSettings)
        {
            if (RingingSoundList == null)
                RingingSoundList = DMBlob.GetRingingSoundList(UserID, "default");
            if (RingingSoundList == null)
            {
                RingingSoundList = new RingingSoundSettingList();
                RingingSoundList.UserID = UserID;
                RingingSoundList.Name = "default";
                RingingSoundList.Created = DateTime.UtcNow;
                RingingSoundList.Updated = DateTime.UtcNow;
                DMBlob.InsertRingingSoundSettingList(RingingSoundList);
            }
            else
            {
                userSettings.m_RingingSoundArray = new CRingingSoundSetting[RingingSoundList.MaxCount];
                for (int soundNumber = 0; soundNumber < RingingSoundList.MaxCount; soundNumber++)
                {
                    RingingSoundSetting sound = null;
                    foreach (RingingSoundSetting entry in RingingSoundList.RingingSoundSettings)
                    {
                        if (entry.RingingSoundSettingNumber == soundNumber)
                        {
                            sound = entry;
                            break;
                        }
                    }
                    if (sound == null)
                    {
                        sound = new RingingSoundSetting();
                        sound.RingingSoundSettingNumber = soundNumber;
                        RingingSoundList.RingingSoundSettings.Add(sound);
                    }
                    userSettings.m_RingingSoundArray[sound.RingingSoundSettingNumber] = new CRingingSoundSetting();
                    userSettings.m_RingingSoundArray[sound.RingingSoundSettingNumber].FileName = sound.FileName;
                    userSettings.m_RingingSoundArray[sound.RingingSoundSettingNumber].Name = sound.Name;
                    userSettings.m_RingingSoundArray[sound.RingingSoundSettingNumber].Number = sound.Number;
                    userSettings.m_RingingSoundArray[sound.RingingSoundSettingNumber].RingingInterval = sound.RingingInterval;
                    userSettings.m_RingingSoundArray[sound.RingingSoundSettingNumber].SWWaveEndpoingRingingLevel = (uint)sound.RingingLevel;
                }
            }
        }

        /// <summary>
        /// Writes ringing sounds back by position, adding entries for every position and then
        /// pruning those past the new count or rejected by
        /// DMClientUserData.IsRingingSettingEntryConfigured.
        /// </summary>
        private void SetBlobToRingingSoundList(IpPbxBLOB.UserSettings userSettings)
        {
            ChangeTracker tracker = new ChangeTracker();
            RingingSoundList.MaxCount = userSettings.m_RingingSoundArray.Count();
            int soundNumber = 0;
            foreach (CRingingSoundSetting setting in userSettings.m_RingingSoundArray)
            {
                RingingSoundSetting sound = null;
                foreach (RingingSoundSetting entry in RingingSoundList.RingingSoundSettings)
                {
                    if (entry.RingingSoundSettingNumber == soundNumber)
                    {
                        sound = entry;
                        break;
                    }
                }
                if (sound == null)
                {
                    sound = new RingingSoundSetting();
                    sound.RingingSoundSettingNumber = soundNumber;
                    RingingSoundList.RingingSoundSettings.Add(sound);
                    tracker.OnChange();
                }
                sound.PropertyChanged += tracker.PropertyChangedEventHandler;
                sound.FileName = setting.FileName;
                sound.Name = setting.Name;
                sound.Number = setting.Number;
                sound.RingingInterval = setting.RingingInterval;
                // The uint level is converted back to int; in the default unchecked context a
                // value above int.MaxValue wraps, so 4294967295 is stored as -1 and the loader's
                // uint conversion turns it back into 4294967295.
                sound.RingingLevel = (int)setting.SWWaveEndpoingRingingLevel;
                soundNumber++;
                sound.PropertyChanged -= tracker.PropertyChangedEventHandler;
            }
            List<RingingSoundSetting> toRemove = new List<RingingSoundSetting>();
            foreach (RingingSoundSetting entry in RingingSoundList.RingingSoundSettings)
            {
                if (entry.RingingSoundSettingNumber >= RingingSoundList.MaxCount || !DMClientUserData.IsRingingSettingEntryConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (RingingSoundSetting entry in toRemove)
            {
                RingingSoundList.RingingSoundSettings.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                RingingSoundList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies special relations into m_SpecialRelation by number; gaps get a temporary default
        /// entry that is not added to the list. PartnerUserID and RelationType are stored as int
        /// and converted to uint.
        /// </summary>
        private void LoadSpecialRelationList(IpPbxBLOB.UserSettings userSettings)
        {
            if (this.SpecialRelationList == null)
                this.SpecialRelationList = DMBlob.GetSpecialRelationList(UserID, "default");
            if (this.SpecialRelationList == null)
            {
                this.SpecialRelationList = new SpecialRelationList();
                this.SpecialRelationList.UserID = UserID;
                this.SpecialRelationList.Name = "default";
                this.SpecialRelationList.Created = DateTime.UtcNow;
                this.SpecialRelationList.Updated = DateTime.UtcNow;
                DMBlob.InsertSpecialRelationList(this.SpecialRelationList);
            }
            else
            {
                userSettings.m_SpecialRelation = new CSpecialRelation[this.SpecialRelationList.MaxCount];
                for (int relationNumber = 0; relationNumber < this.SpecialRelationList.MaxCount; relationNumber++)
                {
                    SpecialRelation relation = null;
                    foreach (SpecialRelation entry in this.SpecialRelationList.SpecialRelations)
                    {
                        if (entry.SpecialRelationNumber == relationNumber)
                        {
                            relation = entry;
                            break;
                        }
                    }
                    if (relation == null)
                    {
                        relation = new SpecialRelation();
                        relation.SpecialRelationNumber = relationNumber;
                    }
                    userSettings.m_SpecialRelation[relation.SpecialRelationNumber] = new CSpecialRelation();
                    userSettings.m_SpecialRelation[relation.SpecialRelationNumber].PartnerUserId = (uint)relation.PartnerUserID;
                    userSettings.m_SpecialRelation[relation.SpecialRelationNumber].RelationType = (uint)relation.RelationType;
                }
            }
        }

        /// <summary>
        /// Writes special relations back by position with the same add-then-prune pattern as URL
        /// keys, pruning entries past the new count or rejected by
        /// DMClientUserData.IsSpecialRelationEntryConfigured.
        /// </summary>
        private void SetBlobToSpecialRelationList(IpPbxBLOB.UserSettings userSettings)
        {
            ChangeTracker tracker = new ChangeTracker();
            this.SpecialRelationList.MaxCount = userSettings.m_SpecialRelation.Count();
            int relationNumber = 0;
            foreach (CSpecialRelation setting in userSettings.m_SpecialRelation)
            {
                SpecialRelation relation = null;
                foreach (SpecialRelation entry in this.SpecialRelationList.SpecialRelations)
                {
                    if (entry.SpecialRelationNumber == relationNumber)
                    {
                        relation = entry;
                        break;
                    }
                }
                if (relation == null)
                {
                    relation = new SpecialRelation();
                    relation.SpecialRelationNumber = relationNumber;
                    this.SpecialRelationList.SpecialRelations.Add(relation);
                    tracker.OnChange();
                }
                relation.PropertyChanged += tracker.PropertyChangedEventHandler;
                relation.PartnerUserID = (int)setting.PartnerUserId;
                relation.RelationType = (int)setting.RelationType;
                relationNumber++;
                relation.PropertyChanged -= tracker.PropertyChangedEventHandler;
            }
            List<SpecialRelation> toRemove = new List<SpecialRelation>();
            foreach (SpecialRelation entry in this.SpecialRelationList.SpecialRelations)
            {
                if (entry.SpecialRelationNumber >= this.SpecialRelationList.MaxCount || !DMClientUserData.IsSpecialRelationEntryConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (SpecialRelation entry in toRemove)
            {
                this.SpecialRelationList.SpecialRelations.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                this.SpecialRelationList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies tabs into m_Tabs and sets m_iNumberOfTabs to the same MaxCount; gaps get a
        /// temporary default Tab that is not added to the list.
        /// </summary>
        private void LoadTabList(IpPbxBLOB.UserSettings userSettings)
        {
            if (this.TabList == null)
                this.TabList = DMBlob.GetTabList(UserID, "default");
            if (this.TabList == null)
            {
                this.TabList = new TabList();
                this.TabList.UserID = UserID;
                this.TabList.Name = "default";
                this.TabList.Created = DateTime.UtcNow;
                this.TabList.Updated = DateTime.UtcNow;
                DMBlob.InsertTabList(this.TabList);
            }
            else
            {
                userSettings.m_iNumberOfTabs = this.TabList.MaxCount;
                userSettings.m_Tabs = new CTab[this.TabList.MaxCount];
                for (int tabNumber = 0; tabNumber < this.TabList.MaxCount; tabNumber++)
                {
                    Tab tab = null;
                    foreach (Tab entry in this.TabList.Tabs)
                    {
                        if (entry.TabNumber == tabNumber)
                        {
                            tab = entry;
                            break;
                        }
                    }
                    if (tab == null)
                    {
                        tab = new Tab();
                        tab.TabNumber = tabNumber;
                    }
                    userSettings.m_Tabs[tab.TabNumber] = new CTab();
                    userSettings.m_Tabs[tab.TabNumber].GroupID = tab.GroupID;
                    userSettings.m_Tabs[tab.TabNumber].PageNumber = tab.PageNumber;
                    userSettings.m_Tabs[tab.TabNumber].Title = tab.Title;
                }
            }
        }

        /// <summary>
        /// Writes tabs back. MaxCount comes from m_iNumberOfTabs while the loop walks the m_Tabs
        /// array, so positions beyond the count are written and then removed by the cleanup,
        /// together with tabs DMClientUserData.IsTabEntryConfigured rejects.
        /// </summary>
        private void SetBlobToTabList(IpPbxBLOB.UserSettings userSettings)
        {
            ChangeTracker tracker = new ChangeTracker();
            this.TabList.MaxCount = userSettings.m_iNumberOfTabs;
            int tabNumber = 0;
            foreach (CTab setting in userSettings.m_Tabs)
            {
                Tab tab = null;
                foreach (Tab entry in this.TabList.Tabs)
                {
                    if (entry.TabNumber == tabNumber)
                    {
                        tab = entry;
                        break;
                    }
                }
                if (tab == null)
                {
                    tab = new Tab();
                    tab.TabNumber = tabNumber;
                    this.TabList.Tabs.Add(tab);
                    tracker.OnChange();
                }
                tab.PropertyChanged += tracker.PropertyChangedEventHandler;
                tab.GroupID = setting.GroupID;
                tab.Title = setting.Title;
                tab.PageNumber = setting.PageNumber;
                tabNumber++;
                tab.PropertyChanged -= tracker.PropertyChangedEventHandler;
            }
            List<Tab> toRemove = new List<Tab>();
            foreach (Tab entry in this.TabList.Tabs)
            {
                if (entry.TabNumber >= this.TabList.MaxCount || !DMClientUserData.IsTabEntryConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (Tab entry in toRemove)
            {
                this.TabList.Tabs.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                this.TabList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies callback-on-busy items into m_CallbackOnBusyItems, splitting each stored Time
        /// into year, month, day, hour, minute and second fields. A gap in the numbering appears as
        /// a blank item with a fixed fallback time and is not added to the list; a null PeerUserId
        /// becomes 0.
        /// </summary>
        private void LoadCallbackOnBusyList(IpPbxBLOB.UserSettings userSettings)
        {
            if (this.CallbackOnBusyList == null)
                this.CallbackOnBusyList = DMBlob.GetCallbackRequestList(UserID, "default");
            if (this.CallbackOnBusyList == null)
            {
                this.CallbackOnBusyList = new CallbackOnBusyList();
                this.CallbackOnBusyList.UserID = UserID;
                this.CallbackOnBusyList.Name = "default";
                this.CallbackOnBusyList.Created = DateTime.UtcNow;
                this.CallbackOnBusyList.Updated = DateTime.UtcNow;
                DMBlob.InsertCallbackOnBusyList(this.CallbackOnBusyList);
            }
            else
            {
                userSettings.m_CallbackOnBusyItems = new CCallbackOnBusyItem[this.CallbackOnBusyList.MaxCount];
                for (int itemNumber = 0; itemNumber < this.CallbackOnBusyList.MaxCount; itemNumber++)
                {
                    CallbackOnBusyItem item = null;
                    foreach (CallbackOnBusyItem entry in this.CallbackOnBusyList.CallbackOnBusyItems)
                    {
                        if (entry.CallbackOnBusyItemNumber == itemNumber)
                        {
                            item = entry;
                            break;
                        }
                    }
                    if (item == null)
                    {
                        item = new CallbackOnBusyItem();
                        item.CallbackOnBusyItemNumber = itemNumber;
                        item.Time = new DateTime(2000, 1, 1);
                    }
                    CCallbackOnBusyItem setting = new CCallbackOnBusyItem();
                    userSettings.m_CallbackOnBusyItems[item.CallbackOnBusyItemNumber] = setting;
                    setting.Day = item.Time.Day;
                    setting.Hour = item.Time.Hour;
                    setting.ItemId = item.ItemId;
                    setting.Minute = item.Time.Minute;
                    setting.Month = item.Time.Month;
                    setting.OwnExtension = item.OwnExtension;
                    setting.OwnLine = item.OwnLine;
                    setting.PeersNumber = item.PeersNumber;
                    setting.PeersPbxUserName = item.PeersPbxUserName;
                    setting.PeerUserId = item.PeerUserId.HasValue ? item.PeerUserId.Value : 0;
                    setting.Second = item.Time.Second;
                    setting.Signaled = item.Singaled ? 1 : 0;
                    setting.Year = item.Time.Year;
                }
            }
        }

        /// <summary>
        /// Writes callback items back by position. Each item is added when missing and then
        /// updated. Afterwards it is removed if its number is past the new count or
        /// DMClientUserData.IsCallbackOnBusyItemConfigured rejects it.
        /// </summary>
        private void SetBlobToCallbackList(IpPbxBLOB.UserSettings userSettings, bool logChanges, List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(logChanges);
            // The count is the array length here, so unlike the line key and tab setters no
            // position is written past the count.
            this.CallbackOnBusyList.MaxCount = userSettings.m_CallbackOnBusyItems.Length;
            int itemNumber = 0;
            foreach (CCallbackOnBusyItem setting in userSettings.m_CallbackOnBusyItems)
            {
                CallbackOnBusyItem item = null;
                foreach (CallbackOnBusyItem entry in this.CallbackOnBusyList.CallbackOnBusyItems)
                {
                    if (entry.CallbackOnBusyItemNumber == itemNumber)
                    {
                        item = entry;
                        break;
                    }
                }
                if (item == null)
                {
                    item = new CallbackOnBusyItem();
                    item.CallbackOnBusyItemNumber = itemNumber;
                    this.CallbackOnBusyList.CallbackOnBusyItems.Add(item);
                    tracker.OnChange();
                    if (logChanges)
                        modifiedProperties.Add(string.Format("CallbackOnBusyItem[{0}] added", itemNumber));
                }
                // The handler is attached for the assignments only, as in the line key setter;
                // with logging, names are flushed per item with its index.
                item.PropertyChanged += tracker.PropertyChangedEventHandler;
                item.ItemId = setting.ItemId;
                item.OwnExtension = setting.OwnExtension;
                item.OwnLine = setting.OwnLine;
                item.PeersNumber = setting.PeersNumber;
                item.PeersPbxUserName = setting.PeersPbxUserName;
                item.PeerUserId = setting.PeerUserId;
                item.Singaled = setting.Signaled > 0;
                // Only the year is range-checked; the other components go straight to the DateTime
                // constructor, which throws ArgumentOutOfRangeException for values such as month
                // 13, and that exception leaves SaveBlob before anything is submitted. A year
                // outside 2000 to 2999, such as 0 from an empty item, yields the same fixed
                // fallback time the loader uses for gaps.
                if (setting.Year >= 2000 && setting.Year <= 2999)
                    item.Time = new DateTime(setting.Year, setting.Month, setting.Day, setting.Hour, setting.Minute, setting.Second);
                else
                    item.Time = new DateTime(2000, 1, 1);
                item.PropertyChanged -= tracker.PropertyChangedEventHandler;
                if (logChanges)
                {
                    foreach (string propertyName in tracker.ChangedPoperties)
                        modifiedProperties.Add(string.Format("CallbackOnBusyItem[{0}].{1}", itemNumber, propertyName));
                    tracker.ChangedPoperties.Clear();
                }
                itemNumber++;
            }
            List<CallbackOnBusyItem> toRemove = new List<CallbackOnBusyItem>();
            foreach (CallbackOnBusyItem entry in this.CallbackOnBusyList.CallbackOnBusyItems)
            {
                if (entry.CallbackOnBusyItemNumber >= this.CallbackOnBusyList.MaxCount || !DMClientUserData.IsCallbackOnBusyItemConfigured(entry))
                    toRemove.Add(entry);
            }
            foreach (CallbackOnBusyItem entry in toRemove)
            {
                if (logChanges)
                    modifiedProperties.Add(string.Format("CallbackOnBusyItem[{0}] Removed", entry.CallbackOnBusyItemNumber));
                this.CallbackOnBusyList.CallbackOnBusyItems.Remove(entry);
                tracker.OnChange();
            }
            if (tracker.HasBeenChanged)
                this.CallbackOnBusyList.Updated = DateTime.UtcNow;
        }

        /// <summary>
        /// Rebuilds the key-id index from GenericMainList; if two entries share a key id, the later
        /// one in enumeration order wins. Requires GenericMainList to be set.
        /// </summary>
        private void FillGenericMainKeyMap()
        {
            GenericMainListEntryMap = new Dictionary<int, ClientUserDataListEntry>(GenericMainList.ClientUserDataListEntries.Count);
            foreach (ClientUserDataListEntry entry in GenericMainList.ClientUserDataListEntries)
                GenericMainListEntryMap[entry.UserDataKey] = entry;
        }

        /// <summary>
        /// Creates an empty list named Main for the user, stores it in GenericMainList and hands it
        /// to DMBlob for insertion.
        /// </summary>
        private void InsertGenericMainList()
        {
            GenericMainList = new ClientUserDataList();
            GenericMainList.UserID = UserID;
            GenericMainList.Name = "Main";
            GenericMainList.Created = DateTime.UtcNow;
            GenericMainList.Updated = DateTime.UtcNow;
            DMBlob.InsertGenericList(GenericMainList);
        }

        /// <summary>
        /// Fills the flat userSettings fields from the Main list. Each key id known to
        /// ClientDataKeyList that has a stored entry is translated to its name and then to a
        /// PredifinedClientDataKey. Keys whose name maps to None, or to a value without a case, are
        /// ignored, and settings without a stored entry keep what the UserSettings constructor set.
        /// Most settings read ValueInt, the text ones ValueString.
        /// </summary>
        private void LoadGenericMainList(IpPbxBLOB.UserSettings userSettings)
        {
            if (GenericMainList == null)
                GenericMainList = DMBlob.GetGenericMainList(UserID);
            // When the store has no Main list, one is created and nothing is copied, so that blob
            // carries only constructor defaults for these fields.
            if (GenericMainList == null)
            {
                InsertGenericMainList();
                return;
            }
            FillGenericMainKeyMap();
            // Driven by the key ids ClientDataKeyList knows, not by the stored entries, so a
            // stored entry with an id unknown there is never copied.
            foreach (int keyId in ClientDataKeyList.GetKeys())
            {
                if (!GenericMainListEntryMap.ContainsKey(keyId))
                    continue;
                ClientUserDataListEntry entry = GenericMainListEntryMap[keyId];
                string keyName = ClientDataKeyList.GetKeyName(keyId);
                switch (ClientDataKeyList.GetEnumValue(keyName))
                {
                    case PredifinedClientDataKey.None:
                        break;
                    case PredifinedClientDataKey.AcceptCallsWithReturn:
                        userSettings.m_bAcceptCallsWithReturn = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.AlwaysAutoredial:
                        userSettings.m_bAlwaysAutoredial = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.AlwaysOnTop:
                        userSettings.m_bAlwaysOnTop = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.AppSharingAllowed:
                        userSettings.m_bAppSharingAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.AppSharingEnabled:
                        userSettings.m_bAppSharingEnabled = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.AutoredialTimeout:
                        userSettings.m_iAutoredialTimeout = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.CallNotificationInTray:
                        userSettings.m_bCallNotificationInTray = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.CallNotificationInTrayN:
                        userSettings.m_bCallNotificationInTrayN = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ChangeOwnUserPictureAllowed:
                        userSettings.m_bChangeOwnUserPictureAllowed = entry.ValueInt;
                        break;
                    // The IP fields are uint in the blob but stored in the signed ValueInt; the
                    // conversion keeps the bits, so in the default unchecked context a stored -1
                    // reads back as 4294967295.
                    case PredifinedClientDataKey.CtiMasterLastIP:
                        userSettings.m_CtiMasterLastIP = (uint)entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.CtiRingingMode:
                        userSettings.m_iCtiRingingMode = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.CtiSlaveLastIP:
                        userSettings.m_CtiSlaveLastIP = (uint)entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.DefaultCheckVoicemail:
                        userSettings.m_iDefaultCheckVoicemail = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.DefaultForwardImmediately:
                        userSettings.m_bDefaultForwardImmediately = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.DefaultForwardImmediatelyDialNumber:
                        userSettings.m_sDefaultForwardImmediatelyDialNumber = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.DefaultForwardImmediatelyToVoicemail:
                        userSettings.m_bDefaultForwardImmediatelyToVoicemail = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.DontShowEnterEditDlg:
                        userSettings.m_bDontShowEnterEditDlg = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EditSkinModeAllowed:
                        userSettings.m_bEditSkinModeAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableCallRoutingManager:
                        userSettings.m_bEnableCallRoutingManager = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableEditGlobalPhonebook:
                        userSettings.m_bEnableEditGlobalPhonebook = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableForwardings:
                        userSettings.m_bEnableForwardings = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableGraphicalScriptEditor:
                        userSettings.m_bEnableGraphicalScriptEditor = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableKnockingSound:
                        userSettings.m_bEnableKnockingSound = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableLocalSettings:
                        userSettings.m_bEnableLocalSettings = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableMobileExtensionUse:
                        userSettings.m_bEnableMobileExtensionUse = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableNumLock:
                        userSettings.m_bEnableNumLock = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableSoundWizard:
                        userSettings.m_bEnableSoundWizard = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.EnableUserProfile:
                        userSettings.m_bEnableUserProfile = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ForwardDelayed:
                        userSettings.m_bForwardDelayed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ForwardDelayedDialnumber:
                        userSettings.m_sForwardDelayedDialnumber = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.ForwardDelayedTimeout:
                        userSettings.m_iForwardDelayedTimeout = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ForwardDelayedToVoicemail:
                        userSettings.m_bForwardDelayedToVoicemail = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ForwardOnBusy:
                        userSettings.m_bForwardOnBusy = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ForwardOnBusyDialnumber:
                        userSettings.m_sForwardOnBusyDialnumber = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.ForwardOnBusyToVoicemail:
                        userSettings.m_bForwardOnBusyToVoicemail = entry.ValueInt;
                        break;
                    // Timestamps are stored as text formatted with the German culture and parsed
                    // back with it; culture names are case-insensitive, so this matches the de-DE
                    // formatting used when writing. DateTime.Parse throws FormatException for an
                    // empty or malformed value, and that propagates out of the blob build.
                    case PredifinedClientDataKey.LatestCallbackRequestTimeStamp:
                        userSettings.m_LatestCallbackRequestTimeStamp = DateTime.Parse(entry.ValueString, new CultureInfo("De-de"));
                        break;
                    case PredifinedClientDataKey.LatestCallerTimeStamp:
                        userSettings.m_LatestCallerTimeStamp = DateTime.Parse(entry.ValueString, new CultureInfo("De-de"));
                        break;
                    case PredifinedClientDataKey.MaximizeOnSecondCall:
                        userSettings.m_bMaximizeOnSecondCall = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.MinimizeToTrayIcon:
                        userSettings.m_bMinimizeToTrayIcon = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.MinimizeWhenInactive:
                        userSettings.m_bMinimizeWhenInactive = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.PhoneControl:
                        userSettings.m_bPhoneControl = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.PopUpOnIncomingCall:
                        userSettings.m_bPopUpOnIncomingCall = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.PopUpWhenActive:
                        userSettings.m_bPopUpWhenActive = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RecordAllCalls:
                        userSettings.m_bRecordAllCalls = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RecordedCallsFolder:
                        userSettings.m_szRecordedCallsFolder = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.RecordingEnabled:
                        userSettings.m_bRecordingEnabled = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RingingExternalInterval:
                        userSettings.m_iRingingExternalInterval = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RingingExternalLevel:
                        userSettings.m_iRingingExternalLevel = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RingingInternalInterval:
                        userSettings.m_iRingingInternalInterval = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RingingInternalLevel:
                        userSettings.m_iRingingInternalLevel = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.RingingSoundExternal:
                        userSettings.m_szRingingSoundExternal = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.RingingSoundInternal:
                        userSettings.m_szRingingSoundInternal = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.SignalGroupNotificationCall:
                        userSettings.m_bSignalGroupNotificationCall = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.SkinChangeAllowed:
                        userSettings.m_bSkinChangeAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.SkinName:
                        userSettings.m_szSkinName = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.StoreCallbackToSeparateFile:
                        userSettings.m_bStoreCallbackToSeparateFile = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.TemporaryForwardImmediately:
                        userSettings.m_bTemporaryForwardImmediately = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.TemporaryForwardImmediatelyDialNumber:
                        userSettings.m_sTemporaryForwardImmediatelyDialNumber = entry.ValueString;
                        break;
                    case PredifinedClientDataKey.TemporaryForwardImmediatelyToVoicemail:
                        userSettings.m_bTemporaryForwardImmediatelyToVoicemail = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.TransferViaHookOn:
                        userSettings.m_bTransferViaHookOn = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.UploadOwnUserPictureAllowed:
                        userSettings.m_bUploadOwnUserPictureAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.UseIMClientAllowed:
                        userSettings.m_bUseIMClientAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.UsePhoneHeadset:
                        userSettings.m_bUsePhoneHeadset = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.UserDefinedEncryptionAllowed:
                        userSettings.m_bUserDefinedEncryptionAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.UserVideoAllowed:
                        userSettings.m_bUserVideoAllowed = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.UseVanityNumbers:
                        userSettings.m_bUseVanityNumbers = entry.ValueInt;
                        break;
                    case PredifinedClientDataKey.ChangeLineNumbersAllowed:
                        userSettings.m_bChangeLineNumbersAllowed = entry.ValueInt;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the Main list entry for a predefined key, looking up its id by the enum member's
        /// name. A missing entry is created with only its key id set and added to both the index
        /// and the list. It is also marked as a change on the tracker, so a newly seen key always
        /// refreshes the list's Updated time.
        /// </summary>
        private ClientUserDataListEntry GetGenericListEntry(PredifinedClientDataKey key, ChangeTracker tracker)
        {
            int keyId = ClientDataKeyList.GetKeyID(key.ToString());
            if (GenericMainListEntryMap.ContainsKey(keyId))
                return GenericMainListEntryMap[keyId];
            ClientUserDataListEntry entry = new ClientUserDataListEntry();
            entry.UserDataKey = keyId;
            GenericMainListEntryMap[keyId] = entry;
            GenericMainList.ClientUserDataListEntries.Add(entry);
            tracker.OnChange();
            return entry;
        }

        /// <summary>
        /// Writes every predefined setting from userSettings into the Main list, creating entries
        /// for keys not yet stored. It runs once per enum member except None, so a member without a
        /// case below still gets an empty entry. SaveBlob always calls it with logging on, and
        /// changed names are returned only when at least one change happened.
        /// </summary>
        private void SetBlobToGenericMainList(IpPbxBLOB.UserSettings userSettings, bool logChanges, List<string> modifiedProperties)
        {
            ChangeTracker tracker = new ChangeTracker(logChanges);
            FillGenericMainKeyMap();
            // Enum.GetValues returns members in order of their underlying values, so recorded
            // names come out in that order.
            foreach (PredifinedClientDataKey key in Enum.GetValues(typeof(PredifinedClientDataKey)))
            {
                if (key == PredifinedClientDataKey.None)
                    continue;
                ClientUserDataListEntry entry = GetGenericListEntry(key, tracker);
                entry.PropertyChanged += tracker.PropertyChangedEventHandler;
                // Setting CurrentPropertyName makes the tracker record the key's name, such as
                // AlwaysOnTop, instead of the entity property name ValueInt or ValueString; the
                // name is reset and the handler detached before the next key.
                tracker.CurrentPropertyName = key.ToString();
                switch (key)
                {
                    case PredifinedClientDataKey.AcceptCallsWithReturn:
                        entry.ValueInt = userSettings.m_bAcceptCallsWithReturn;
                        break;
                    case PredifinedClientDataKey.AlwaysAutoredial:
                        entry.ValueInt = userSettings.m_bAlwaysAutoredial;
                        break;
                    case PredifinedClientDataKey.AlwaysOnTop:
                        entry.ValueInt = userSettings.m_bAlwaysOnTop;
                        break;
                    case PredifinedClientDataKey.AppSharingAllowed:
                        entry.ValueInt = userSettings.m_bAppSharingAllowed;
                        break;
                    case PredifinedClientDataKey.AppSharingEnabled:
                        entry.ValueInt = userSettings.m_bAppSharingEnabled;
                        break;
                    case PredifinedClientDataKey.AutoredialTimeout:
                        entry.ValueInt = userSettings.m_iAutoredialTimeout;
                        break;
                    case PredifinedClientDataKey.CallNotificationInTray:
                        entry.ValueInt = userSettings.m_bCallNotificationInTray;
                        break;
                    case PredifinedClientDataKey.CallNotificationInTrayN:
                        entry.ValueInt = userSettings.m_bCallNotificationInTrayN;
                        break;
                    case PredifinedClientDataKey.ChangeOwnUserPictureAllowed:
                        entry.ValueInt = userSettings.m_bChangeOwnUserPictureAllowed;
                        break;
                    case PredifinedClientDataKey.CtiMasterLastIP:
                        entry.ValueInt = (int)userSettings.m_CtiMasterLastIP;
                        break;
                    case PredifinedClientDataKey.CtiRingingMode:
                        entry.ValueInt = userSettings.m_iCtiRingingMode;
                        break;
                    case PredifinedClientDataKey.CtiSlaveLastIP:
                        entry.ValueInt = (int)userSettings.m_CtiSlaveLastIP;
                        break;
                    case PredifinedClientDataKey.DefaultCheckVoicemail:
                        entry.ValueInt = userSettings.m_iDefaultCheckVoicemail;
                        break;
                    case PredifinedClientDataKey.DefaultForwardImmediately:
                        entry.ValueInt = userSettings.m_bDefaultForwardImmediately;
                        break;
                    case PredifinedClientDataKey.DefaultForwardImmediatelyDialNumber:
                        entry.ValueString = userSettings.m_sDefaultForwardImmediatelyDialNumber;
                        break;
                    case PredifinedClientDataKey.DefaultForwardImmediatelyToVoicemail:
                        entry.ValueInt = userSettings.m_bDefaultForwardImmediatelyToVoicemail;
                        break;
                    case PredifinedClientDataKey.DontShowEnterEditDlg:
                        entry.ValueInt = userSettings.m_bDontShowEnterEditDlg;
                        break;
                    case PredifinedClientDataKey.EditSkinModeAllowed:
                        entry.ValueInt = userSettings.m_bEditSkinModeAllowed;
                        break;
                    case PredifinedClientDataKey.EnableCallRoutingManager:
                        entry.ValueInt = userSettings.m_bEnableCallRoutingManager;
                        break;
                    case PredifinedClientDataKey.EnableEditGlobalPhonebook:
                        entry.ValueInt = userSettings.m_bEnableEditGlobalPhonebook;
                        break;
                    case PredifinedClientDataKey.EnableForwardings:
                        entry.ValueInt = userSettings.m_bEnableForwardings;
                        break;
                    case PredifinedClientDataKey.EnableGraphicalScriptEditor:
                        entry.ValueInt = userSettings.m_bEnableGraphicalScriptEditor;
                        break;
                    case PredifinedClientDataKey.EnableKnockingSound:
                        entry.ValueInt = userSettings.m_bEnableKnockingSound;
                        break;
                    case PredifinedClientDataKey.EnableLocalSettings:
                        entry.ValueInt = userSettings.m_bEnableLocalSettings;
                        break;
                    case PredifinedClientDataKey.EnableMobileExtensionUse:
                        entry.ValueInt = userSettings.m_bEnableMobileExtensionUse;
                        break;
                    case PredifinedClientDataKey.EnableNumLock:
                        entry.ValueInt = userSettings.m_bEnableNumLock;
                        break;
                    case PredifinedClientDataKey.EnableSoundWizard:
                        entry.ValueInt = userSettings.m_bEnableSoundWizard;
                        break;
                    case PredifinedClientDataKey.EnableUserProfile:
                        entry.ValueInt = userSettings.m_bEnableUserProfile;
                        break;
                    case PredifinedClientDataKey.ForwardDelayed:
                        entry.ValueInt = userSettings.m_bForwardDelayed;
                        break;
                    case PredifinedClientDataKey.ForwardDelayedDialnumber:
                        entry.ValueString = userSettings.m_sForwardDelayedDialnumber;
                        break;
                    case PredifinedClientDataKey.ForwardDelayedTimeout:
                        entry.ValueInt = userSettings.m_iForwardDelayedTimeout;
                        break;
                    case PredifinedClientDataKey.ForwardDelayedToVoicemail:
                        entry.ValueInt = userSettings.m_bForwardDelayedToVoicemail;
                        break;
                    case PredifinedClientDataKey.ForwardOnBusy:
                        entry.ValueInt = userSettings.m_bForwardOnBusy;
                        break;
                    case PredifinedClientDataKey.ForwardOnBusyDialnumber:
                        entry.ValueString = userSettings.m_sForwardOnBusyDialnumber;
                        break;
                    case PredifinedClientDataKey.ForwardOnBusyToVoicemail:
                        entry.ValueInt = userSettings.m_bForwardOnBusyToVoicemail;
                        break;
                    case PredifinedClientDataKey.LatestCallbackRequestTimeStamp:
                        // Formatted with the German culture so LoadGenericMainList can parse it
                        // back with the same culture.
                        entry.ValueString = userSettings.m_LatestCallbackRequestTimeStamp.ToString(new CultureInfo("de-DE"));
                        break;
                    case PredifinedClientDataKey.LatestCallerTimeStamp:
                        entry.ValueString = userSettings.m_LatestCallerTimeStamp.ToString(new CultureInfo("de-DE"));
                        break;
                    case PredifinedClientDataKey.MaximizeOnSecondCall:
                        entry.ValueInt = userSettings.m_bMaximizeOnSecondCall;
                        break;
                    case PredifinedClientDataKey.MinimizeToTrayIcon:
                        entry.ValueInt = userSettings.m_bMinimizeToTrayIcon;
                        break;
                    case PredifinedClientDataKey.MinimizeWhenInactive:
                        entry.ValueInt = userSettings.m_bMinimizeWhenInactive;
                        break;
                    case PredifinedClientDataKey.PhoneControl:
                        entry.ValueInt = userSettings.m_bPhoneControl;
                        break;
                    case PredifinedClientDataKey.PopUpOnIncomingCall:
                        entry.ValueInt = userSettings.m_bPopUpOnIncomingCall;
                        break;
                    case PredifinedClientDataKey.PopUpWhenActive:
                        entry.ValueInt = userSettings.m_bPopUpWhenActive;
                        break;
                    case PredifinedClientDataKey.RecordAllCalls:
                        entry.ValueInt = userSettings.m_bRecordAllCalls;
                        break;
                    case PredifinedClientDataKey.RecordedCallsFolder:
                        entry.ValueString = userSettings.m_szRecordedCallsFolder;
                        break;
                    case PredifinedClientDataKey.RecordingEnabled:
                        entry.ValueInt = userSettings.m_bRecordingEnabled;
                        break;
                    case PredifinedClientDataKey.RingingExternalInterval:
                        entry.ValueInt = userSettings.m_iRingingExternalInterval;
                        break;
                    case PredifinedClientDataKey.RingingExternalLevel:
                        entry.ValueInt = userSettings.m_iRingingExternalLevel;
                        break;
                    case PredifinedClientDataKey.RingingInternalInterval:
                        entry.ValueInt = userSettings.m_iRingingInternalInterval;
                        break;
                    case PredifinedClientDataKey.RingingInternalLevel:
                        entry.ValueInt = userSettings.m_iRingingInternalLevel;
                        break;
                    case PredifinedClientDataKey.RingingSoundExternal:
                        entry.ValueString = userSettings.m_szRingingSoundExternal;
                        break;
                    case PredifinedClientDataKey.RingingSoundInternal:
                        entry.ValueString = userSettings.m_szRingingSoundInternal;
                        break;
                    case PredifinedClientDataKey.SignalGroupNotificationCall:
                        entry.ValueInt = userSettings.m_bSignalGroupNotificationCall;
                        break;
                    case PredifinedClientDataKey.SkinChangeAllowed:
                        entry.ValueInt = userSettings.m_bSkinChangeAllowed;
                        break;
                    case PredifinedClientDataKey.SkinName:
                        entry.ValueString = userSettings.m_szSkinName;
                        break;
                    case PredifinedClientDataKey.StoreCallbackToSeparateFile:
                        entry.ValueInt = userSettings.m_bStoreCallbackToSeparateFile;
                        break;
                    case PredifinedClientDataKey.TemporaryForwardImmediately:
                        entry.ValueInt = userSettings.m_bTemporaryForwardImmediately;
                        break;
                    case PredifinedClientDataKey.TemporaryForwardImmediatelyDialNumber:
                        entry.ValueString = userSettings.m_sTemporaryForwardImmediatelyDialNumber;
                        break;
                    case PredifinedClientDataKey.TemporaryForwardImmediatelyToVoicemail:
                        entry.ValueInt = userSettings.m_bTemporaryForwardImmediatelyToVoicemail;
                        break;
                    case PredifinedClientDataKey.TransferViaHookOn:
                        entry.ValueInt = userSettings.m_bTransferViaHookOn;
                        break;
                    case PredifinedClientDataKey.UploadOwnUserPictureAllowed:
                        entry.ValueInt = userSettings.m_bUploadOwnUserPictureAllowed;
                        break;
                    case PredifinedClientDataKey.UseIMClientAllowed:
                        entry.ValueInt = userSettings.m_bUseIMClientAllowed;
                        break;
                    case PredifinedClientDataKey.UsePhoneHeadset:
                        entry.ValueInt = userSettings.m_bUsePhoneHeadset;
                        break;
                    case PredifinedClientDataKey.UserDefinedEncryptionAllowed:
                        entry.ValueInt = userSettings.m_bUserDefinedEncryptionAllowed;
                        break;
                    case PredifinedClientDataKey.UserVideoAllowed:
                        entry.ValueInt = userSettings.m_bUserVideoAllowed;
                        break;
                    case PredifinedClientDataKey.UseVanityNumbers:
                        entry.ValueInt = userSettings.m_bUseVanityNumbers;
                        break;
                    case PredifinedClientDataKey.ChangeLineNumbersAllowed:
                        entry.ValueInt = userSettings.m_bChangeLineNumbersAllowed;
                        break;
                }
                tracker.CurrentPropertyName = "";
                entry.PropertyChanged -= tracker.PropertyChangedEventHandler;
            }
            // Names are added only if something changed; a newly created entry sets the flag
            // without recording a name itself, so the list can hold fewer names than there were
            // changes.
            if (tracker.HasBeenChanged)
            {
                GenericMainList.Updated = DateTime.UtcNow;
                if (logChanges)
                    modifiedProperties.AddRange(tracker.ChangedPoperties);
            }
        }

        /// <summary>
        /// Records whether any tracked entity changed during one write pass and, when logging,
        /// which names changed. Setters attach PropertyChangedEventHandler to an entity around
        /// their assignments and call OnChange for additions and removals. The delegate is exposed
        /// as a field so callers subscribe and unsubscribe the same instance.
        /// </summary>
        private class ChangeTracker
        {
            /// <summary>
            /// Created only when logging is on; otherwise it stays null and ChangedPoperties
            /// returns null, so callers read it only after checking their own logChanges flag.
            /// </summary>
            private List<string> changedProperties;
            public PropertyChangedEventHandler PropertyChangedEventHandler;
            private bool changed = false;
            private bool logChanges = false;
            private string propertyNameOverwrite = "";

            /// <summary>
            /// Non-logging tracker: only the changed flag is kept.
            /// </summary>
            public ChangeTracker()
            {
                PropertyChangedEventHandler = new PropertyChangedEventHandler(PropertyChanged);
            }

            public ChangeTracker(bool log)
            {
                PropertyChangedEventHandler = new PropertyChangedEventHandler(PropertyChanged);
                logChanges = log;
                if (logChanges)
                    changedProperties = new List<string>();
            }

            public bool HasBeenChanged
            {
                get { return changed; }
            }

            /// <summary>
            /// Used for additions and removals, which raise no notification on a tracked entity; it
            /// never records a name.
            /// </summary>
            public void OnChange()
            {
                changed = true;
            }

            /// <summary>
            /// Any notification marks the tracker changed. When logging, the recorded name is
            /// CurrentPropertyName if set, otherwise the name the entity reported.
            /// </summary>
            public void PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                changed = true;
                if (logChanges)
                {
                    if (string.IsNullOrEmpty(propertyNameOverwrite))
                        changedProperties.Add(e.PropertyName);
                    else
                        changedProperties.Add(propertyNameOverwrite);
                }
            }

            public List<string> ChangedPoperties
            {
                get { return changedProperties; }
            }

            /// <summary>
            /// Overrides the recorded name while non-empty; an empty string or null falls back to
            /// the entity's own property name.
            /// </summary>
            public string CurrentPropertyName
            {
                get { return propertyNameOverwrite; }
                set { propertyNameOverwrite = value; }
            }
        }
    }
}

/*
 * Reads and writes per-user client settings through ClientUserDataContext: name keys, line keys,
 * hotkeys, phone settings, URL keys, number histories, ringing sounds, special relations, tabs,
 * callback-on-busy items and a generic key/value list. It also imports each of these from a
 * serialized UserSettings blob. The methods that touch data each open their own context on the
 * connection held by connectionManager and dispose it before returning. Entities handed back are
 * therefore detached, and child collections are loaded eagerly where a getter returns them. Lists
 * are found by UserID plus a list name, and most lookups act only when exactly one row matches.
 * Most import methods return false when their list already exists; otherwise they decode the blob,
 * build the list with entries numbered by slot position, and insert everything in one
 * SubmitChanges whose SqlException becomes UserDbException and whose other failures become
 * SSystemException.
 */
namespace LanvaNex.Datamanager {
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using System.Data.SqlClient;
    using LanvaNex.Datamanager.ClientUserData;
    using IpPbxBLOB;
    using SWConfigDataSharedLib.Exceptions;
    using System.Globalization;

    /// <summary>
    /// Summary description for DMClientUserData.
    /// Data Layer des ClientUserData Datacontextes um die Datenkomponenten und Datenbankverbindung
    /// zu kapseln
    /// </summary>
    public class DMClientUserData : System.ComponentModel.Component
    {
        /// <summary>
        /// Lookup contract that maps a dialable number to the site and user owning it.
        /// GetUserNumberList hands out a NumberList through this interface, and
        /// ImportNameKeyListFromBlob takes a parameter of this type.
        /// </summary>
        public interface UserNumbers 
        { 
            bool GetUserByNumber(string number, out int iSiteID, out int iUserID);
        }

        /// <summary>
        /// Loads every number of the local site into a dictionary once, in its constructor, so each
        /// later GetUserByNumber is a memory lookup with no database round trip. The map is not
        /// refreshed afterwards and reflects the data at construction time.
        /// </summary>
        public class NumberList : UserNumbers
        {
            /// <summary>
            /// Maps the number string to (site ID, user ID). Keys use the default ordinal,
            /// case-sensitive string comparer, so "0123" and "123" are separate keys and no
            /// normalization takes place.
            /// </summary>
            Dictionary<string, Tuple<Int32,Int32>> list = new Dictionary<string,Tuple<int,int>>();
            
            /// <summary>
            /// Runs two database steps in a fixed order: the sync manager first supplies the local
            /// site ID, then the number list stored procedure is queried for that site. Both steps
            /// must succeed; an exception from either one leaves no object behind.
            /// </summary>
            public NumberList(ConnectionManager connectionManager)
            {
                // The sync manager gets only the connection string, not the connection object that
                // the context below uses.
                DMSyncManager syncManager = new DMSyncManager(connectionManager.Connection.ConnectionString);
                int localSiteID = syncManager.GetLocalSiteID();
                // The context is built on the shared connection from connectionManager and
                // disposed once the map is filled.
                using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
                {
                    // Rows are read from the stored procedure result while the context is still
                    // open, so the loop has to finish inside the using block.
                    foreach (ixtenex_GetNumberListResult result in dc.GetNumberList(localSiteID))
                    {
                       // Rows with a null number are skipped because a null dictionary key would
                       // throw. When two rows carry the same number, the indexer assignment lets
                       // the later row replace the earlier one instead of throwing. The .Value
                       // reads throw InvalidOperationException if a row has a null site or user
                       // ID.
                       if(result.Number != null)
                            list[result.Number] = new Tuple<int,int>(result.iSiteID.Value,result.iUserID.Value);
                    }
                }
            }

            /// <summary>
            /// Both out values are set to 0 first so the false path still returns defined values. A
            /// null number makes ContainsKey throw ArgumentNullException. Example: with the map
            /// holding "200" -&gt; (1, 17), asking for "200" returns true with iSiteID 1 and
            /// iUserID 17, while "201" returns false with 0 and 0.
            /// </summary>
            public bool GetUserByNumber(string number, out int iSiteID, out int iUserID)
            {
                iSiteID = 0;iUserID = 0;

                // ContainsKey and the two indexer reads each hash the key again; the result stays
                // the same because nothing changes the map after construction.
                if(list.ContainsKey(number))
                {
                    iSiteID = list[number].Item1;
                    iUserID = list[number].Item2;
                    return true;
                }
                else
                    return false;                
            }
        }


        /// <summary>
        /// Source of the connection for every context this class opens; set once by either
        /// constructor and not replaced afterwards.
        /// </summary>
        private ConnectionManager connectionManager;
        /// <summary>
        /// Lower bound and fallback for name keys. GetMaxNameKeyCount returns it when no single
        /// list matches, SetMaxNameKeyCount raises smaller requests to it, and
        /// GetDefaultNameKeyListInfo stamps it on new lists.
        /// </summary>
        private const int DefaultMaxNameKeyCount = 40;

        #region Windows-Designer
        /// <summary>
        /// Connection created by InitializeComponent and handed to ConnectionManager by reference.
        /// </summary>
        private System.Data.SqlClient.SqlConnection sqlConnection1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run before the ConnectionManager is built, because the
        /// connection field is still null until it does. This overload passes no connection string
        /// of its own.
        /// </summary>
        public DMClientUserData()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref sqlConnection1);
        }
        /// <summary>
        /// Same order as the parameterless constructor, but connectionString is passed to
        /// ConnectionManager along with the designer connection.
        /// </summary>
        public DMClientUserData(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref sqlConnection1, connectionString);
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true and the container exists,
        /// then lets Component run its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the connection object with a built-in default connection string.
        /// FireInfoMessageEventOnUserErrors false means SQL errors raise SqlException instead of
        /// arriving as InfoMessage events, which is what the catch blocks throughout this class
        /// rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlConnection1.ConnectionString = "Data Source=sqlhost.example\\SQLEXPRESS;Initial Catalog=IpPbxCFL;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
        }
        #endregion



        #region Functions for Querying and Changing the NameKey Settings

        /// <summary>
        /// Löscht nur den NameKeyList-Eintrag zum Ende, ohne die 
        /// zugeordneten Einträge zu löschen
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public bool DeleteNameKeyList(int UserId, string Name)
        {
            // A short-lived context on the shared connection; the list entity it tracks is only
            // valid inside this block.
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // Matches on both UserID and Name, so several named lists per user can exist side
                // by side.
                IQueryable<NameKeyList> listQuery =
                    (from list in dc.NameKeyLists
                     where
                     list.UserID == UserId
                     && list.Name == Name
                     select list);
                // Exactly one match is required. With zero or several matches nothing is deleted
                // and false is returned. Count() and First() each send their own query.
                if (listQuery.Count() == 1)
                {
                    // Only the list row is queued; SubmitChanges below performs the delete.
                    dc.NameKeyLists.DeleteOnSubmit(listQuery.First());
                    try
                    {
                        // A SqlException is wrapped in UserDbException, and any other failure in
                        // SSystemException carrying the original message, so callers see only
                        // these two types from this step.
                        dc.SubmitChanges();
                    }
                    catch (SqlException sqlEx)
                    {
                        throw new UserDbException(sqlEx);
                    }
                    catch (Exception ex)
                    {
                        throw new SSystemException(ex.Message, ex);
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Updatet die ListEntries
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Name"></param>
        /// <param name="entryList"></param>
        /// <returns></returns>
        public bool UpdateNameKeys(int UserID, string Name, List<NameKeyListEntry> entryList)
        {
            // Records whether any entry was deleted, added or updated. The value is returned only
            // after SubmitChanges succeeds; a failed submit throws instead.
            bool changed = false;
            using (ClientUserDataContext dataTable = new ClientUserDataContext(connectionManager.Connection))
            {
                NameKeyList nameKeyList = null;

                // The list is looked up by UserID and Name, the same key DeleteNameKeyList uses.
                IQueryable<NameKeyList> listQuery =
                    (from dblist in dataTable.NameKeyLists
                     where
                     dblist.UserID == UserID
                     && dblist.Name == Name
                     select dblist);
                // An existing list is reused only when exactly one row matches. Zero or several
                // matches leave nameKeyList null, so a new one is created below.
                if (listQuery.Count() == 1)
                {
                    nameKeyList = listQuery.First();
                }
                if (nameKeyList == null)
                {
                    // GetDefaultNameKeyListInfo names the new list "default" with a maximum of 40,
                    // whatever Name the caller passed. InsertOnSubmit queues it, so the list and
                    // any entries added to it are written together at SubmitChanges.
                    nameKeyList = GetDefaultNameKeyListInfo(UserID);
                    dataTable.NameKeyLists.InsertOnSubmit(nameKeyList);
                }
                // Updated is stamped on every call, so the list row changes even when no entry
                // does.
                nameKeyList.Updated = DateTime.UtcNow;
                // Each entry takes one of three paths: delete, insert or update. A blank entry
                // with ID 0 matches neither case and is skipped, since nothing is stored to
                // remove.
                foreach (NameKeyListEntry entry in entryList)
                {
                    if (!IsNameKeyEntryConfigured(entry) && entry.NameKeyListEntryID > 0)
                    { //Fall 1
                        // Case 1 means an entry that is blank under IsNameKeyEntryConfigured but
                        // still has a stored ID. Its row is removed through the context's
                        // DeleteNameKeyListEntry call by ID, not through entity tracking.
                        dataTable.DeleteNameKeyListEntry(entry.NameKeyListEntryID);
                        changed = true;
                    }
                    else if (IsNameKeyEntryConfigured(entry))
                    { //Fall 2
                        // Case 2: null text fields are turned into empty strings before storage,
                        // because a configured entry may have only a number or only a label.
                        if (entry.DialNumber == null)
                            entry.DialNumber = "";
                        if (entry.Label == null)
                            entry.Label = "";
                        // ID 0 marks an entry with no row yet. Adding it to the tracked list's
                        // entry set makes SubmitChanges insert it with the list's key, even when
                        // the list itself is new in this call.
                        if (entry.NameKeyListEntryID == 0)
                        {
                            nameKeyList.NameKeyListEntries.Add(entry);
                            changed = true;
                        }
                        else
                        {
                            // Existing entries are updated through the context's
                            // UpdateNameKeyListEntry call with every column passed explicitly. The
                            // number source, label source and entity type are converted to int for
                            // the call.
                            dataTable.UpdateNameKeyListEntry(entry.NameKeyListEntryID, entry.DialNumber, entry.Label, entry.UserBitmap, 
                                entry.DeleteForDial, entry.DialImmediately, entry.DirectCall, entry.HotkeyCtrl, entry.HotkeyShift, 
                                entry.HotkeyAlt, entry.KeyCode, entry.ScanCode, entry.Command, (int)entry.SelectedNumberSource, 
                                (int)entry.SelectedLabelSource, entry.PluginID, entry.PluginContactID, entry.PluginSelectedNumberID,
                                entry.IpPbxEntityID, (int)entry.IpPbxEntityType, entry.IpPbxSiteID, entry.IpPbxSelectedNumberID, entry.IpPbxSelectedNumberType);
                            changed = true;
                        }
                    }
                }
                try
                {
                    // The list and any new entries are written here. A SqlException becomes
                    // UserDbException, a ChangeConflictException becomes SDBConcurrencyException
                    // with both flags false, and anything else becomes SSystemException.
                    dataTable.SubmitChanges();
                    return changed;
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (ChangeConflictException ex)
                {
                    throw new SDBConcurrencyException(ex.Message, false, false);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }
            }

        }

        /// <summary>
        /// Builds an unsaved list for userId; callers insert it themselves. Created and Updated
        /// come from two separate UtcNow reads and can differ by a few ticks.
        /// </summary>
        private NameKeyList GetDefaultNameKeyListInfo(int userId)
        {
            NameKeyList result = new NameKeyList()
            {
                Name = "default",
                Created = DateTime.UtcNow,
                Updated = DateTime.UtcNow,
                UserID = userId,
                MaxNameKeyCount = DMClientUserData.DefaultMaxNameKeyCount
            };

            return result;
        }
        #region ImportNameKeyList-Methods

        /// <summary>
        /// Returns the IDs of the users whose name key list has to be imported from the UserSettings-Blob
        /// </summary>
        /// <returns></returns>
        public List<int> GetUserIDListForImportingNameKeyListFromBlob()
        {
            List<int> userIds = new List<int>();
            // The try covers opening the context and reading the stored procedure result, so
            // errors raised while rows are read are wrapped too.
            try
            {
                using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
                {
                    // Which users are returned is decided entirely by the stored procedure; this
                    // method only collects the UserID column in result order.
                    foreach (ixtenex_GetUserIDListForUpdateNameKeyListResult result in
                        dc.GetUserIDListForUpdateNameKeyList())
                    {
                        userIds.Add(result.UserID);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throw new UserDbException(sqlEx);
            }
            catch (Exception ex)
            {
                throw new SSystemException(ex.Message, ex);
            }
            return userIds;
        }

        /// <summary>
        /// If there is no entry in the ClientUserDataNameKeyListEntries than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <param name="numberList"> already acquired numberList or from DB</param>
        /// <returns></returns>
        public bool ImportNameKeyListFromBlob(int UserId, byte[] blob, UserNumbers numberList) 
        {
            // The existence check, the decoding and the insert all run on this one context.
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                    // Only a list named "default" counts here, whatever other names the user's
                    // lists may have.
                    var nameKeyListQuery =
                from list in dc.NameKeyLists
                where
                    list.UserID == UserId
                    && list.Name == "default"
                select list;

                // Exactly one existing "default" list stops the import with false. Zero or several
                // matches go on to insert another list.
                if (nameKeyListQuery.Count() == 1)
                    return false;

                NameKeyList nameKeyList = new NameKeyList();
                nameKeyList.UserID = UserId;
                nameKeyList.Created = DateTime.UtcNow;
                // Updated and Imported copy Created, so an imported list has three identical
                // timestamps.
                nameKeyList.Updated = nameKeyList.Created;
                nameKeyList.Imported = nameKeyList.Created;
                nameKeyList.Name = "default";

                // Decodes the blob into a UserSettings object. The counts and setting arrays read
                // below come from it, and it is disposed after the submit.
                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                // internalIndex follows the slot position in the blob, not the number of stored
                // entries.
                int internalIndex = 0;

                // The maximum comes from the blob as it is, without the lower bound of 40 that
                // SetMaxNameKeyCount applies.
                nameKeyList.MaxNameKeyCount = us.m_iNumberOfNameKeys;

                foreach (CNameKeySetting setting in us.m_NameKeySettings)
                {
                    // A slot is kept when it has a dial number or a title; blank slots only
                    // advance the index. Example: slots [blank, number "12", blank, title "Desk"]
                    // give two entries, NameKeyNumber 1 and 3, so every key keeps its original
                    // position.
                    if (!String.IsNullOrEmpty(setting.DialNumber) || !String.IsNullOrEmpty(setting.Title)  )
                    {
                        NameKeyListEntry newEntry = new NameKeyListEntry();

                        newEntry.NameKeyNumber = internalIndex++;

                        // Missing text becomes an empty string, the same value UpdateNameKeys
                        // stores for configured entries.
                        if (!String.IsNullOrEmpty(setting.DialNumber))
                            newEntry.DialNumber = setting.DialNumber;
                        else
                            newEntry.DialNumber = "";
                        
                        if (!String.IsNullOrEmpty(setting.Title))
                            newEntry.Label = setting.Title;
                        else
                            newEntry.Label = "";

                        newEntry.UserBitmap = setting.UserBitmap;
                        // Blob flags are numbers: any value above 0 becomes true, while 0 and
                        // negative values become false.
                        newEntry.DirectCall = (setting.DirectCall > 0);
                        newEntry.DeleteForDial = (setting.DeleteBeforeDial > 0);
                        newEntry.DialImmediately = (setting.DialImmediately > 0);

                        // The modifier flags, command, key code and scan code come from the hotkey
                        // struct nested in the same slot, using the same above-0 rule for the
                        // modifiers.
                        newEntry.HotkeyAlt = (setting.m_pHotKeyStruct.Alt > 0);
                        newEntry.HotkeyCtrl = (setting.m_pHotKeyStruct.Ctrl > 0);
                        newEntry.HotkeyShift = (setting.m_pHotKeyStruct.Shift > 0);
                        newEntry.Command = setting.m_pHotKeyStruct.Command;
                        newEntry.KeyCode = setting.m_pHotKeyStruct.Key;
                        newEntry.ScanCode = setting.m_pHotKeyStruct.ScanCode;

                        // Entries hang off the new list, so they get its key when it is inserted.
                        nameKeyList.NameKeyListEntries.Add(newEntry);
                    }
                    else
                    {
                        internalIndex++;
                    }
                }
                // The list is queued only after all entries are attached to it, so one
                // SubmitChanges inserts the list and its entries together.
                dc.NameKeyLists.InsertOnSubmit(nameKeyList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                // Releases the decoded settings once the rows have been written.
                us.Dispose();
            }

            return true;
        }

        public NameKeyList GetNameKeyList(int UserId, string Name)
        {
            // The returned entity outlives this context, which is why its entries are loaded up
            // front below.
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // LoadWith makes the query fetch the entries together with the list, so they are
                // already filled when the context is disposed; lazy loading after disposal would
                // fail.
                var dlo = new DataLoadOptions();
                dlo.LoadWith<NameKeyList>(c => c.NameKeyListEntries);
                dc.LoadOptions = dlo;

                var listQuery =
                    from list in dc.NameKeyLists
                    where
                    list.UserID == UserId
                    && list.Name == Name
                    select list;
                // Returns the list only when exactly one row matches, otherwise null. The result
                // is detached from any context.
                if(listQuery.Count() == 1)
                return listQuery.First();
            }
            return null;
        }

        public int GetMaxNameKeyCount(int UserId, string Name)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // Projects only the count column, so no full entity is loaded.
                var listQuery =
                    (from list in dc.NameKeyLists
                     where
                     list.UserID == UserId
                     && list.Name == Name
                     select list.MaxNameKeyCount).AsQueryable();
                // With no single match the default of 40 is returned, not 0 as in GetLineKeyCount
                // and GetHotKeyCount.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return DMClientUserData.DefaultMaxNameKeyCount;
        }

        public bool SetMaxNameKeyCount(int UserId, string Name, int MaxNameKeyCount)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // The whole lookup, trim and submit sits inside one try, so every database error
                // is wrapped.
                try
                {
                    IQueryable<NameKeyList> listQuery =
                        from list in dc.NameKeyLists
                        where
                        list.UserID == UserId
                        && list.Name == Name
                        select list;

                    // Requests below 40 are raised to 40: 25 becomes 40, while 60 stays 60. The
                    // raised value is used both for the stored maximum and for trimming entries.
                    MaxNameKeyCount = (MaxNameKeyCount < DMClientUserData.DefaultMaxNameKeyCount) 
                        ? DMClientUserData.DefaultMaxNameKeyCount : MaxNameKeyCount;

                    // With exactly one list, the new maximum is set on the tracked entity and
                    // entries beyond it are queued for deletion.
                    if (listQuery.Count() == 1)
                    {
                        listQuery.First().MaxNameKeyCount = MaxNameKeyCount;

                        // Selects entries whose NameKeyNumber is at or above the new maximum.
                        // Example: a maximum of 40 removes keys numbered 40 and up and keeps 0 to
                        // 39.
                        var keyQuery =
                            from keys in dc.NameKeyListEntries
                            where
                            keys.NameKeyListID == listQuery.First().NameKeyListID
                            && keys.NameKeyNumber >= MaxNameKeyCount
                            select keys;

                        // The entries are only queued for deletion here; they are deleted at
                        // SubmitChanges, together with the maximum change.
                        foreach (NameKeyListEntry key in keyQuery)
                        {
                            dc.NameKeyListEntries.DeleteOnSubmit(key);
                        }
                    }
                    else
                    {
                            // Zero or several matches create a new list instead. It is named
                            // "default" whatever Name holds, and carries the clamped maximum.
                            NameKeyList nameKeyList = GetDefaultNameKeyListInfo(UserId);
                            nameKeyList.MaxNameKeyCount = MaxNameKeyCount;
                            dc.NameKeyLists.InsertOnSubmit(nameKeyList);
                    }
                    // Returns true on every path that gets past this submit; failures are wrapped
                    // as UserDbException or SSystemException.
                    dc.SubmitChanges();

                    return true;
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// An entry counts as configured when DialNumber or Label has a non-whitespace character;
        /// null, empty and whitespace-only values are blank. Example: DialNumber "  " with Label
        /// null gives false, DialNumber null with Label "Desk" gives true.
        /// </summary>
        public static bool IsNameKeyEntryConfigured(NameKeyListEntry entry)
        {
            if ((entry.DialNumber == null || entry.DialNumber.Trim().Length == 0)
                && (entry.Label == null || entry.Label.Trim().Length == 0))
                return false;
            else
                return true;
        }

        #endregion

        #endregion

        #region Functions for Querying and Changing the LineKey Settings

        public UserNumbers GetUserNumberList()
        {
            // Builds the whole number map now, with one stored procedure call, and returns it
            // through the interface.
            return new NumberList(connectionManager);
        }

        public Dictionary<string,Tuple<Int32,Int32>> GetAllNumbers()
        {
            // The capacity of 200 only avoids early resizing; the dictionary grows as needed.
            Dictionary<string,Tuple<Int32,Int32>> retDict = new Dictionary<string,Tuple<Int32,Int32>>(200);

            // As in NumberList, the sync manager is built with this component's connection
            // string.
            DMSyncManager syncManager = new DMSyncManager(connectionManager.Connection.ConnectionString);
            int localSiteID = syncManager.GetLocalSiteID();
            // Same query as the NumberList constructor, but the result is a new dictionary that
            // the caller owns.
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                foreach (ixtenex_GetNumberListResult result in dc.GetNumberList(localSiteID))
                {
                    // Rows are added with Add, so a null number throws ArgumentNullException and a
                    // repeated number throws ArgumentException. The .Value reads throw when a site
                    // or user ID is null.
                    retDict.Add(result.Number, new Tuple<int, int>(result.iSiteID.Value, result.iUserID.Value));
                }
            }

            return retDict;
        }
        /// <summary>
        ///  Aktualisiert oder legt einen neuen Record für die LineKeys an
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Name"></param>
        /// <param name="keyList"></param>
        /// <param name="changedChilds"></param>
        /// <returns></returns>
        public bool UpdateLineKeyList(int UserID, string Name, LineKeyList keyList, List<int> changedChilds)
        {
            // Returned after a successful submit; no branch below sets it.
            bool changed = false;
            using (ClientUserDataContext dataTable = new ClientUserDataContext(connectionManager.Connection))
            {
                // The caller passes a detached list together with its entries; Updated is stamped
                // before attaching so the new time is written.
                keyList.Updated = DateTime.UtcNow;
                // Attach with true registers the list as modified, so SubmitChanges writes its
                // columns back.
                dataTable.LineKeyLists.Attach(keyList, true);
                // Only entries whose LineKeyNumber appears in changedChilds and that already have
                // an ID are attached as modified; stored entries left out of changedChilds are not
                // rewritten.
                foreach (LineKeyListEntry entry in keyList.LineKeyListEntries)
                {
                    // die einzelnen Key-Objekte im Context sperren...
                    if(changedChilds.Contains(entry.LineKeyNumber)  && entry.LineKeyListEntryID != 0)
                        dataTable.LineKeyListEntries.Attach(entry,true);

                    //... dann erst löschen/verändern
                    if (!IsLineKeyEntryConfigured(entry) && entry.LineKeyListEntryID != 0)
                    {
                        dataTable.LineKeyListEntries.DeleteOnSubmit(entry);
                    }
                    if (IsLineKeyEntryConfigured(entry) && entry.LineKeyListEntryID == 0)
                    {
                        // New entries get the parent's key copied explicitly before they are
                        // queued for insert.
                        entry.LineKeyListID = keyList.LineKeyListID;
                        dataTable.LineKeyListEntries.InsertOnSubmit(entry);
                    }
                }
                try
                {
                    // ContinueOnConflict tries every queued change and reports all conflicts
                    // together in one ChangeConflictException, which is rethrown as
                    // SDBConcurrencyException.
                    dataTable.SubmitChanges(ConflictMode.ContinueOnConflict);
                    return changed;
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (ChangeConflictException ex)
                {
                    throw new SDBConcurrencyException(ex.Message, false, false);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }
            }

        }

        public bool ImportLineKeyListFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // Same existence rule as the other imports: a "default" list for this user.
                var lineKeyListQuery =
                    from list in dc.LineKeyLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one existing "default" line key list stops the import with false.
                if (lineKeyListQuery.Count() == 1)
                    return false;

                // All three timestamps are set from Created, so they match exactly.
                LineKeyList lineKeyList = new LineKeyList();
                lineKeyList.UserID = UserId;
                lineKeyList.Created = DateTime.UtcNow;
                lineKeyList.Updated = lineKeyList.Created;
                lineKeyList.Imported = lineKeyList.Created;
                lineKeyList.Name = "default";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                // Decodes the blob; its line key slots and count are read below.
                us.SetBLOB(blob);
                int internalIndex = 0;
                // Every slot becomes an entry, blank or not, numbered by position; unlike the name
                // key import there is no filter here.
                foreach (CLineKeySetting setting in us.m_LineKeySettings)
                {
                    LineKeyListEntry newEntry = new LineKeyListEntry();
                    newEntry.LineKeyNumber = internalIndex++;
                    // Flag values above 0 count as true; the others become false.
                    newEntry.DefaultLine = (setting.DefaultLine >0);
                    newEntry.EnableWrapUpTime = (setting.EnableWrapUpTime >0);
                    newEntry.ExtensionOutgoing = setting.ExtensionOutGoing;
                    newEntry.ExtensionsIncomming = setting.ExtensionInComing;
                    newEntry.ExtOutByAdmin = (setting.ExtOutByAdmin>0);
                    newEntry.HideDialNumber = (setting.HideDialNumber>0);
                    newEntry.Label = setting.Title;
                    newEntry.LineDisabled = (setting.LineDisabled>0);
                    newEntry.WrapUpTimeout = setting.WrapUpTimeout;

                    // Entries hang off the new list and are inserted with it.
                    lineKeyList.LineKeyListEntries.Add(newEntry);
                }
                // The maximum is taken from the blob's own line key count field, not from the
                // number of slots read.
                lineKeyList.MaxLineKeyCount = us.m_iNumberOfLineKeys;
                // The list is queued with all entries attached, so the single submit below writes
                // them together.
                dc.LineKeyLists.InsertOnSubmit(lineKeyList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }

        public LineKeyList GetLineKeyList(int UserId, string Name)
        {
            // The returned list outlives the context, so entries are loaded eagerly below.
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var dlo = new DataLoadOptions();
                // Eager load of entries, as in GetNameKeyList, so the detached result still
                // carries them.
                dlo.LoadWith<LineKeyList>(c => c.LineKeyListEntries);
                dc.LoadOptions = dlo;

                var listQuery =
                    from list in dc.LineKeyLists
                    where
                    list.UserID == UserId
                    && list.Name == Name
                    select list;

                // Returns the list only when exactly one row matches, otherwise null.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return null;
        }

        public int GetLineKeyCount(int UserId, string Name)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var listQuery =
                    (from list in dc.LineKeyLists
                     where
                     list.UserID == UserId
                     && list.Name == Name
                     select list.MaxLineKeyCount).AsQueryable();

                // Returns 0 when no single list matches, where the name key variant returns 40.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return 0;
        }

        public bool SetMaxLineKeyCount(int UserId, string Name, int MaxLineKeyCount)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                IQueryable<LineKeyList> listQuery =
                    from list in dc.LineKeyLists
                    where
                    list.UserID == UserId
                    && list.Name == Name
                    select list;
                // No lower bound is applied here. When exactly one list matches, the given maximum
                // is stored as is; otherwise false is returned without writing and nothing is
                // created.
                if (listQuery.Count() == 1)
                {
                    listQuery.First().MaxLineKeyCount = MaxLineKeyCount;

                    // Selects entries numbered at or above the new maximum. Example: 6 keeps line
                    // keys 0 to 5 and queues the rest for deletion.
                    var keyQuery =
                        from keys in dc.LineKeyListEntries
                        where
                        keys.LineKeyListID == listQuery.First().LineKeyListID
                        && keys.LineKeyNumber >= MaxLineKeyCount
                        select keys;

                    foreach (LineKeyListEntry key in keyQuery)
                    {
                        dc.LineKeyListEntries.DeleteOnSubmit(key);
                    }
                    try
                    {
                        // Returns true only after the submit succeeds; failures are wrapped as
                        // UserDbException or SSystemException.
                        dc.SubmitChanges();
                        return true;
                    }
                    catch (SqlException sqlEx)
                    {
                        throw new UserDbException(sqlEx);
                    }
                    catch (Exception ex)
                    {
                        throw new SSystemException(ex.Message, ex);
                    }
                }
            }
            return false;
        }

        public static bool IsLineKeyEntryConfigured(LineKeyListEntry entry)
        {
            return true;
        }

        #endregion

        #region Functions for Querying and Changing the HotKey Settings

        /// <summary>
        /// Aktualisiert oder legt neue Schlüssel-Zeilen für die HotKeys an.
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Name"></param>
        /// <param name="keyList"></param>
        /// <param name="changedChilds"></param>
        /// <returns></returns>
        public bool UpdateHotKeyList(int UserID, string Name, HotKeyList keyList, List<int> changedChilds)
        {
            bool changed = false;
            using (ClientUserDataContext dataTable = new ClientUserDataContext(connectionManager.Connection))
            {
                // Same flow as UpdateLineKeyList: stamp Updated, attach the detached list as
                // modified, attach changed stored entries, then queue deletes and inserts.
                keyList.Updated = DateTime.UtcNow;
                dataTable.HotKeyLists.Attach(keyList, true);
                // Entries are matched against changedChilds by HotKeyNumber; only those with a
                // stored ID are attached as modified.
                foreach (HotKeyListEntry entry in keyList.HotKeyListEntries)
                {
                    // die einzelnen Key-Objekte im Context sperren...
                    if (changedChilds.Contains(entry.HotKeyNumber) && entry.HotKeyListEntryID != 0)
                        dataTable.HotKeyListEntries.Attach(entry, true);

                    //... dann erst löschen/verändern
                    if (!IsHotKeyEntryConfigured(entry) && entry.HotKeyListEntryID != 0)
                    {
                        // An entry with a stored ID that IsHotKeyEntryConfigured rejects is
                        // deleted. This removes a hotkey whose key code and scan code were both
                        // cleared to 0, except number 25.
                        dataTable.HotKeyListEntries.DeleteOnSubmit(entry);
                    }

                    if (IsHotKeyEntryConfigured(entry) && entry.HotKeyListEntryID == 0)
                    {
                        // New configured hotkeys get the parent key copied before they are queued
                        // for insert; unconfigured new ones are not stored.
                        entry.HotKeyListID = keyList.HotKeyListID;
                        dataTable.HotKeyListEntries.InsertOnSubmit(entry);
                    }
                }
                try
                {
                    // This method has no ChangeConflictException handler, so a conflict collected
                    // under ContinueOnConflict reaches the general catch and becomes
                    // SSystemException.
                    dataTable.SubmitChanges(ConflictMode.ContinueOnConflict);
                    return changed;
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }
            }
        }

        public bool ImportHotKeyListFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var hotKeyListQuery =
                    from list in dc.HotKeyLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one existing "default" hotkey list stops the import with false.
                if (hotKeyListQuery.Count() == 1)
                    return false;

                HotKeyList hotKeyList = new HotKeyList();
                hotKeyList.UserID = UserId;
                hotKeyList.Created = DateTime.UtcNow;
                hotKeyList.Updated = hotKeyList.Created;
                hotKeyList.Imported = hotKeyList.Created;
                hotKeyList.Name = "default";

                // Decodes the blob; its hotkey count and hotkey structs are read below.
                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                int internalIndex = 0;

                // The maximum is the blob's hotkey count field, set before any slot is filtered.
                hotKeyList.MaxHotKeyCount = us.m_iNumberOfHotkeys;

                foreach (HotKeyStruct setting in us.m_HotkeySettings)
                {
                    HotKeyListEntry newEntry = new HotKeyListEntry();
                    // The number is assigned before the filter, so dropped slots leave gaps and
                    // each stored hotkey keeps its slot position.
                    newEntry.HotKeyNumber = internalIndex++;
                    // Modifier values above 0 count as true.
                    newEntry.HotkeyAlt = (setting.Alt > 0);
                    newEntry.HotkeyCtrl = (setting.Ctrl > 0);
                    newEntry.HotkeyShift = (setting.Shift > 0);
                    newEntry.KeyCode = setting.Key;
                    newEntry.ScanCode = setting.ScanCode;
                    newEntry.Command = setting.Command;

                    // Slots with zero key code and zero scan code are dropped, except slot 25,
                    // which IsHotKeyEntryConfigured always accepts. Example: if only slot 2 has
                    // codes, the stored entries are numbered 2 and 25.
                    if (IsHotKeyEntryConfigured(newEntry))
                        hotKeyList.HotKeyListEntries.Add(newEntry);
                }
                // The list and its kept entries are inserted by the single submit below.
                dc.HotKeyLists.InsertOnSubmit(hotKeyList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }

        public HotKeyList GetHotKeyList(int UserId, string Name)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var dlo = new DataLoadOptions();
                // Entries are loaded together with the list so the detached result carries them.
                dlo.LoadWith<HotKeyList>(c => c.HotKeyListEntries);
                dc.LoadOptions = dlo;
                var listQuery =
                    from list in dc.HotKeyLists
                    where
                    list.UserID == UserId
                    && list.Name == Name
                    select list;

                // Returns the list only when exactly one row matches, otherwise null.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return null;
        }

        public int GetHotKeyCount(int UserId, string Name)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var listQuery =
                    (from list in dc.HotKeyLists
                     where
                     list.UserID == UserId
                     && list.Name == Name
                     select list.MaxHotKeyCount).AsQueryable();
                // Returns 0 when no single list matches.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return 0;
        }

        public bool SetMaxHotKeyCount(int UserId, string Name, int MaxHotKeyCount)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                IQueryable<HotKeyList> listQuery =
                    from list in dc.HotKeyLists
                    where
                    list.UserID == UserId
                    && list.Name == Name
                    select list;
                // With exactly one list, the maximum is stored unchanged and hotkeys numbered at
                // or above it are deleted; otherwise false is returned without writing.
                if (listQuery.Count() == 1)
                {
                    listQuery.First().MaxHotKeyCount = MaxHotKeyCount;
                    var keyQuery =
                        from keys in dc.HotKeyListEntries
                        where
                        keys.HotKeyListID == listQuery.First().HotKeyListID
                        && keys.HotKeyNumber >= MaxHotKeyCount
                        select keys;

                    foreach (HotKeyListEntry key in keyQuery)
                    {
                        dc.HotKeyListEntries.DeleteOnSubmit(key);
                    }
                    try
                    {
                        dc.SubmitChanges();
                        return true;
                    }
                    catch (SqlException sqlEx)
                    {
                        throw new UserDbException(sqlEx);
                    }
                    catch (Exception ex)
                    {
                        throw new SSystemException(ex.Message, ex);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An entry is unconfigured only when its number is not 25 and both KeyCode and ScanCode
        /// are 0. Example: number 3 with codes 0 and 0 gives false, number 3 with KeyCode 10 gives
        /// true, number 25 with codes 0 and 0 gives true.
        /// </summary>
        public static bool IsHotKeyEntryConfigured(HotKeyListEntry entry)
        {
            if ((entry.HotKeyNumber != 25) 
                && (entry.KeyCode == 0) && (entry.ScanCode == 0))
                return false;
            else
                return true;
        }



        #endregion

        #region ImportPhoneSettings-Methods

        /// <summary>
        /// If there is no entry in the PhoneSettings then
        /// deserialize the UserSettings-Blob and write the 
        /// Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportPhoneSettingsFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // Set to true after a successful submit, whether or not any phone setting was
                // actually inserted.
                bool changed = false;
                // Decodes the blob once; it carries an array of per-phone-type settings.
                IpPbxBLOB.UserSettings userSettings = new IpPbxBLOB.UserSettings();
                userSettings.SetBLOB(blob);

                CPhoneSettings[] phoneSettingArray = userSettings.m_PhoneSettings;
                // Each phone type in the blob is handled on its own, so one call can insert some
                // types and skip others.
                for (int i = 0; i < phoneSettingArray.Length; i++)
                {
                    CPhoneSettings setting = phoneSettingArray[i];
                    var phoneSettingAleardyExist =
                        from list in dc.PhoneSettings
                        where
                            list.UserID == UserId
                            && list.PhoneType == setting.PhoneType
                        select list;
                    // A phone type with any existing row for this user is skipped, one row or
                    // several. The list imports require exactly one match instead.
                    if (phoneSettingAleardyExist.Count() != 0)
                    {
                        continue;
                    }

                    //otherwise continue here:
                    PhoneSetting newProduct = new PhoneSetting();
                    // Created, Updated and Imported share one UtcNow value.
                    newProduct.UserID = UserId;
                    newProduct.PhoneType = setting.PhoneType;
                    newProduct.Created = DateTime.UtcNow;
                    newProduct.Updated = newProduct.Created;
                    newProduct.Imported = newProduct.Created;
                    // The remaining fields are copied from the blob one by one; SelfLabelingFlags
                    // is converted to int for storage.
                    newProduct.MaxProgKeyCount = setting.NumberOfProgKeys;
                    newProduct.RingingToneExternal = setting.RingingToneExternal;
                    newProduct.RingingToneInternal = setting.RingingToneInternal;
                    newProduct.SelfLabelingFlags = (int)setting.SelfLabelingFlags;
                    newProduct.VolumeOfHandsetSpeaker = setting.VolumeOfHandsetSpeaker;
                    newProduct.VolumeOfHandsfreeMicrophone = setting.VolumeOfHandsfreeMicrophone;
                    newProduct.VolumeOfHandsfreeSpeaker = setting.VolumeOfHandsfreeSpeaker;
                    newProduct.VolumeOfHeadsetSpeaker = setting.VolumeOfHeadsetSpeaker;
                    newProduct.VolumeOfRingingToneExternal = setting.VolumeOfRingingToneExternal;
                    newProduct.VolumeOfRingingToneInternal = setting.VolumeOfRingingToneInternal;
                    newProduct.LcdContrastValue = setting.LcdContrastValue;
                    newProduct.LabelContrastValue = setting.LabelContrastValue;
                    newProduct.OptionLabelContrastValue1 = setting.OptionLabelContrastValue1;
                    newProduct.OptionLabelContrastValue2 = setting.OptionLabelContrastValue2;
                    newProduct.OptionLabelContrastValue3 = setting.OptionLabelContrastValue3;
                    newProduct.OptionLabelContrastValue4 = setting.OptionLabelContrastValue4;

                    // Prog key numbers restart at 0 for each phone type, and every key is stored,
                    // blank or not.
                    int internalIndex = 0;
                    foreach (CProgKeySetting keySetting in setting.m_ProgKeySettings)
                    {
                        PhoneSettingProgKey newProgKey = new PhoneSettingProgKey();
                        newProgKey.ItspKeyCode = keySetting.ItspKeyCode;
                        newProgKey.Mapping = keySetting.Mapping;
                        newProgKey.SortOfKey = keySetting.SortOfKey;
                        newProgKey.ProgKeyNumber = internalIndex++;
                        // Prog keys hang off the new setting and are inserted with it.
                        newProduct.PhoneSettingProgKeys.Add(newProgKey);
                    }
                    // Only queued; every new phone type is written by the single SubmitChanges
                    // below, which runs in one transaction, so a failure there stores none of
                    // them.
                    dc.PhoneSettings.InsertOnSubmit(newProduct);
                }

                try
                {
                    dc.SubmitChanges();
                    changed = true;
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }
                userSettings.Dispose();

                return changed;
            }
        }

        public PhoneSetting GetPhoneSetting(int UserId, string PhoneType)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var dlo = new DataLoadOptions();
                // Prog keys are loaded with the setting so the detached result carries them. The
                // lookup is by phone type rather than by list name.
                dlo.LoadWith<PhoneSetting>(c => c.PhoneSettingProgKeys);
                dc.LoadOptions = dlo;
                var listQuery =
                    from list in dc.PhoneSettings
                    where
                    list.UserID == UserId
                    && list.PhoneType == PhoneType
                    select list;

                // Returns the setting only when exactly one row matches, otherwise null.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return null;
        }

        public int GetMaxKeyCount(int UserId, string PhoneType)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var listQuery =
                    (from list in dc.PhoneSettings
                     where
                     list.UserID == UserId
                     && list.PhoneType == PhoneType
                     select list.MaxProgKeyCount).AsQueryable();
                // Returns 0 when no single phone setting matches.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return 0;
        }

        public bool SetProgKeyCount(int UserId, string PhoneType, int MaxKeyCount)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                IQueryable<PhoneSetting> listQuery =
                    from list in dc.PhoneSettings
                    where
                    list.UserID == UserId
                    && list.PhoneType == PhoneType
                    select list;
                // With exactly one phone setting, MaxKeyCount is stored unchanged and prog keys
                // numbered at or above it are deleted; example: 12 keeps keys 0 to 11. Otherwise
                // false is returned without writing.
                if (listQuery.Count() == 1)
                {
                    listQuery.First().MaxProgKeyCount = MaxKeyCount;

                    var keyQuery =
                        from keys in dc.PhoneSettingProgKeys
                        where
                        keys.PhoneSettingID == listQuery.First().PhoneSettingID
                        && keys.ProgKeyNumber >= MaxKeyCount
                        select keys;

                    foreach (PhoneSettingProgKey key in keyQuery)
                    {
                        dc.PhoneSettingProgKeys.DeleteOnSubmit(key);
                    }
                    try
                    {
                        dc.SubmitChanges();
                        return true;
                    }
                    catch (SqlException sqlEx)
                    {
                        throw new UserDbException(sqlEx);
                    }
                    catch (Exception ex)
                    {
                        throw new SSystemException(ex.Message, ex);
                    }
                }
            }
            return false;
        }
        #endregion

        #region ImportUrlKeyList-Methods

        /// <summary>
        /// If there is no entry in the UrlKeyLists than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImporUrlKeyListFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var lineKeyListQuery =
                    from list in dc.UrlKeyLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // The existence check and the new list both use the name "default"; exactly one
                // existing list stops the import.
                if (lineKeyListQuery.Count() == 1)
                    return false;

                UrlKeyList urlKeyList = new UrlKeyList();
                urlKeyList.UserID = UserId;
                urlKeyList.Created = DateTime.UtcNow;
                urlKeyList.Updated = urlKeyList.Created;
                urlKeyList.Imported = urlKeyList.Created;
                urlKeyList.Name = "default";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                // Decodes the blob; its URL key count and settings are read below.
                us.SetBLOB(blob);
                // The maximum is the blob's URL key count field.
                urlKeyList.MaxUrlKeyCount = us.m_iNumberOfUrlKeys;

                int internalIndex = 0;
                foreach (CUrlSetting setting in us.m_UrlKeySettings)
                {
                    UrlKeyListEntry newEntry = new UrlKeyListEntry();
                    // Numbered by slot before filtering, so blank slots that get dropped leave
                    // gaps in UrlKeyNumber.
                    newEntry.UrlKeyNumber = internalIndex++;
                    newEntry.CommandLine = setting.CommandLine;
                    newEntry.CurrentDirectory = setting.CurrentDirectory;
                    newEntry.Label = setting.Title;
                    newEntry.UserBitmap = setting.UserBitmap;

                    // Only entries with a non-blank command line are stored.
                    if (IsUrlKeyEntryConfigured(newEntry))
                        urlKeyList.UrlKeyListEntries.Add(newEntry);
                }
                dc.UrlKeyLists.InsertOnSubmit(urlKeyList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Only CommandLine decides: a non-whitespace command line makes the entry configured even
        /// without a label, and a label alone is not enough.
        /// </summary>
        public static bool IsUrlKeyEntryConfigured(UrlKeyListEntry entry)
        {
            if ((entry.CommandLine != null)
                && (entry.CommandLine.Trim().Length > 0))
                return true;
            else
                return false;
        }


        #endregion ImportUrlKeyList-Methods
        #region ImportNumberHistory-Methods

        public NumberHistoryList GetNumberHistoryList(int UserId, string Name)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var dlo = new DataLoadOptions();
                // Entries are loaded eagerly so the detached result still holds them.
                dlo.LoadWith<NumberHistoryList>(c => c.NumberHistoryListEntries);
                dc.LoadOptions = dlo;
                var listQuery =
                    from list in dc.NumberHistoryLists
                    where
                    list.UserID == UserId
                    && list.Name == Name
                    select list;

                // Returns the list only when exactly one row matches, otherwise null.
                if (listQuery.Count() == 1)
                    return listQuery.First();
            }
            return null;
        }


        public void UpdateNumberHistoryList(NumberHistoryList updatedList)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // Eager loading here makes the existing entries available for the delete below.
                var dlo = new DataLoadOptions();
                dlo.LoadWith<NumberHistoryList>(c => c.NumberHistoryListEntries);
                dc.LoadOptions = dlo;

                var userListQuery =
                    from list in dc.NumberHistoryLists
                    where
                        list.UserID == updatedList.UserID
                        && list.Name == updatedList.Name
                    select list;

                // FirstOrDefault takes the first match when several lists share UserID and Name,
                // and null when none does.
                NumberHistoryList currentList =
                    userListQuery.FirstOrDefault();
                
                if(currentList != null)
                {
                    // All stored entries of the existing list are queued for deletion, so the
                    // caller's entries replace them and are not merged.
                    dc.NumberHistoryListEntries.DeleteAllOnSubmit(currentList.NumberHistoryListEntries);

                    // The maximum becomes the number of supplied entries. Example: passing 15
                    // entries sets MaxHistoryCount to 15, and passing none sets it to 0.
                    currentList.MaxHistoryCount = updatedList.NumberHistoryListEntries.Count();
                    currentList.Updated = DateTime.UtcNow;
                    // The supplied entries are attached to the tracked list, so SubmitChanges
                    // inserts them under its key.
                    currentList.NumberHistoryListEntries.AddRange(updatedList.NumberHistoryListEntries);
                    
                }
                else
                {
                    // With no existing list, the caller's object itself is inserted as a new list,
                    // with Created and Updated set to the same local-time value.
                    dc.NumberHistoryLists.InsertOnSubmit(updatedList);
                    updatedList.Created = DateTime.Now;
                    updatedList.Updated = updatedList.Created;
                }

                try
                {
                    // A SqlException, a change conflict and any other failure map to
                    // UserDbException, SDBConcurrencyException and SSystemException respectively.
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (ChangeConflictException conEx)
                {
                    throw new SDBConcurrencyException(conEx.Message, false, false);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

            }
        }


        /// <summary>
        /// If there is no entry in the NumberHistoryLists than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportRedirectionHistoryFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var lineKeyListQuery =
                    from list in dc.NumberHistoryLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one matching list stops the import with false.
                if (lineKeyListQuery.Count() == 1)
                    return false;

                // The imported history goes into a list named "Redirection", with all three
                // timestamps equal.
                NumberHistoryList redirectionHistoryList = new NumberHistoryList();
                redirectionHistoryList.UserID = UserId;
                redirectionHistoryList.Created = DateTime.UtcNow;
                redirectionHistoryList.Updated = redirectionHistoryList.Created;
                redirectionHistoryList.Imported = redirectionHistoryList.Created;
                redirectionHistoryList.Name = "Redirection";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                // The maximum is the length of the blob's history array, which counts blank slots
                // that are not stored.
                redirectionHistoryList.MaxHistoryCount = us.m_RedirectionHistoryArray.Length;

                int internalIndex = 0;
                foreach (CHistoryEntry setting in us.m_RedirectionHistoryArray)
                {
                    NumberHistoryListEntry newEntry = new NumberHistoryListEntry();
                    // Numbered by slot before the filter; only entries with a non-blank dial
                    // number are kept.
                    newEntry.HistoryNumber = internalIndex++;
                    newEntry.DialNumber = setting.DialNumber;

                    if (IsHistoryEntryConfigured(newEntry))
                        redirectionHistoryList.NumberHistoryListEntries.Add(newEntry);
                }
                // The list is inserted even when every slot was blank, in which case it has no
                // entries.
                dc.NumberHistoryLists.InsertOnSubmit(redirectionHistoryList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Configured means the dial number has at least one non-whitespace character; null, "" and
        /// "   " all give false.
        /// </summary>
        public static bool IsHistoryEntryConfigured(NumberHistoryListEntry entry)
        {
            if ((entry.DialNumber != null)
                && (entry.DialNumber.Trim().Length > 0))
                return true;
            else
                return false;
        }

        #endregion ImportNumberHistory-Methods
        #region RingingSoundSetting-handling
        /// <summary>
        /// If there is no entry in the RingingSoundLists than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportRingingSettingsFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var ringingListQuery =
                    from list in dc.RingingSoundSettingLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one existing "default" ringing list stops the import with false.
                if (ringingListQuery.Count() == 1)
                    return false;

                RingingSoundSettingList ringingList = new RingingSoundSettingList();
                ringingList.UserID = UserId;
                ringingList.Created = DateTime.UtcNow;
                ringingList.Updated = ringingList.Created;
                ringingList.Imported = ringingList.Created;
                ringingList.Name = "default";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                int internalIndex = 0;
                // MaxCount is the number of sound entries in the blob; every entry is kept because
                // IsRingingSettingEntryConfigured accepts all.
                ringingList.MaxCount = us.m_RingingSoundArray.Count();

                foreach (CRingingSoundSetting setting in us.m_RingingSoundArray)
                {
                    RingingSoundSetting newEntry = new RingingSoundSetting();
                    // Each sound gets its slot position as its number.
                    newEntry.RingingSoundSettingNumber = internalIndex++;
                    newEntry.Name = setting.Name;
                    newEntry.FileName = setting.FileName;
                    newEntry.Number = setting.Number;
                    newEntry.RingingInterval = setting.RingingInterval;
                    // The ringing level enum from the blob is stored as its int value.
                    newEntry.RingingLevel = (int)setting.SWWaveEndpoingRingingLevel;

                    if (IsRingingSettingEntryConfigured(newEntry))
                        ringingList.RingingSoundSettings.Add(newEntry);
                }
                dc.RingingSoundSettingLists.InsertOnSubmit(ringingList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }

        public static bool IsRingingSettingEntryConfigured(RingingSoundSetting entry)
        {
            return true;
        }
        #endregion RingingSoundSetting-handling

        #region SpecialRelation handling
        /// <summary>
        /// If there is no entry in the SpecialRelationList than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportSpecialRealtionsFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var specialRelationListQuery =
                    from list in dc.SpecialRelationLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one existing "default" relation list stops the import with false.
                if (specialRelationListQuery.Count() == 1)
                    return false;

                SpecialRelationList specialRelationList = new SpecialRelationList();
                specialRelationList.UserID = UserId;
                specialRelationList.Created = DateTime.UtcNow;
                specialRelationList.Updated = specialRelationList.Created;
                specialRelationList.Imported = specialRelationList.Created;
                specialRelationList.Name = "default";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                int internalIndex = 0;
                // MaxCount is the length of the blob's relation array, and every relation is
                // stored.
                specialRelationList.MaxCount = us.m_SpecialRelation.Length;

                foreach (CSpecialRelation setting in us.m_SpecialRelation)
                {
                    SpecialRelation newEntry = new SpecialRelation();
                    newEntry.SpecialRelationNumber = internalIndex++;
                    // PartnerUserId and RelationType are converted to int for the table columns.
                    newEntry.PartnerUserID = (int)setting.PartnerUserId;
                    newEntry.RelationType = (int)setting.RelationType;

                    if (IsSpecialRelationEntryConfigured(newEntry))
                        specialRelationList.SpecialRelations.Add(newEntry);
                }
                dc.SpecialRelationLists.InsertOnSubmit(specialRelationList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }

        public static bool IsSpecialRelationEntryConfigured(SpecialRelation entry)
        {
            return true;
        }
        #endregion SpecialRelation handling

        #region GenericList-handling
        /// <summary>
        /// If there is no entry in the ClientUserDataLists than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportGenericListFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var specialRelationListQuery =
                    from list in dc.ClientUserDataLists
                    where
                        list.UserID == UserId
                        && list.Name == "Main"
                    select list;

                // This list is identified by the name "Main", not "default"; exactly one existing
                // "Main" list stops the import.
                if (specialRelationListQuery.Count() == 1)
                    return false;

                ClientUserDataList clientUserDataList = new ClientUserDataList();
                clientUserDataList.UserID = UserId;
                clientUserDataList.Created = DateTime.UtcNow;
                clientUserDataList.Updated = clientUserDataList.Created;
                clientUserDataList.Imported = clientUserDataList.Created;
                clientUserDataList.Name = "Main";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                // Decodes the blob; the switch below reads its individual fields.
                us.SetBLOB(blob);

                //setting up every available data field
                foreach (PredifinedClientDataKey setting
                    in Enum.GetValues(typeof(PredifinedClientDataKey)))
                {
                    // Every enum value except None produces one entry, so the list gets one row
                    // per predefined key whatever the blob contains.
                    if (setting == PredifinedClientDataKey.None)
                        continue;

                    ClientUserDataListEntry newEntry = new ClientUserDataListEntry();
                    // The database key ID is looked up by the enum member's name through
                    // ClientDataKeyList.GetKeyID.
                    newEntry.UserDataKey = ClientDataKeyList.GetKeyID(setting.ToString());
                    // Each case fills either ValueInt or ValueString. An enum value with no case
                    // here still gets an entry, with neither value set by this switch.
                    switch (setting)
                    {
                        case PredifinedClientDataKey.AcceptCallsWithReturn:
                            newEntry.ValueInt = us.m_bAcceptCallsWithReturn;
                            break;
                        case PredifinedClientDataKey.AlwaysAutoredial:
                            newEntry.ValueInt = us.m_bAlwaysAutoredial;
                            break;
                        case PredifinedClientDataKey.AlwaysOnTop:
                            newEntry.ValueInt = us.m_bAlwaysOnTop;
                            break;

                        case PredifinedClientDataKey.AppSharingAllowed:
                            newEntry.ValueInt = us.m_bAppSharingAllowed;
                            break;
                        case PredifinedClientDataKey.AppSharingEnabled:
                            newEntry.ValueInt = us.m_bAppSharingEnabled;
                            break;
                        case PredifinedClientDataKey.AutoredialTimeout:
                            newEntry.ValueInt = us.m_iAutoredialTimeout;
                            break;
                        case PredifinedClientDataKey.CallNotificationInTray:
                            newEntry.ValueInt = us.m_bCallNotificationInTray;
                            break;
                        case PredifinedClientDataKey.CallNotificationInTrayN:
                            newEntry.ValueInt = us.m_bCallNotificationInTrayN;
                            break;
                        case PredifinedClientDataKey.ChangeOwnUserPictureAllowed:
                            newEntry.ValueInt = us.m_bChangeOwnUserPictureAllowed;
                            break;
                        case PredifinedClientDataKey.CtiMasterLastIP:
                            // The stored IP values are cast to int for the integer column.
                            newEntry.ValueInt = (int)us.m_CtiMasterLastIP;
                            break;
                        case PredifinedClientDataKey.CtiRingingMode:
                            newEntry.ValueInt = us.m_iCtiRingingMode;
                            break;
                        case PredifinedClientDataKey.CtiSlaveLastIP:
                            newEntry.ValueInt = (int)us.m_CtiSlaveLastIP;
                            break;
                        case PredifinedClientDataKey.DefaultCheckVoicemail:
                            newEntry.ValueInt = us.m_iDefaultCheckVoicemail;
                            break;
                        case PredifinedClientDataKey.DefaultForwardImmediately:
                            newEntry.ValueInt = us.m_bDefaultForwardImmediately;
                            break;
                        case PredifinedClientDataKey.DefaultForwardImmediatelyDialNumber:
                            newEntry.ValueString = us.m_sDefaultForwardImmediatelyDialNumber;
                            break;
                        case PredifinedClientDataKey.DefaultForwardImmediatelyToVoicemail:
                            newEntry.ValueInt = us.m_bDefaultForwardImmediatelyToVoicemail;
                            break;
                        case PredifinedClientDataKey.DontShowEnterEditDlg:
                            newEntry.ValueInt = us.m_bDontShowEnterEditDlg;
                            break;
                        case PredifinedClientDataKey.EditSkinModeAllowed:
                            newEntry.ValueInt = us.m_bEditSkinModeAllowed;
                            break;
                        case PredifinedClientDataKey.EnableCallRoutingManager:
                            newEntry.ValueInt = us.m_bEnableCallRoutingManager;
                            break;
                        case PredifinedClientDataKey.EnableEditGlobalPhonebook:
                            newEntry.ValueInt = us.m_bEnableEditGlobalPhonebook;
                            break;
                        case PredifinedClientDataKey.EnableForwardings:
                            newEntry.ValueInt = us.m_bEnableForwardings;
                            break;
                        case PredifinedClientDataKey.EnableGraphicalScriptEditor:
                            newEntry.ValueInt = us.m_bEnableGraphicalScriptEditor;
                            break;
                        case PredifinedClientDataKey.EnableKnockingSound:
                            newEntry.ValueInt = us.m_bEnableKnockingSound;
                            break;
                        case PredifinedClientDataKey.EnableLocalSettings:
                            newEntry.ValueInt = us.m_bEnableLocalSettings;
                            break;
                        case PredifinedClientDataKey.EnableMobileExtensionUse:
                            newEntry.ValueInt = us.m_bEnableMobileExtensionUse;
                            break;
                        case PredifinedClientDataKey.EnableNumLock:
                            newEntry.ValueInt = us.m_bEnableNumLock;
                            break;
                        case PredifinedClientDataKey.EnableSoundWizard:
                            newEntry.ValueInt = us.m_bEnableSoundWizard;
                            break;
                        case PredifinedClientDataKey.EnableUserProfile:
                            newEntry.ValueInt = us.m_bEnableUserProfile;
                            break;
                        case PredifinedClientDataKey.ForwardDelayed:
                            newEntry.ValueInt = us.m_bForwardDelayed;
                            break;
                        case PredifinedClientDataKey.ForwardDelayedDialnumber:
                            newEntry.ValueString = us.m_sForwardDelayedDialnumber;
                            break;
                        case PredifinedClientDataKey.ForwardDelayedTimeout:
                            newEntry.ValueInt = us.m_iForwardDelayedTimeout;
                            break;
                        case PredifinedClientDataKey.ForwardDelayedToVoicemail:
                            newEntry.ValueInt = us.m_bForwardDelayedToVoicemail;
                            break;
                        case PredifinedClientDataKey.ForwardOnBusy:
                            newEntry.ValueInt = us.m_bForwardOnBusy;
                            break;
                        case PredifinedClientDataKey.ForwardOnBusyDialnumber:
                            newEntry.ValueString = us.m_sForwardOnBusyDialnumber;
                            break;
                        case PredifinedClientDataKey.ForwardOnBusyToVoicemail:
                            newEntry.ValueInt = us.m_bForwardOnBusyToVoicemail;
                            break;
                        case PredifinedClientDataKey.LatestCallbackRequestTimeStamp:
                            // Timestamps are stored as text formatted with the de-DE culture,
                            // giving day.month.year with a 24-hour time; readers have to parse
                            // them with the same culture.
                            newEntry.ValueString = us.m_LatestCallbackRequestTimeStamp.ToString(            new CultureInfo("de-DE"));
                            break;
                        case PredifinedClientDataKey.LatestCallerTimeStamp:
                            newEntry.ValueString = us.m_LatestCallerTimeStamp.ToString(new CultureInfo("de-DE"));
                            break;
                        case PredifinedClientDataKey.MaximizeOnSecondCall:
                            newEntry.ValueInt = us.m_bMaximizeOnSecondCall;
                            break;
                        case PredifinedClientDataKey.MinimizeToTrayIcon:
                            newEntry.ValueInt = us.m_bMinimizeToTrayIcon;
                            break;
                        case PredifinedClientDataKey.MinimizeWhenInactive:
                            newEntry.ValueInt = us.m_bMinimizeWhenInactive;
                            break;
                        case PredifinedClientDataKey.PhoneControl:
                            newEntry.ValueInt = us.m_bPhoneControl;
                            break;
                        case PredifinedClientDataKey.PopUpOnIncomingCall:
                            newEntry.ValueInt = us.m_bPopUpOnIncomingCall;
                            break;
                        case PredifinedClientDataKey.PopUpWhenActive:
                            newEntry.ValueInt = us.m_bPopUpWhenActive;
                            break;
                        case PredifinedClientDataKey.RecordAllCalls:
                            newEntry.ValueInt = us.m_bRecordAllCalls;
                            break;
                        case PredifinedClientDataKey.RecordedCallsFolder:
                            newEntry.ValueString = us.m_szRecordedCallsFolder;
                            break;
                        case PredifinedClientDataKey.RecordingEnabled:
                            newEntry.ValueInt = us.m_bRecordingEnabled;
                            break;
                        case PredifinedClientDataKey.RingingExternalInterval:
                            newEntry.ValueInt = us.m_iRingingExternalInterval;
                            break;
                        case PredifinedClientDataKey.RingingExternalLevel:
                            newEntry.ValueInt = us.m_iRingingExternalLevel;
                            break;
                        case PredifinedClientDataKey.RingingInternalInterval:
                            newEntry.ValueInt = us.m_iRingingInternalInterval;
                            break;
                        case PredifinedClientDataKey.RingingInternalLevel:
                            newEntry.ValueInt = us.m_iRingingInternalLevel;
                            break;
                        case PredifinedClientDataKey.RingingSoundExternal:
                            newEntry.ValueString = us.m_szRingingSoundExternal;
                            break;
                        case PredifinedClientDataKey.RingingSoundInternal:
                            newEntry.ValueString = us.m_szRingingSoundInternal;
                            break;
                        case PredifinedClientDataKey.SignalGroupNotificationCall:
                            newEntry.ValueInt = us.m_bSignalGroupNotificationCall;
                            break;
                        case PredifinedClientDataKey.SkinChangeAllowed:
                            newEntry.ValueInt = us.m_bSkinChangeAllowed;
                            break;
                        case PredifinedClientDataKey.SkinName:
                            newEntry.ValueString = us.m_szSkinName;
                            break;
                        case PredifinedClientDataKey.StoreCallbackToSeparateFile:
                            newEntry.ValueInt = us.m_bStoreCallbackToSeparateFile;
                            break;
                        case PredifinedClientDataKey.TemporaryForwardImmediately:
                            newEntry.ValueInt = us.m_bTemporaryForwardImmediately;
                            break;
                        case PredifinedClientDataKey.TemporaryForwardImmediatelyDialNumber:
                            newEntry.ValueString = us.m_sTemporaryForwardImmediatelyDialNumber;
                            break;
                        case PredifinedClientDataKey.TemporaryForwardImmediatelyToVoicemail:
                            newEntry.ValueInt = us.m_bTemporaryForwardImmediatelyToVoicemail;
                            break;
                        case PredifinedClientDataKey.TransferViaHookOn:
                            newEntry.ValueInt = us.m_bTransferViaHookOn;
                            break;
                        case PredifinedClientDataKey.UploadOwnUserPictureAllowed:
                            newEntry.ValueInt = us.m_bUploadOwnUserPictureAllowed;
                            break;
                        case PredifinedClientDataKey.UseIMClientAllowed:
                            newEntry.ValueInt = us.m_bUseIMClientAllowed;
                            break;
                        case PredifinedClientDataKey.UsePhoneHeadset:
                            newEntry.ValueInt = us.m_bUsePhoneHeadset;
                            break;
                        case PredifinedClientDataKey.UserDefinedEncryptionAllowed:
                            newEntry.ValueInt = us.m_bUserDefinedEncryptionAllowed;
                            break;
                        case PredifinedClientDataKey.UserVideoAllowed:
                            newEntry.ValueInt = us.m_bUserVideoAllowed;
                            break;
                        case PredifinedClientDataKey.UseVanityNumbers:
                            newEntry.ValueInt = us.m_bUseVanityNumbers;
                            break;
                        case PredifinedClientDataKey.ChangeLineNumbersAllowed:
                            newEntry.ValueInt = us.m_bChangeLineNumbersAllowed;
                            break;
                    }
                    // Added after the switch for every key, including those whose value stayed
                    // unset.
                    clientUserDataList.ClientUserDataListEntries.Add(newEntry);
                }

                // The list and all its key rows are inserted together by the single submit below.
                dc.ClientUserDataLists.InsertOnSubmit(clientUserDataList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }
        #endregion GenericList-handling
        #region TabList-handling
        public static bool IsTabEntryConfigured(Tab entry)
        {
            return true;
        }

        /// <summary>
        /// If there is no entry in the TabLists than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportTabsFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var tabListQuery =
                    from list in dc.TabLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one existing "default" tab list stops the import with false.
                if (tabListQuery.Count() == 1)
                    return false;

                TabList tabList = new TabList();
                tabList.UserID = UserId;
                tabList.Created = DateTime.UtcNow;
                tabList.Updated = tabList.Created;
                tabList.Imported = tabList.Created;
                tabList.Name = "default";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                int internalIndex = 0;
                // MaxCount is the blob's tab count field; every tab slot becomes an entry because
                // IsTabEntryConfigured accepts all.
                tabList.MaxCount = us.m_iNumberOfTabs;

                foreach (CTab setting in us.m_Tabs)
                {
                    Tab newEntry = new Tab();
                    // Tabs are numbered by their slot position in the blob.
                    newEntry.TabNumber = internalIndex++;
                    newEntry.GroupID = setting.GroupID;
                    newEntry.PageNumber = setting.PageNumber;
                    newEntry.Title = setting.Title;

                    if (IsTabEntryConfigured(newEntry))
                        tabList.Tabs.Add(newEntry);
                }
                dc.TabLists.InsertOnSubmit(tabList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }
        #endregion TabList-handling
        #region CallbackOnBusyList-handling
        public static bool IsCallbackOnBusyItemConfigured(CallbackOnBusyItem entry)
        {
            return true;
        }

        /// <summary>
        /// If there is no entry in the CallbackOnBusyLists than deserialize the UserSettings-Blob 
        /// and write the Settings into this table
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="blob"></param>
        /// <returns></returns>
        public bool ImportCallbackOnBusyItemsFromBlob(int UserId, byte[] blob)
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                var cbobListQuery =
                    from list in dc.CallbackOnBusyLists
                    where
                        list.UserID == UserId
                        && list.Name == "default"
                    select list;

                // Exactly one existing "default" callback list stops the import with false.
                if (cbobListQuery.Count() == 1)
                    return false;

                CallbackOnBusyList cbobList = new CallbackOnBusyList();
                cbobList.UserID = UserId;
                cbobList.Created = DateTime.UtcNow;
                cbobList.Updated = cbobList.Created;
                cbobList.Imported = cbobList.Created;
                cbobList.Name = "default";

                IpPbxBLOB.UserSettings us = new IpPbxBLOB.UserSettings();
                us.SetBLOB(blob);
                int internalIndex = 0;
                // MaxCount is the number of items in the blob's array; every item is stored.
                cbobList.MaxCount = us.m_CallbackOnBusyItems.Length;

                foreach (CCallbackOnBusyItem setting in us.m_CallbackOnBusyItems)
                {
                    CallbackOnBusyItem newEntry = new CallbackOnBusyItem();
                    newEntry.CallbackOnBusyItemNumber = internalIndex++;
                    newEntry.ItemId = setting.ItemId;
                    newEntry.OwnExtension = setting.OwnExtension;
                    newEntry.OwnLine = setting.OwnLine;
                    newEntry.PeersNumber = setting.PeersNumber;
                    newEntry.PeersPbxUserName = setting.PeersPbxUserName;
                    newEntry.PeerUserId = setting.PeerUserId;
                    // Signaled values above 0 are stored as true in the Singaled column.
                    newEntry.Singaled = (setting.Signaled > 0);
                    // The time is rebuilt from separate fields and carries
                    // DateTimeKind.Unspecified. A field out of range, such as month 0, makes the
                    // DateTime constructor throw ArgumentOutOfRangeException before anything is
                    // submitted; this happens outside the try, so the exception is not wrapped.
                    newEntry.Time = new DateTime(setting.Year, setting.Month, setting.Day, setting.Hour, setting.Minute, setting.Second);
                    if (IsCallbackOnBusyItemConfigured(newEntry))
                        cbobList.CallbackOnBusyItems.Add(newEntry);
                }
                dc.CallbackOnBusyLists.InsertOnSubmit(cbobList);

                try
                {
                    dc.SubmitChanges();
                }
                catch (SqlException sqlEx)
                {
                    throw new UserDbException(sqlEx);
                }
                catch (Exception ex)
                {
                    throw new SSystemException(ex.Message, ex);
                }

                us.Dispose();
            }

            return true;
        }
        #endregion CallbackOnBusyList-handling

        /// <summary>
        /// Returns a list of all known UserIds from the ClientUserDataDB
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllUserIDs()
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // The raw SQL result is read lazily, so ToList materializes it before the context
                // is disposed.
                return dc.ExecuteQuery<int>(@"Select UserID from users").ToList();
            }
        }

        /// <summary>
        /// Returns a list of all known UserIds from the ClientUserDataDB
        /// that have no ClientUserDataList yet
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllUserIDsForMigratingBlob()
        {
            using (ClientUserDataContext dc = new ClientUserDataContext(connectionManager.Connection))
            {
                // Users with any ClientUserDataList row are excluded, whatever its Name. Under SQL
                // NULL rules, a NULL UserID in that table would make NOT IN return no users at
                // all.
                return dc.ExecuteQuery<int>(@"Select UserID from users where users.userid not in (Select UserID from ClientUserDataList)").ToList();
            }
        }
    }
}

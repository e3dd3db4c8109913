/*
 * Keeps in-memory phone book entries for users, groups, editable entries and external numbers,
 * built from the configuration database adapters, and writes them to the directory on the local
 * machine through LdapSynchronizer. The constructor arms a 40 s start-up timer. Its handler
 * creates the synchronizer, fills the user, group and editable dictionaries, syncs them, reloads
 * the external dictionary and then starts an hourly timer that clears and rebuilds everything the
 * same way. Between reloads the ChangeManagement methods patch single entries: they re-read the
 * affected rows, remove the directory entry under the cached name where that name may change,
 * update the cache and sync just that entry. All of these share the four dictionaries and
 * _ldapSynchronizer, which stays null until the start-up handler has created it.
 */
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;

namespace RenviLix.Server.LdapPhonebookSync
{
    public partial class LdapGlobalPhonebookCache
    {
        #region Members

        /// <summary>
        /// Created on the first read of Instance; because the constructor arms the start-up timer,
        /// that first read also starts loading and synchronization.
        /// </summary>
        private static LdapGlobalPhonebookCache _singleton;
        /// <summary>
        /// Hourly timer, created only by the start-up handler; each tick calls OnReloadDataCache.
        /// </summary>
        private Timer _reloadDataCache;
        /// <summary>
        /// Start-up timer; its handler disables it on entry because System.Timers.Timer repeats by
        /// default.
        /// </summary>
        private readonly Timer _initSynchronizer;

        /// <summary>
        /// User entries keyed by user id; one entry gathers every global phone book row of that
        /// user.
        /// </summary>
        private readonly ConcurrentDictionary<int, LdapPhonebookEntry> _ldapGlobalPhonebookEntryDict = new ConcurrentDictionary<int, LdapPhonebookEntry>();
        /// <summary>
        /// Editable phone book entries keyed by their database entry id.
        /// </summary>
        private readonly ConcurrentDictionary<int, LdapPhonebookEntry> _ldapEditablePhonebookEntryDict = new ConcurrentDictionary<int, LdapPhonebookEntry>();
        /// <summary>
        /// Group entries keyed by group id, merged from rows by the same rules as the user entries.
        /// </summary>
        private readonly ConcurrentDictionary<int, LdapPhonebookEntry> _ldapGroupPhonebookEntryDict = new ConcurrentDictionary<int, LdapPhonebookEntry>();
        /// <summary>
        /// Not readonly: ReloadExternalPhoneBookEntries replaces the whole dictionary on each
        /// reload and puts the previous one back if loading fails.
        /// </summary>
        private ConcurrentDictionary<ExternalUserKey, LdapPhonebookEntry> _ldapExternalPhonebookEntryDict = new ConcurrentDictionary<ExternalUserKey, LdapPhonebookEntry>();
        /// <summary>
        /// Set by LoadExternalPhoneBookEntries and read by its caller right after, to decide
        /// whether the new external dictionary is kept.
        /// </summary>
        private bool _externalLoadFailed;

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.LdapGlobalPhonebook, typeof(LdapGlobalPhonebookCache));

        private LdapSynchronizer _ldapSynchronizer;

        #endregion

        #region Constructor/Destructor
        public LdapGlobalPhonebookCache()
        {
            ClassTrace.TraceVerbose(nameof(LdapGlobalPhonebookCache), "Initializing.");
            _initSynchronizer = new Timer(40000); //Wait 40s to start LdapSynchronization
            _initSynchronizer.Elapsed += OnInitLdapSynchronizer;
            // Enabling here starts the countdown at construction time, so creating the instance is
            // enough to start the whole load and sync cycle.
            _initSynchronizer.Enabled = true;
        }
        #endregion

        #region Private Methods

        private void ScheduleReloadDataCache()
        {
            // 3600000 ms = 60 × 60 × 1000, one hour; AutoReset keeps its default true and nothing
            // here disables this timer, so OnReloadDataCache runs every hour.
            _reloadDataCache = new Timer(3600000); // 1 hr
            _reloadDataCache.Elapsed += OnReloadDataCache;
            _reloadDataCache.Enabled = true;
        }

        /// <summary>
        /// Runs once, 40 s after start-up: connects to the phone book directory on this machine,
        /// writes every entry the store holds to it and schedules the hourly reload.
        /// </summary>
        private void OnInitLdapSynchronizer(object source, ElapsedEventArgs e)
        {
            // Disabled before any work so the default auto-reset does not run this handler again
            // every 40 s.
            _initSynchronizer.Enabled = false;
            try
            {
                ClassTrace.TraceVerbose(nameof(OnInitLdapSynchronizer), "Initializing LDAP synchronizer.");
                // Assigned before loading so the sync calls below and later ChangeManagement calls
                // find it; if this or a later step throws, the catch only traces and the remaining
                // steps are skipped.
                _ldapSynchronizer = new LdapSynchronizer("localhost");
                // The dictionaries must be filled before PerformLdapSynchronization sends them;
                // external entries are loaded and synced on their own by
                // ReloadExternalPhoneBookEntries.
                LoadDataCache();
                PerformLdapSynchronization();
                ReloadExternalPhoneBookEntries();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex, true);
            }
            // Outside the try, so the hourly reload is scheduled even when a step above threw.
            ScheduleReloadDataCache();
        }

        /// <summary>
        /// Fills the user, group and editable entries from the store's global and editable phone
        /// books.
        /// </summary>
        private void LoadDataCache()
        {
            ClassTrace.TraceVerbose(nameof(LoadDataCache), "Loading data cache.");
            // Both store methods merge into whatever the dictionaries already hold, so a full
            // reload needs them cleared first, as OnReloadDataCache does; at start-up they are
            // still empty.
            var adapter = new GlobalPhonebookAdapter();
            StoreGlobalPhonebookEntriesToCache(adapter.GetGlobalPhonebookEntries());
            StoreEditablePhonebookEntriesToCache(adapter.GetEditablePhonebookEntries());
        }

        #endregion

        #region Public Methods        

        /// <summary>
        /// Lazy creation through ??; the constructor is public as well, and every instance created
        /// runs its own timers.
        /// </summary>
        public static LdapGlobalPhonebookCache Instance => _singleton ?? (_singleton = new LdapGlobalPhonebookCache());

        public void ReloadExternalPhoneBookEntries()
        {
            ClassTrace.TraceVerbose("Reloading external phonebook entries...");
            // While loading runs, the field points at the new, initially empty dictionary; the
            // previous one is kept here to restore it on failure and to compare against on
            // success.
            var oldExternals = _ldapExternalPhonebookEntryDict;
            _ldapExternalPhonebookEntryDict = new ConcurrentDictionary<ExternalUserKey, LdapPhonebookEntry>();
            LoadExternalPhoneBookEntries();
            // On failure the old dictionary returns and neither cleanup nor sync runs, so the
            // directory keeps the last successfully loaded external set.
            if (_externalLoadFailed)
            {
                _ldapExternalPhonebookEntryDict = oldExternals;
                return;
            }
            // Runs only after a successful load: drops directory entries whose key is gone or
            // whose name changed, then sends every current external entry.
            CleanupDeletedExternalPhonebookEntries(oldExternals);
            _ldapSynchronizer.PerformPhonebookSync(_ldapExternalPhonebookEntryDict.Values);
            ClassTrace.TraceVerbose("Reloading external phonebook entries done!");
        }

        private void LoadExternalPhoneBookEntries()
        {
            ClassTrace.TraceVerbose("Loading external phonebook entries...");
            // Reset on every call so an earlier failure does not stick.
            _externalLoadFailed = false;
            try
            {
                // Sorted by owner, then by number descending, because
                // StoreExternalPhonebookEntriesToCache keeps the first number it meets for each
                // key. Example: rows for one key with numbers "100" and "200" arrive as "200",
                // "100", so the entry gets "200". Null and empty numbers sort lowest and so come
                // last for each owner.
                var externalPbNumList = new ExternalPhonebookAdapter().GetExternalNumList().OrderBy(x => x.OwnerId).ThenByDescending(x => x.TelephoneNumber);
                ClassTrace.TraceVerbose("Loading ordered entries!");
                StoreExternalPhonebookEntriesToCache(externalPbNumList);
            }
            catch (Exception ex)
            {
                // Whatever was stored before the exception stays in the new dictionary, but the
                // caller discards that dictionary because of this flag.
                _externalLoadFailed = true;
                ClassTrace.TraceException(ex, true);
            }
            ClassTrace.TraceVerbose("Loading external phonebook entries done!");
        }

        /// <summary>
        /// Write all entries from the global phonebook on the database to the local phonebook data structure.
        /// </summary>
        /// <param name="globalPhonebookEntries">All entries of the global phonebook on the database.</param>
        private void StoreGlobalPhonebookEntriesToCache(IEnumerable<GlobalPhonebookEntry> globalPhonebookEntries)
        {
            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Store entries.");

            // A row can carry a UserId, a GroupId or both; the two branches below run
            // independently, so such a row updates both a user entry and a group entry.
            foreach (var databaseEntry in globalPhonebookEntries)
            {
                if (databaseEntry.UserId.HasValue)
                {
                    ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "This is a user entry. UserId = {0}.", databaseEntry.UserId.Value);

                    LdapPhonebookEntry ldapEntry;

                    // Several rows per user merge into one entry. Example: rows (internal "101",
                    // public "9001") then ("102", "9002") give IpPhone "101", OtherIpPhone
                    // ["102"], TelephoneNumber "9001", OtherTelephone ["9002"].
                    if (_ldapGlobalPhonebookEntryDict.TryGetValue(databaseEntry.UserId.Value, out ldapEntry))
                    {
                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Entry with UserId = {0} already exists. Execute Modify.", databaseEntry.UserId.Value);

                        // An existing entry has an empty IpPhone after ClearNumbers, so the first
                        // row of a refill becomes the primary number again instead of an
                        // additional one.
                        if (string.IsNullOrEmpty(ldapEntry.IpPhone))
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "IpPhone number not yet set -> set InternalNumber as IpPhone number = {0}.", databaseEntry.InternalNumber);
                            ldapEntry.IpPhone = databaseEntry.InternalNumber;
                        }
                        else if (ldapEntry.OtherIpPhone.All(x => !x.Equals(databaseEntry.InternalNumber)) && ldapEntry.IpPhone != databaseEntry.InternalNumber)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add InternalNumber as OtherIpPhone number = {0}.", databaseEntry.InternalNumber);
                            ldapEntry.OtherIpPhone.Add(databaseEntry.InternalNumber);
                        }

                        // A row without a public number leaves both telephone fields unchanged.
                        if (string.IsNullOrEmpty(ldapEntry.TelephoneNumber) && databaseEntry.PublicNumber != null)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add PublicNumber as TelephoneNumber = {0}.", databaseEntry.PublicNumber);
                            ldapEntry.TelephoneNumber = databaseEntry.PublicNumber;
                        }
                        else if (databaseEntry.PublicNumber != null)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add PublicNumber to other telephone numbers = {0}.", databaseEntry.PublicNumber);
                            ldapEntry.OtherTelephone.Add(databaseEntry.PublicNumber);
                        }
                    }
                    else
                    {
                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Adding user entry with UserId = {0}.", databaseEntry.UserId.Value);

                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add Username = {0}.", databaseEntry.Username);
                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add InternalNumber = {0}.", databaseEntry.InternalNumber);

                        // Name comes from the first row for the user; later rows of the same user
                        // do not change it.
                        var entry = new LdapPhonebookEntry
                        {
                            Name = databaseEntry.Username,
                            IpPhone = databaseEntry.InternalNumber
                        };

                        if (databaseEntry.PublicNumber != null)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add PublicNumber = {0}.", databaseEntry.PublicNumber);
                            entry.TelephoneNumber = databaseEntry.PublicNumber;
                        }

                        _ldapGlobalPhonebookEntryDict.TryAdd(databaseEntry.UserId.Value, entry);
                    }
                }

                if (databaseEntry.GroupId.HasValue)
                {
                    ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "This is a group entry. GroupId = {0}.", databaseEntry.GroupId.Value);

                    LdapPhonebookEntry ldapEntry;

                    // Same merge rules as for users, keyed by group id and named after the group.
                    if (_ldapGroupPhonebookEntryDict.TryGetValue(databaseEntry.GroupId.Value, out ldapEntry))
                    {
                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Entry with GroupId = {0} already exists. Execute Modify.", databaseEntry.GroupId.Value);

                        if (string.IsNullOrEmpty(ldapEntry.IpPhone))
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "IpPhone number not yet set -> set InternalNumber as IpPhone number = {0}.", databaseEntry.InternalNumber);
                            ldapEntry.IpPhone = databaseEntry.InternalNumber;
                        }

                        // Not an else branch as in the user case, but when IpPhone was just set to
                        // this number the second condition is false, so the result is the same.
                        if (!ldapEntry.OtherIpPhone.Any(x => x == databaseEntry.InternalNumber) && ldapEntry.IpPhone != databaseEntry.InternalNumber)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add InternalNumber = {0}.", databaseEntry.InternalNumber);
                            ldapEntry.OtherIpPhone.Add(databaseEntry.InternalNumber);
                        }

                        if (string.IsNullOrEmpty(ldapEntry.TelephoneNumber) && databaseEntry.PublicNumber != null)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add PublicNumber as TelephoneNumber = {0}.", databaseEntry.PublicNumber);
                            ldapEntry.TelephoneNumber = databaseEntry.PublicNumber;
                        }
                        else if (databaseEntry.PublicNumber != null)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add PublicNumber = {0}.", databaseEntry.PublicNumber);
                            ldapEntry.OtherTelephone.Add(databaseEntry.PublicNumber);
                        }
                    }
                    else
                    {
                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Adding group entry with GroupId = {0}.", databaseEntry.GroupId.Value);

                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add GroupName = {0}.", databaseEntry.GroupName);
                        ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add InternalNumber = {0}.", databaseEntry.InternalNumber);

                        var entry = new LdapPhonebookEntry
                        {
                            Name = databaseEntry.GroupName,
                            IpPhone = databaseEntry.InternalNumber
                        };

                        if (databaseEntry.PublicNumber != null)
                        {
                            ClassTrace.TraceVerbose(nameof(StoreGlobalPhonebookEntriesToCache), "Add PublicNumber = {0}.", databaseEntry.PublicNumber);
                            entry.TelephoneNumber = databaseEntry.PublicNumber;
                        }

                        _ldapGroupPhonebookEntryDict.TryAdd(databaseEntry.GroupId.Value, entry);
                    }
                }
            }
        }

        /// <summary>
        /// Write all entries from the editable phonebook on the database to the local phonebook data structure.
        /// </summary>
        /// <param name="editablePhonebookEntries">All entries of the editable phonebook on the database.</param>
        private void StoreEditablePhonebookEntriesToCache(IEnumerable<EditablePhonebookEntry> editablePhonebookEntries)
        {
            ClassTrace.TraceVerbose(nameof(StoreEditablePhonebookEntriesToCache), "Store entries.");

            foreach (var databaseEntry in editablePhonebookEntries)
            {
                LdapPhonebookEntry ldapEntry;
                // Unlike the other store methods, a repeated entry id overwrites TelephoneNumber,
                // so the last row wins and no extra numbers are collected; Name stays from the
                // first row.
                if (_ldapEditablePhonebookEntryDict.TryGetValue(databaseEntry.EntryId, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(StoreEditablePhonebookEntriesToCache), "Entry with EntryId = {0} already exists. Execute Modify.", databaseEntry.EntryId);

                    ClassTrace.TraceVerbose(nameof(StoreEditablePhonebookEntriesToCache), "Add Number as TelephoneNumber = {0}.", databaseEntry.Number);
                    ldapEntry.TelephoneNumber = databaseEntry.Number;
                }
                else
                {
                    ClassTrace.TraceVerbose(nameof(StoreEditablePhonebookEntriesToCache), "Adding user entry with EntryId = {0}.", databaseEntry.EntryId);

                    ClassTrace.TraceVerbose(nameof(StoreEditablePhonebookEntriesToCache), "Add Username = {0}.", databaseEntry.Name);
                    ClassTrace.TraceVerbose(nameof(StoreEditablePhonebookEntriesToCache), "Add TelephoneNumber = {0}.", databaseEntry.Number);

                    var entry = new LdapPhonebookEntry
                    {
                        Name = databaseEntry.Name,
                        TelephoneNumber = databaseEntry.Number
                    };

                    _ldapEditablePhonebookEntryDict.TryAdd(databaseEntry.EntryId, entry);
                }
            }
        }

        /// <summary>
        /// Write all entries from the external phonebook on the database to the local phonebook data structure.
        /// </summary>
        /// <param name="externalPhonebookEntries">All entries of the external phonebook on the database.</param>
        private void StoreExternalPhonebookEntriesToCache(IEnumerable<ExternalPhonebookEntry> externalPhonebookEntries)
        {
            ClassTrace.TraceVerbose(nameof(StoreExternalPhonebookEntriesToCache), "Store entries.");

            foreach (var databaseEntry in externalPhonebookEntries)
            {
                ClassTrace.TraceVerbose(nameof(StoreExternalPhonebookEntriesToCache), $"This is a user entry. UserId = {databaseEntry.OwnerId}, ConnectedSite = {databaseEntry.ConnectedSite}, OwnerType = {databaseEntry.OwnerType}.");

                LdapPhonebookEntry ldapEntry;
                // The key combines connected site, owner id and owner type; rows sharing all three
                // merge into one entry.
                var externalKey = new ExternalUserKey
                {
                    ConnectedSite = databaseEntry.ConnectedSite,
                    OwnerId = databaseEntry.OwnerId,
                    OwnerType = databaseEntry.OwnerType,
                };

                if (_ldapExternalPhonebookEntryDict.TryGetValue(externalKey, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(StoreExternalPhonebookEntriesToCache), $"Entry with UserId = {databaseEntry.UserId} already exists. Execute Modify.");

                    // The first number stored for a key is kept; a later row only fills it while
                    // it is still empty.
                    if (string.IsNullOrEmpty(ldapEntry.TelephoneNumber))
                    {
                        ClassTrace.TraceVerbose(nameof(StoreExternalPhonebookEntriesToCache), "TelephoneNumber number not yet set -> set external number as TelephoneNumber number = " + databaseEntry.TelephoneNumber + ".");

                        ldapEntry.TelephoneNumber = databaseEntry.TelephoneNumber;
                    }
                }
                else
                {
                    // With no entry yet, a row without a number is skipped, so a key gets an entry
                    // only from a row that has a number.
                    if (string.IsNullOrEmpty(databaseEntry.TelephoneNumber))
                    {
                        continue;
                    }
                    ClassTrace.TraceVerbose(nameof(StoreExternalPhonebookEntriesToCache), $"Adding user entry with UserId = {databaseEntry.OwnerId}, ConnectedSite ID = {databaseEntry.ConnectedSite}, OwnerType = {databaseEntry.OwnerType}, Name = {databaseEntry.Name}, TelephoneNumber = {databaseEntry.TelephoneNumber}");

                    // Name comes from the first stored row of the key; later rows do not change
                    // it.
                    var entry = new LdapPhonebookEntry
                    {
                        Name = databaseEntry.Name,
                        TelephoneNumber = databaseEntry.TelephoneNumber
                    };

                    var telephoneBookEntryKey = new ExternalUserKey
                    {
                        ConnectedSite = databaseEntry.ConnectedSite,
                        OwnerId = databaseEntry.OwnerId,
                        OwnerType = databaseEntry.OwnerType,
                    };

                    _ldapExternalPhonebookEntryDict.TryAdd(telephoneBookEntryKey, entry);
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Precondition: the start-up handler has created _ldapSynchronizer. The four dictionaries
        /// are sent one after another, each from a snapshot of its Values taken when its pass
        /// starts.
        /// </summary>
        public void PerformLdapSynchronization()
        {
            ClassTrace.TraceVerbose(nameof(PerformLdapSynchronization), "Perform sync.");

            _ldapSynchronizer.PerformPhonebookSync(_ldapGlobalPhonebookEntryDict.Values);
            _ldapSynchronizer.PerformPhonebookSync(_ldapEditablePhonebookEntryDict.Values);
            _ldapSynchronizer.PerformPhonebookSync(_ldapGroupPhonebookEntryDict.Values);
            _ldapSynchronizer.PerformPhonebookSync(_ldapExternalPhonebookEntryDict.Values);

            ClassTrace.TraceVerbose(nameof(PerformLdapSynchronization), "Perform sync done.");
        }

        /// <summary>
        /// Lets callers check the precondition of the sync and ChangeManagement methods; it is true
        /// once the synchronizer exists, even if a later start-up step failed.
        /// </summary>
        public bool IsLdapSynchronizerInitialized()
        {
            return _ldapSynchronizer != null;
        }

        /// <summary>
        /// Handles only deletion and renaming; a created user is not added here but enters the
        /// cache through ChangeManagementInternalNumberChanged or the hourly reload.
        /// </summary>
        public void ChangeManagementUserStaticChanged(int userId, TUserStatic config, bool deleted, bool created)
        {
            ClassTrace.TraceVerbose(nameof(ChangeManagementUserStaticChanged), $"(UserId = {userId}, Deleted = {deleted}, Created = {created})");

            if (deleted)
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementUserStaticChanged), "User was deleted.");

                LdapPhonebookEntry ldapEntry;
                // The directory entry is removed under the cached name; nothing happens if the
                // user had no cached entry.
                if (_ldapGlobalPhonebookEntryDict.TryRemove(userId, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(ChangeManagementUserStaticChanged), "Perform Ldap Removal...");
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
                }
                return;
            }

            if (!created)
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementUserStaticChanged), "User was modified.");

                LdapPhonebookEntry ldapEntry;
                if (_ldapGlobalPhonebookEntryDict.TryGetValue(userId, out ldapEntry))
                {
                    // An unchanged name leaves cache and directory as they are.
                    if (ldapEntry.Name.Equals(config.Name))
                    {
                        //Entry already exists ... do nothing
                        return;
                    }
                    ClassTrace.TraceVerbose(nameof(ChangeManagementUserStaticChanged), "Username changed.");

                    // Directory entries are removed by name, so the old name must go before Name
                    // is overwritten; the renamed entry is then sent again with its numbers.
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
                    ldapEntry.Name = config.Name;
                    _ldapSynchronizer.PerformPhonebookSync(ldapEntry);
                }
            }
        }

        /// <summary>
        /// Looks up which user or group owns the internal number and rebuilds that entry; a user
        /// owner wins over a group owner, and a record with neither id above zero changes nothing.
        /// </summary>
        public void ChangeManagementPublicNumberChanged(int internalNumberId)
        {
            var internalNumberAdapter = new InternalNumberDataAdapter();
            var internalNumber = internalNumberAdapter.GetInternalNumber(internalNumberId);
            if (internalNumber.UserID != null && internalNumber.UserID > 0)
            {
                ChangeManagementInternalNumberChanged(internalNumber.UserID.Value);
            }
            else if (internalNumber.GroupID != null && internalNumber.GroupID > 0)
            {
                ChangeManagementGroupNumberChanged(internalNumber.GroupID.Value);
            }
        }

        public void ChangeManagementInternalNumberChanged(int userId)
        {
            ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"Id = {userId}");

            GlobalPhonebookAdapter globalPhonebookAdapter = new GlobalPhonebookAdapter();
            // Re-reads every global phone book row of the user, not just the changed number, so
            // the whole entry can be rebuilt.
            ICollection<GlobalPhonebookEntry> globalPhonebookEntries = globalPhonebookAdapter.GetGlobalPhonebookEntriesByUserId(userId);
            ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"globalPhonebookEntries {globalPhonebookEntries.Count}");

            // No rows left means the user has no number in the phone book any more, so its entry
            // leaves both cache and directory.
            if (!globalPhonebookEntries.Any())
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"No remaining global phonebook entries for user with id {userId} -> remove from phonebook cache and ldap directory");

                LdapPhonebookEntry ldapEntry;
                if (_ldapGlobalPhonebookEntryDict.TryRemove(userId, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), "Perform Ldap Removal...");
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
                }
                return;
            }

            LdapPhonebookEntry entry;
            if (_ldapGlobalPhonebookEntryDict.TryGetValue(userId, out entry))
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"Clear all numbers of cached phonebook entry...");
                // Clearing keeps the entry object and its Name but empties all numbers, so the
                // store call below rebuilds them through its empty-IpPhone branch instead of
                // appending to the old ones.
                entry.ClearNumbers();
            }

            // Creates the entry if it was not cached; rows that also carry a GroupId are merged
            // into the group entries here too.
            StoreGlobalPhonebookEntriesToCache(globalPhonebookEntries);

            if (_ldapGlobalPhonebookEntryDict.TryGetValue(userId, out entry))
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"Synchronize phonebook entry with user id {userId} to Ldap directory...");
                // The cached Name is unchanged, so only this entry is sent again, without removing
                // it first.
                _ldapSynchronizer.PerformPhonebookSync(entry);
            }
        }

        /// <summary>
        /// Group counterpart of ChangeManagementInternalNumberChanged, with the same
        /// clear-and-refill steps on the group dictionary.
        /// </summary>
        public void ChangeManagementGroupNumberChanged(int groupId)
        {
            ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"GroupId = {groupId}");

            var globalPhonebookAdapter = new GlobalPhonebookAdapter();
            var globalPhonebookEntries = globalPhonebookAdapter.GetGlobalPhonebookEntriesByGroupId(groupId);
            ClassTrace.TraceVerbose(nameof(ChangeManagementGroupNumberChanged), $"globalPhonebookEntries {globalPhonebookEntries.Count}");

            if (!globalPhonebookEntries.Any())
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementGroupNumberChanged), $"No remaining global phonebook entries for group with id {groupId} -> remove from phonebook cache and ldap directory");

                LdapPhonebookEntry ldapEntry;
                if (_ldapGroupPhonebookEntryDict.TryRemove(groupId, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), "Perform Ldap Removal...");
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
                }
                return;
            }

            LdapPhonebookEntry entry;
            if (_ldapGroupPhonebookEntryDict.TryGetValue(groupId, out entry))
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"Clear all numbers of cached phonebook entry...");
                entry.ClearNumbers();
            }

            // Rows that also carry a UserId are merged into the user entries by this call as well.
            StoreGlobalPhonebookEntriesToCache(globalPhonebookEntries);

            if (_ldapGroupPhonebookEntryDict.TryGetValue(groupId, out entry))
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementInternalNumberChanged), $"Synchronize phonebook entry with group id {groupId} to Ldap directory...");
                _ldapSynchronizer.PerformPhonebookSync(entry);
            }
        }

        /// <summary>
        /// Handles only deletion and renaming; a created group enters the cache through
        /// ChangeManagementGroupNumberChanged or the hourly reload.
        /// </summary>
        public void ChangeManagementGroupChanged(int groupId, TGroup config, bool deleted, bool created)
        {
            ClassTrace.TraceVerbose(nameof(ChangeManagementGroupChanged), $"(GroupId = {groupId}, Deleted = {deleted}, Created = {created})");

            if (deleted)
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementGroupChanged), "Group was deleted.");

                LdapPhonebookEntry ldapEntry;
                if (_ldapGroupPhonebookEntryDict.TryRemove(groupId, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(ChangeManagementGroupChanged), "Perform Ldap Removal...");
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
                }
            }

            // The deletion branch does not return; this condition keeps deleted groups, and
            // created ones, out of the rename path.
            if (!deleted && !created)
            {
                ClassTrace.TraceVerbose(nameof(ChangeManagementGroupChanged), "Group was modified.");

                LdapPhonebookEntry ldapEntry;
                if (_ldapGroupPhonebookEntryDict.TryGetValue(groupId, out ldapEntry))
                {
                    if (ldapEntry.Name.Equals(config.Name))
                    {
                        //Entry already exists ... do nothing
                        return;
                    }
                    ClassTrace.TraceVerbose(nameof(ChangeManagementGroupChanged), "Group name changed.");

                    // Same remove, rename and resend order as for users, for the same reason.
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
                    ldapEntry.Name = config.Name;
                    _ldapSynchronizer.PerformPhonebookSync(ldapEntry);
                }
            }
        }
        /// <summary>
        /// First drops the cached entry and its directory entry, whatever change is reported, then
        /// re-creates it from the database if the row still exists; a deleted row therefore ends as
        /// a plain removal.
        /// </summary>
        public void ChangeManagementEditablePhonebookEntryChanged(int entryId, DataModification dataModification)
        {
            ClassTrace.TraceVerbose(nameof(ChangeManagementEditablePhonebookEntryChanged), $"(entryId = {entryId})");

            var editablePhonebookAdapter = new GlobalPhonebookAdapter();
            var editablePhonebookEntries = editablePhonebookAdapter.GetEditablePhonebookEntriesByEntryId(entryId);
            // Only the first returned row is used.
            EditablePhonebookEntry editablePhoneBookEntry = editablePhonebookEntries.FirstOrDefault();

            LdapPhonebookEntry ldapEntry;
            if (_ldapEditablePhonebookEntryDict.TryRemove(entryId, out ldapEntry))
            {
                ClassTrace.TraceVerbose("Perform Ldap Removal...");
                _ldapSynchronizer.RemoveLdapPhonebookEntry(ldapEntry.Name, false);
            }
            else
            {
                // Nothing was cached under this id, as for a newly created entry; processing
                // continues.
                ClassTrace.TraceWarning("Removal failed...");
            }


            if (editablePhoneBookEntry != null)
            {
                // The entry was just removed, so this creates a new one with the current name and
                // number instead of modifying an old one.
                StoreEditablePhonebookEntriesToCache(new[] { editablePhoneBookEntry });

                if (_ldapEditablePhonebookEntryDict.TryGetValue(entryId, out ldapEntry))
                {
                    ClassTrace.TraceVerbose(nameof(ChangeManagementEditablePhonebookEntryChanged), $"Synchronize editable phonebook entry with id {entryId} to Ldap directory...");
                    _ldapSynchronizer.PerformPhonebookSync(ldapEntry);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Hourly full rebuild of the three database-backed dictionaries; externals keep their
        /// swap-and-restore handling in ReloadExternalPhoneBookEntries.
        /// </summary>
        private void OnReloadDataCache(object source, ElapsedEventArgs e)
        {
            try
            {
                ClassTrace.TraceVerbose(nameof(OnReloadDataCache), "Reloading data cache.");
                // Clearing is needed because the store methods merge into existing entries;
                // without it each reload would add the same public numbers again to
                // OtherTelephone.
                _ldapGlobalPhonebookEntryDict.Clear();
                _ldapEditablePhonebookEntryDict.Clear();
                _ldapGroupPhonebookEntryDict.Clear();
                LoadDataCache();
                PerformLdapSynchronization();
                ReloadExternalPhoneBookEntries();
            }
            catch (Exception ex)
            {
                // A failure is only traced; the timer keeps running, so the next tick tries again.
                ClassTrace.TraceException(ex, true);
            }
        }

        /// <summary>
        /// Compares the previous external dictionary key by key with the newly loaded one.
        /// </summary>
        private void CleanupDeletedExternalPhonebookEntries(ConcurrentDictionary<ExternalUserKey, LdapPhonebookEntry> oldExternals)
        {
            ClassTrace.TraceVerbose(nameof(CleanupDeletedExternalPhonebookEntries), "Cleaning up old external LDAP entries.");
            if (oldExternals == null)
            {
                return;
            }
            foreach (var oldExternal in oldExternals)
            {
                // An old entry's directory record goes when its key is gone or its name changed.
                // Example: key K named "A" before and "B" now removes "A"; the following sync
                // writes "B".
                if (!_ldapExternalPhonebookEntryDict.TryGetValue(oldExternal.Key, out var newExternal)
                    || oldExternal.Value.Name != newExternal.Name)
                {
                    _ldapSynchronizer.RemoveLdapPhonebookEntry(oldExternal.Value.Name, true);
                }
            }
        }
        #endregion
    }
}

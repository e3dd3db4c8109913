/*
 * Keeps an in-memory phone directory of Outlook contacts in two concurrent lists, private and
 * global, keyed by entry id, and answers number lookups, name searches and full-text searches from
 * it. The constructor starts a background task. Each pass of that task loads the XML cache file,
 * waits for Outlook, optionally pulls the global address list, re-enumerates the configured
 * contact folders, drops entries that were not refreshed and saves the lists back to disk. The
 * task then idles until Outlook stops, the configuration changes or caching is cancelled. While
 * folder monitoring is on, ItemAdd and ItemChange feed single contacts into the private list.
 * Adding contacts and full-text searches both update the shared SearchResultsCache, and Dispose
 * cancels the task and waits for it to finish.
 */
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Client.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace OutlookAccessLib
{
    public sealed class PhoneNumList : IDisposable, IPhoneNumList, IPhoneNumListContactEvents
    {
        /// <summary>
        /// Tracing for every method here goes through this one shared logger, which is built on a
        /// switch named "Outlook" with default level "2".
        /// </summary>
        private static readonly STraceInfo Log =
            new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof (PhoneNumList), true);

        /// <summary>
        /// Contacts from Outlook contact folders and from non-global cache-file entries, keyed by
        /// the wrapper's EntryId. Replacing an entry always removes the old wrapper and marks it
        /// obsolete before the new one is stored.
        /// </summary>
        private readonly ConcurrentDictionary<string, ContactWrapper> privateEntryList =
            new ConcurrentDictionary<string, ContactWrapper>();

        /// <summary>
        /// Global address list contacts, keyed by EntryId. FindGlobalByIdOrName and GetById look up
        /// ids directly as keys here.
        /// </summary>
        private readonly ConcurrentDictionary<string, ContactWrapper> globalEntryList =
            new ConcurrentDictionary<string, ContactWrapper>();

        /// <summary>
        /// Remembers earlier full-text search results. Every contact added or loaded is offered to
        /// it so that matching cached searches stay complete.
        /// </summary>
        private readonly SearchResultsCache searchResultsCache = new SearchResultsCache();

        /// <summary>
        /// A non-empty value means folder monitoring is currently switched on. Each switch call
        /// returns the new value, which is stored back here.
        /// </summary>
        private string monitorStoreId;

        /// <summary>
        /// Set once in the constructor, before the caching task starts, so both LoadCacheFile and
        /// SaveCacheFile see the final path.
        /// </summary>
        private string cacheFilePath;

        /// <summary>
        /// Becomes true after the first cache-file load in CachingProcess. Until then
        /// FulltextSearchInContacts skips the search cache, and SaveMatchingResults stores no Type
        /// 2 results.
        /// </summary>
        public bool ListsLoaded { get; private set; }

        private OutlookAddinOptions config;

        private GalOptions galConfig;

        /// <summary>
        /// Created by StartCaching and set to null by StopCaching. CachingProcess polls it for
        /// cancellation and uses its wait handle for one-second sleeps.
        /// </summary>
        private CancellationTokenSource cancelCaching;

        private Task cachingTask;

        /// <summary>
        /// Set by ChangeConfig on the caller's thread and read and cleared by the caching task. It
        /// ends the idle wait, and the next pass then skips reloading the cache file.
        /// </summary>
        private bool cacheUpdateRequested;

        /// <summary>
        /// Passed by reference to SwitchFoldersMonitor, which keeps the monitored folder's Items
        /// collection here between the calls that switch monitoring on and off.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Items monitoredFolderItems;

        public PhoneNumList(OutlookAddinOptions config, GalOptions galConfig)
        {
            // The path and both configs are set before StartCaching, because the background task
            // reads all three as soon as it runs.
            InitCacheFilePath();
            this.config = config;
            this.galConfig = galConfig;

            StartCaching();
        }

        public void Dispose()
        {
            // StopCaching sets cancelCaching to null, so the dispose call that follows only runs
            // if that field is set again in between.
            StopCaching();

            if (cancelCaching != null)
            {
                cancelCaching.Dispose();
            }
        }

        /// <summary>
        /// A null argument keeps the current setting. The flag makes the running caching task
        /// finish its idle wait and start a new pass that reads the new settings.
        /// </summary>
        public void ChangeConfig(OutlookAddinOptions newConfig, GalOptions newGalConfig)
        {
            if (newConfig != null)
            {
                config = newConfig;
            }

            if (newGalConfig != null)
            {
                galConfig = newGalConfig;
            }

            cacheUpdateRequested = true;
        }

        /// <summary>
        /// Scans every wrapper in the list and returns the length of the closest match. A return of
        /// 0 is a perfect match and stops the scan at once, while -1 means nothing matched. For
        /// example, if match lengths of 5, 3 and 7 are found, the result is 3, and extract holds
        /// the wrapper that produced it.
        /// </summary>
        private static int TryFindEntryIn(
            ConcurrentDictionary<string, ContactWrapper> cd,
            string phoneNum,
            bool exactMatch,
            bool searchInTrunk,
            out ContactWrapperExtract extract)
        {
            int bestIndex = -1;
            extract = null;

            if (cd == null)
            {
                return bestIndex;
            }

            // Acts as an upper bound, so the first positive match length always replaces it.
            int bestMatch = 100000;

            foreach (KeyValuePair<string, ContactWrapper> kvp in cd)
            {
                if (kvp.Value != null)
                {
                    ContactWrapperExtract e;
                    int currentMatchLength = kvp.Value.FindNumber(phoneNum, exactMatch, searchInTrunk, out e);

                    if (currentMatchLength == 0)
                    {
                        // Perfect Match
                        extract = e;
                        return 0;
                    }
                    else if (currentMatchLength > 0)
                    {
                        // it's a match
                        if (currentMatchLength < bestMatch)
                        {
                            extract = e;
                            bestMatch = currentMatchLength;
                            bestIndex = bestMatch;
                        }
                    }
                }
            }

            return bestIndex;
        }

        /// <summary>
        /// Tries up to four searches in a fixed order: the private list without trunk, the private
        /// list with trunk, then the global list without and with trunk. The first search that
        /// returns 0 or more wins. When both flags are false, only the private list is searched.
        /// Any exception is logged, and the method then returns false.
        /// </summary>
        public bool FindEntry(string phoneNum, bool exactMatch, bool bSearchInPrivateList, bool bSearchInGlobalList, out ContactWrapperExtract extract)
        {
            Log.TraceInfo("FindEntry", "'" + phoneNum + "'");

            extract = null;

            if (!bSearchInPrivateList && !bSearchInGlobalList)
            {
                bSearchInPrivateList = true;
            }

            try
            {
                if (bSearchInPrivateList)
                {
                    if (TryFindEntryIn(privateEntryList, phoneNum, exactMatch, false, out extract) >= 0)
                    {
                        return true;
                    }

                    // Each failed TryFindEntryIn call resets extract to null, so extract is null
                    // whenever the method returns false.
                    if (TryFindEntryIn(privateEntryList, phoneNum, exactMatch, true, out extract) >= 0)
                    {
                        return true;
                    }
                }

                if (bSearchInGlobalList)
                {
                    if (TryFindEntryIn(globalEntryList, phoneNum, exactMatch, false, out extract) >= 0)
                    {
                        return true;
                    }

                    if (TryFindEntryIn(globalEntryList, phoneNum, exactMatch, true, out extract) >= 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex, true);
            }

            return false;
        }

        /// <summary>
        /// The wrapper is built before the duplicate check, because its EntryId is the key. An
        /// existing entry is kept unless replaceExisting is set. A replaced entry is removed and
        /// marked obsolete before the new one is stored. If that removal fails, the new contact is
        /// not added.
        /// </summary>
        public void AddPrivateContact(ContactItem contact, string storeId, bool replaceExisting = false)
        {
            if (contact == null || contact.EntryID == null)
            {
                // A null contact yields an empty name in this message through the null-conditional
                // access.
                Log.TraceError("AddPrivateContact", "Attempt to AddPrivateContact for null contact and/or contact.EntryID: " + contact?.LastName + ". Ignoring.");
                return;
            }

            try
            {
                ContactWrapper contactWrapper = new ContactWrapper(contact, storeId);

                if (privateEntryList.ContainsKey(contactWrapper.EntryId))
                {
                    if (!replaceExisting)
                    {
                        Log.TraceInfo("AddPrivateContact", "Contact already added / EntryId: " + contactWrapper.EntryId);
                        return;
                    }

                    ContactWrapper cw;

                    if (!privateEntryList.TryRemove(contactWrapper.EntryId, out cw))
                    {
                        Log.TraceWarning("AddPrivateContact", "Failed to remove existing Contact: EntryId: " + contactWrapper.EntryId);
                        return;
                    }

                    cw.MakeObsolete();

                    Log.TraceInfo("AddPrivateContact", "Existing Item removed and marked Obsolete");
                }

                privateEntryList[contactWrapper.EntryId] = contactWrapper;
                // The new wrapper is offered to cached searches so that later cache hits include
                // it.
                searchResultsCache.AddEntryToRelevantSearchResults(contactWrapper);

                Log.TraceInfo("AddPrivateContact", "NewEntry: Name: " + contactWrapper.Name + ", EntryId: " + contactWrapper.EntryId + ", OutlookEntryId: " + contactWrapper.OutlookEntryId);
            }
            catch (Exception e)
            {
                Log.TraceException(e, true);
            }
        }

        /// <summary>
        /// Used by ItemChange and by the folder enumeration in CachingProcess. Each contact they
        /// pass therefore replaces any earlier wrapper with the same EntryId.
        /// </summary>
        public void ReplacePrivateContact(ContactItem contact, string storeId)
        {
            AddPrivateContact(contact, storeId, true);
        }

        /// <summary>
        /// A non-blank contactId is matched against EntryId, and name is then ignored. Only a blank
        /// contactId makes the search compare names exactly. The first hit in dictionary
        /// enumeration order is returned. On a miss, all three outputs are empty strings.
        /// </summary>
        public bool FindPrivateByIdOrName(string contactId, string name, out string displayName, out string outlookEntryId, out string storeId)
        {
            KeyValuePair<string, ContactWrapper> p = privateEntryList.FirstOrDefault(
                kvp => (!string.IsNullOrWhiteSpace(contactId) && contactId.Equals(kvp.Value.EntryId))
                       || (string.IsNullOrWhiteSpace(contactId) && name.Equals(kvp.Value.Name)));

            if (p.Value != null)
            {
                displayName = p.Value.Name;
                outlookEntryId = p.Value.OutlookEntryId;
                storeId = p.Value.StoreId;
                return true;
            }

            displayName = string.Empty;
            outlookEntryId = string.Empty;
            storeId = string.Empty;
            return false;
        }

        /// <summary>
        /// Returns false when the entry is null or has a blank Name or EntryId. An existing wrapper
        /// with the same EntryId is removed and marked obsolete before the new one is stored and
        /// offered to the search cache.
        /// </summary>
        public bool AddOrReplaceGlobalContact(IpPbxGlobalAddressListEntry entry)
        {
            if (entry == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(entry.Name))
            {
                Log.TraceError("AddOrReplaceGlobalContact", "Received GalEntry has empty Name. Ignoring...");
                return false;
            }

            if (string.IsNullOrWhiteSpace(entry.EntryId))
            {
                Log.TraceError("AddOrReplaceGlobalContact", "Received GalEntry " + entry.Name + " has empty ID. Ignoring...");
                return false;
            }

            ContactWrapper contactWrapper = new ContactWrapper(entry);

            if (globalEntryList.ContainsKey(contactWrapper.EntryId))
            {
                ContactWrapper cw;

                if (globalEntryList.TryRemove(contactWrapper.EntryId, out cw))
                {
                    cw.MakeObsolete();

                    Log.TraceInfo("AddOrReplaceGlobalContact", "Existing Item removed and marked Obsolete");
                }
                else
                {
                    // The method returns true in this case even though the new wrapper is not
                    // stored.
                    Log.TraceWarning("AddOrReplaceGlobalContact", "Failed to remove existing Global Contact: EntryId: " + contactWrapper.EntryId);
                    return true;
                }
            }

            globalEntryList[contactWrapper.EntryId] = contactWrapper;
            searchResultsCache.AddEntryToRelevantSearchResults(contactWrapper);
            Log.TraceInfo("AddOrReplaceGlobalContact", "NewEntry: Name: " + contactWrapper.Name + ", EntryId: " +
                                                       contactWrapper.EntryId + ", OutlookEntryId: " + contactWrapper.OutlookEntryId);
            return true;
        }

        /// <summary>
        /// A non-blank contactId is looked up directly as a dictionary key. Otherwise the first
        /// wrapper whose Name exactly equals name is taken. A miss gives empty-string outputs and
        /// false.
        /// </summary>
        public bool FindGlobalByIdOrName(string contactId, string name, out string displayName, out string outlookEntryId, out string storeId)
        {
            ContactWrapper cw;

            if (!string.IsNullOrWhiteSpace(contactId))
            {
                globalEntryList.TryGetValue(contactId, out cw);
            }
            else
            {
                cw = globalEntryList.Values.FirstOrDefault(e => name.Equals(e.Name));
            }

            if (cw != null)
            {
                displayName = cw.Name;
                outlookEntryId = cw.OutlookEntryId;
                storeId = cw.StoreId;
                return true;
            }

            displayName = string.Empty;
            outlookEntryId = string.Empty;
            storeId = string.Empty;
            return false;
        }

        /// <summary>
        /// Returns null for a blank id, for an unknown id and for a wrapper that has no non-empty
        /// numbers, so callers only ever get back dialable contacts.
        /// </summary>
        public ContactWrapper GetById(string contactId, bool isPrivate)
        {
            if (string.IsNullOrWhiteSpace(contactId))
            {
                return null;
            }

            if (isPrivate)
            {
                ContactWrapper cw;

                if (privateEntryList.TryGetValue(contactId, out cw) && cw.HasNonEmptyNumbers)
                {
                    return cw;
                }
            }
            else
            {
                ContactWrapper cw;

                if (globalEntryList.TryGetValue(contactId, out cw) && cw.HasNonEmptyNumbers)
                {
                    return cw;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns lazily evaluated queries over the live dictionaries, so the filtering happens
        /// when the caller enumerates. Private matches come before global ones. A blank search
        /// returns every wrapper that has numbers. Otherwise a wrapper matches when its Name or
        /// Company contains the text, compared case-insensitively in the current culture. For
        /// example, "mil" matches a Company of "Miller Ltd".
        /// </summary>
        public IEnumerable<ContactWrapper> GetManyByName(string searchSubstring)
        {
            if (string.IsNullOrWhiteSpace(searchSubstring))
            {
                IEnumerable<ContactWrapper> privateWithNumbers =
               privateEntryList.Where(cw => cw.Value != null && cw.Value.HasNonEmptyNumbers)
                              .Select(cw => cw.Value);
                IEnumerable<ContactWrapper> globalWithNumbers =
                    globalEntryList.Where(cw => cw.Value != null && cw.Value.HasNonEmptyNumbers)
                                   .Select(cw => cw.Value);
                return privateWithNumbers.Concat(globalWithNumbers);
            }

            IEnumerable<ContactWrapper> privateMatches =
                privateEntryList.Where(
                    cw =>
                    cw.Value != null && cw.Value.HasNonEmptyNumbers &&
                    ((!string.IsNullOrWhiteSpace(cw.Value.Name) && cw.Value.Name.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                     (!string.IsNullOrWhiteSpace(cw.Value.Company) && cw.Value.Company.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0)))
                                .Select(cw => cw.Value);

            IEnumerable<ContactWrapper> globalMatches =
                globalEntryList.Where(
                    cw =>
                    cw.Value != null && cw.Value.HasNonEmptyNumbers &&
                    ((!string.IsNullOrWhiteSpace(cw.Value.Name) && cw.Value.Name.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0) ||
                    (!string.IsNullOrWhiteSpace(cw.Value.Company) && cw.Value.Company.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0)))
                               .Select(cw => cw.Value);

            return privateMatches.Concat(globalMatches);
        }

        /// <summary>
        /// Adds matches to the caller's results dictionary, so any entries already in it are kept.
        /// Those entries also count toward the true result and the private match count. A usable
        /// search-cache hit limits the scan to the cached contacts. Otherwise both lists are
        /// scanned in full.
        /// </summary>
        public bool FulltextSearchInContacts(string szSearchText, Dictionary<string, NamedNumberWithDescription> results)
        {
            if (results == null)
            {
                Log.TraceError("FulltextSearchInContacts", "Wrong parameter: null results");
                return false;
            }

            Log.TraceInfo("FulltextSearchInContacts", "Looking for '" + szSearchText + "'");

            bool bSrcHasBeenFound = false;
            bool bFoundSubSet = false;

            // 1. Search in Cache
            if (ListsLoaded)
            {
                SearchResultsCacheItem cacheItem;

                // Only a found result with a non-null item counts as a hit. Otherwise the full
                // scan below runs, and bFoundSubSet keeps whatever value this call set.
                if (searchResultsCache.FindSearchResult(szSearchText, out cacheItem, out bFoundSubSet))
                {
                    if (cacheItem != null)
                    {
                        Log.TraceInfo("FulltextSearchInContacts", string.Format("Found match in SearchResultsCache, FoundSubSet: {0}",
                                                                   bFoundSubSet));

                        bSrcHasBeenFound = true;

                        foreach (ContactWrapper cw in cacheItem.Contacts.Values)
                        {
                            SaveMatchingResults(szSearchText, cw, bFoundSubSet, true, results);
                        }

                        Log.TraceInfo("FulltextSearchInContacts",
                                                 string.Format("Matches in Search Cache: {0}", cacheItem.Contacts.Count));
                    }
                }
            }

            // 2. If search was not successful, ... search
            if (!bSrcHasBeenFound)
            {
                Log.TraceInfo("FulltextSearchInContacts", "No match in SearchResultCache");

                long lNumMatchesInPrivateContacts = 0;
                long lNumMatchesInGlobalContacts = 0;

                // 3. Search in Private Address List
                Log.TraceInfo("FulltextSearchInContacts", string.Format("Searching in {0} Private Contacts",
                                                           privateEntryList.Count));
                foreach (KeyValuePair<string, ContactWrapper> cw in privateEntryList)
                {
                    SaveMatchingResults(szSearchText, cw.Value, bFoundSubSet, false, results);
                }

                // The global count below is derived from the difference in results.Count. A key
                // already added by a private contact is not counted again for the global list.
                lNumMatchesInPrivateContacts = results.Count;
                Log.TraceInfo("FulltextSearchInContacts", string.Format("Matches in Private Contacts: {0}",
                                                           lNumMatchesInPrivateContacts));

                // 4. Search in Global Address List
                Log.TraceInfo("FulltextSearchInContacts", string.Format("Searching in {0} Global Contacts",
                                                           globalEntryList.Count));
                foreach (KeyValuePair<string, ContactWrapper> cw in globalEntryList)
                {
                    SaveMatchingResults(szSearchText, cw.Value, bFoundSubSet, false, results);
                }

                lNumMatchesInGlobalContacts = (results.Count - lNumMatchesInPrivateContacts);
                Log.TraceInfo("FulltextSearchInContacts", string.Format("Matches in Global Contacts: {0}",
                                                           lNumMatchesInGlobalContacts));
            }

            // 5. Send back result
            if (results.Count > 0)
            {
                Log.TraceInfo("FulltextSearchInContacts", string.Format("All matches: {0}", results.Count));
                return true;
            }

            Log.TraceInfo("FulltextSearchInContacts", "No match found");
            return false;
        }

        /// <summary>
        /// Pulls the contact's numbers that match the text and keys each one by Name followed by
        /// Number. For example, "Ann" with "123" becomes "Ann123". An existing key keeps its first
        /// value. Contacts with no matches return early, so they are never added to the search
        /// cache.
        /// </summary>
        private void SaveMatchingResults(string searchText, ContactWrapper cw, bool foundSubSet, bool foundInCache, Dictionary<string, NamedNumberWithDescription> results)
        {
            if (cw == null)
            {
                return;
            }

            ICollection<NamedNumberWithDescription> cMatches = cw.GetNumbersFromFragment(searchText, true);
            Log.TraceInfo("SaveMatchingResults",
                                     string.Format("GetNumbersFromFragment: Names Count: {0}", cMatches.Count));

            if (cMatches.Count < 1)
            {
                return;
            }

            foreach (NamedNumberWithDescription match in cMatches)
            {
                Log.TraceInfo("SaveMatchingResults",
                    "Name: " + match.Name +
                    ", Number: " + match.Number +
                    ", description: " + match.Description);

                string key = match.Name + match.Number;

                if (!results.ContainsKey(key))
                {
                    results[key] = match;
                }
            }

            /*
            * What must go into the cache?
            * 1. If the match was satisfied by a cache, the new Subset needs to go into the cache
            * 2. If our old Entry (looking for 01957) is satisfied by a new weird search (like 09519574), the values of 0195 need to be available, too
            * 
            */
            if (foundInCache && foundSubSet)
            {
                // Case 1
                // I found ITsn-Starnge-09519574 with 0195 and 09519574
                // I need 0195 in the cache for future reference, too
                Log.TraceInfo("SaveMatchingResults", "Cache result (Type 1)");
                // Storing the contact under the new search text lets a later search with the same
                // text be answered from the cache.
                searchResultsCache.AddNewEntry(searchText, cw);
            }

            // This path runs for contacts found by the full scan. Before the first cache-file load
            // completes, ListsLoaded is false, so nothing is cached.
            if (!foundInCache && ListsLoaded)
            {
                // Case 2
                // I found 01957 and need to save this new match (0195 from cache) for later utilization (09519574)
                Log.TraceInfo("SaveMatchingResults", "Cache result (Type 2)");
                searchResultsCache.AddNewEntry(searchText, cw);
            }
        }

        private void InitCacheFilePath()
        {
            // The OEM name from the application settings picks the folder. If the section, setting
            // or value is absent, the fixed fallback name is used, giving LocalApplicationData,
            // then the OEM name, then "VelvodexIt!", then the file name.
            string oem = (ConfigurationManager.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings") as ClientSettingsSection)
                ?.Settings?.Get("OEMName")?.Value?.ValueXml?.InnerText
                ?? "Velvodex";

            cacheFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                         oem, @"VelvodexIt!",
                                         "IpPbxOutlookAccess.Cache.xml");
            Log.TraceInfo("InitCacheFilePath", "CacheFile:    " + cacheFilePath);
        }

        /// <summary>
        /// Deserialization finishes before any entry is applied, so a read or parse failure leaves
        /// both lists unchanged and is only logged. Entries with a blank EntryId are skipped.
        /// IsGlobal picks the target list. An entry already present under the same id is
        /// overwritten in place without being marked obsolete.
        /// </summary>
        private void LoadCacheFile()
        {
            Log.TraceInfo("LoadCacheFile", "Contact cache file: '" + cacheFilePath + "'");

            try
            {
                if (File.Exists(cacheFilePath))
                {
                    Log.TraceVerbose("LoadCacheFile", "Opening contact cache file");
                    List<ContactWrapper> list;

                    using (FileStream fs = new FileStream(cacheFilePath, FileMode.Open))
                    {
                        Log.TraceVerbose("LoadCacheFile", "Deserializing contact cache file");
                        XmlSerializer serializer = new XmlSerializer(typeof (List<ContactWrapper>));

                        // Use the Deserialize method to restore the object's state.
                        list = (List<ContactWrapper>) serializer.Deserialize(fs);
                        Log.TraceVerbose("LoadCacheFile", "Deserialization completed");
                    }

                    if (list != null && list.Count > 0)
                    {
                        Log.TraceVerbose("LoadCacheFile", "Applying");

                        foreach (ContactWrapper cw in list)
                        {
                            if (!string.IsNullOrWhiteSpace(cw.EntryId))
                            {
                                if (cw.IsGlobal)
                                {
                                    globalEntryList[cw.EntryId] = cw;
                                }
                                else
                                {
                                    privateEntryList[cw.EntryId] = cw;
                                }

                                searchResultsCache.AddEntryToRelevantSearchResults(cw);
                            }
                        }

                        Log.TraceVerbose("LoadCacheFile", "Cache application complete");
                    }
                }
                else
                {
                    Log.TraceWarning("LoadCacheFile", "The contact cache file does not exist");
                }
            }
            catch (Exception ex)
            {
                Log.TraceError("LoadCacheFile", "Contact cache file could not be loaded");
                Log.TraceException(ex, true);
            }
        }

        /// <summary>
        /// The directory is created if needed. FileMode.Create truncates any existing file. The
        /// saved list is a snapshot of the private values followed by the global values.
        /// </summary>
        private void SaveCacheFile()
        {
            Log.TraceInfo("SaveCacheFile", "Cache file: '" + cacheFilePath + "'");

            try
            {
                Log.TraceVerbose("SaveCacheFile", "Open contact cache file for writing");

                Directory.CreateDirectory(Path.GetDirectoryName(cacheFilePath));
                using (FileStream fs = new FileStream(cacheFilePath, FileMode.Create))
                {
                    Log.TraceInfo("SaveCacheFile", "Serializing contact cache file");

                    XmlSerializer serializer = new XmlSerializer(typeof (List<ContactWrapper>));
                    serializer.Serialize(fs, privateEntryList.Values.Concat(globalEntryList.Values).ToList());
                    Log.TraceInfo("SaveCacheFile", "Serialization completed");
                }
            }
            catch (Exception ex)
            {
                Log.TraceError("SaveCacheFile", "Cache file could not be saved");
                Log.TraceException(ex, true);
            }
        }

        #region Contact Folder Item (Contact) Change Notifications

        /// <summary>
        /// A non-contact item becomes null here, and AddPrivateContact then logs and ignores it. An
        /// existing entry with the same id is kept rather than replaced.
        /// </summary>
        public void ItemAdd(object item)
        {
            Log.TraceInfo("ItemAdd", "()");

            ContactItem oItem = item as ContactItem;

            try
            {
                if (config.ReflectChangesOfDefaultFolder)
                {
                    AddPrivateContact(oItem, monitorStoreId);
                }
                else
                {
                    Log.TraceInfo("ItemAdd", "Ignore new item, folder not configured");
                }
            }
            catch (Exception e)
            {
                Log.TraceException(e, true);
            }
            finally
            {
                // The COM reference is released even when the add throws or is skipped by
                // configuration.
                if (oItem != null)
                {
                    ComHelper.ReleaseComObject(oItem);
                }
            }
        }

        /// <summary>
        /// Same flow as ItemAdd, except that the changed contact replaces any existing wrapper with
        /// the same EntryId.
        /// </summary>
        public void ItemChange(object item)
        {
            Log.TraceInfo("ItemChange", "()");

            ContactItem oItem = item as ContactItem;

            try
            {
                if (config.ReflectChangesOfDefaultFolder)
                {
                    ReplacePrivateContact(oItem, monitorStoreId);
                }
                else
                {
                    Log.TraceInfo("ItemChange", "Ignore changed item, folder not configured");
                }
            }
            catch (Exception e)
            {
                Log.TraceException(e, true);
            }
            finally
            {
                if (oItem != null)
                {
                    ComHelper.ReleaseComObject(oItem);
                }
            }
        }

        /// <summary>
        /// Nothing is removed here. Deleted contacts disappear only when a later caching pass finds
        /// that they were not refreshed.
        /// </summary>
        public void ItemRemove()
        {
            Log.TraceInfo("ItemRemove", "Doing nothing as the removed item is not indicated");
        }

        #endregion

        #region Caching of Outlook Contact items and GAL

        /// <summary>
        /// Does nothing while a task already exists, so only one caching loop runs per instance.
        /// </summary>
        private void StartCaching()
        {
            if (cachingTask != null)
            {
                return;
            }

            cancelCaching = new CancellationTokenSource();
            cachingTask = Task.Run(
                () => { CachingProcess(); });
        }

        /// <summary>
        /// Cancels the loop and blocks until the task ends, then switches folder monitoring off if
        /// the task left it on.
        /// </summary>
        private void StopCaching()
        {
            if (cachingTask != null)
            {
                cancelCaching.Cancel();
                cachingTask.Wait();
                cachingTask = null;

                cancelCaching?.Dispose();
            }
            cancelCaching = null;

            if (!string.IsNullOrWhiteSpace(monitorStoreId))
            { // must switch off monitoring
                monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);
            }
        }        

        /// <summary>
        /// The outer loop restarts a pass after an exception, and the inner loop runs one pass per
        /// iteration. Between passes the task idles until Outlook stops running or a configuration
        /// change is requested. A stop caused by Outlook reloads the cache file first, while a
        /// configuration change skips that reload. All waits use the token's wait handle, so
        /// cancellation ends them at once.
        /// </summary>
        private void CachingProcess()
        {
            // Start, e.g. because of offline mode switch (need to start caching again )
            while (!cancelCaching.IsCancellationRequested)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(monitorStoreId))
                    { // monitoring left on by a failed pass must be switched off before a new pass
                        monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);
                    }

                    while (!cancelCaching.IsCancellationRequested)
                    {
                        if (!cacheUpdateRequested)
                        {
                            // 1. Load cache to access last valid addresses
                            // As this is called from several threads, we want to avoid a double load
                            Log.TraceInfo("CachingProcess", "Loading Saved contacts");
                            LoadCacheFile();

                            ListsLoaded = true;
                        }

                        cacheUpdateRequested = false;

                        Log.TraceInfo("CachingProcess", "Waiting for Outlook to be ready");
                        // Polls once a second until Outlook reports ready or caching is cancelled.
                        while (!cancelCaching.IsCancellationRequested)
                        {
                            if (OutlookAccessProvider.IsOutlookReady())
                            {
                                break;
                            }
                            cancelCaching.Token.WaitHandle.WaitOne(1000);
                        }

                        // need to start listening as soon as the config is changed
                        monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);

                        // Monitoring is switched on before any enumeration, so folder changes that
                        // arrive during the pass still reach ItemAdd and ItemChange.
                        if (!config.UseGlobalAddressBook)
                        {
                            Log.TraceInfo("CachingProcess", "Skipping Global Address List, as it is disabled in the settings");
                        }
                        else
                        {
                            Log.TraceInfo("CachingProcess", "Waiting for Outlook Global Address List to be available");
                            IEnumerable<IpPbxGlobalAddressListEntry> globalAddressListEntries = null;
                            while (!cancelCaching.IsCancellationRequested)
                            {
                                // A null result means the list is not available yet, and the call
                                // is retried every second.
                                globalAddressListEntries = OutlookAccessProvider.GetGlobalAddressList(cancelCaching, galConfig.GlobalAddressListLimit);
                                if ( globalAddressListEntries != null )
                                {
                                    break;
                                }
                                cancelCaching.Token.WaitHandle.WaitOne(1000);
                            }

                            // The retry loop above only ends with null when caching was cancelled,
                            // and leaving the inner loop then also ends the outer loop.
                            if (globalAddressListEntries == null)
                            {
                                break;
                            }

                            foreach ( IpPbxGlobalAddressListEntry globalAddressListEntry in globalAddressListEntries )
                            {
                                if (cancelCaching.IsCancellationRequested )
                                {
                                    break;
                                }

                                AddOrReplaceGlobalContact(globalAddressListEntry);
                            }
                        }
                    
                        if (cancelCaching.IsCancellationRequested)
                        {
                            break;
                        }

                        Log.TraceInfo("CachingProcess", "Enumerating Outlook Contact folders");

                        // 3. We need to rebuild the cache from scratch
                        // So, we suppose all the items are obsolete and may not be worth to keep
                        OutlookAccessProvider.EnumerateContactsInFolders(
                            config.ContactFolders?.Values.Select(v => new OutlookFolderId(v.EntryId, v.StoreId)).ToList(), 
                            (cw, storeId) => ReplacePrivateContact(cw, storeId), 
                            cancelCaching.Token);

                        // 4. All the entries that are still not worth keeping, must be removed from the list (they have been deleted in the meantime)
                        foreach (string entryId in privateEntryList.Where(kvp => !kvp.Value.WorthKeeping).Select(kvp => kvp.Key).ToList())
                        {
                            ContactWrapper cw;

                            if (privateEntryList.TryRemove(entryId, out cw))
                            {
                                cw.MakeObsolete();
                            }
                        }

                        foreach (string entryId in globalEntryList.Where(kvp => !kvp.Value.WorthKeeping).Select(kvp => kvp.Key).ToList())
                        {
                            ContactWrapper cw;

                            if (globalEntryList.TryRemove(entryId, out cw))
                            {
                                cw.MakeObsolete();
                            }
                        }

                        // 5. Save list as a whole to disk (all worth-keeping flags are reset)
                        SaveCacheFile();                    

                        Log.TraceInfo("CachingProcess", "Pass finished. Will start another one if Outlook restarts.");

                        // 6. Wait until we need to restart caching
                        while ( !cancelCaching.IsCancellationRequested && OutlookAccessProvider.IsOutlookRunning() && !cacheUpdateRequested )
                        {
                            cancelCaching.Token.WaitHandle.WaitOne(1000);
                        }

                        // Monitoring is switched off at the end of each pass, and the next pass
                        // switches it on again with the current configuration.
                        if (!string.IsNullOrWhiteSpace(monitorStoreId))
                        { // must switch off monitoring (will be done later again if cache update is requested (but with different config)
                            monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);
                        }

                    }

                }
                catch (Exception ex)
                {
                    // Exceptions from any step of a pass land here and are logged. Monitoring left
                    // on is switched off at the start of the next outer iteration.
                    Log.TraceException(ex, true);

                    // A failed pass is retried after a short wait until caching is stopped.
                    cancelCaching.Token.WaitHandle.WaitOne(1000);
                }
            }
        }

        #endregion
    }
}

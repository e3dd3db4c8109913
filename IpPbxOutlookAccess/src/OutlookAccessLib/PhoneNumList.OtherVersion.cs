/*
 * Keeps an in-memory phone book of Outlook contacts and global address list entries, answers
 * caller-ID number lookups and name searches from it, and persists it to an XML file between
 * sessions. The constructor starts a background task that first reloads the saved XML file, then
 * waits for Outlook and refills both lists from the global address list and the configured contact
 * folders. Both dictionaries are keyed by the wrapper's EntryId and are read by lookup calls while
 * the task and Outlook folder events write to them. A replaced or pruned wrapper is always marked
 * obsolete, and each newly stored wrapper is offered to the search results cache so that cached
 * full-text results stay current. ChangeConfig only raises a flag, and the task picks it up
 * between passes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;

namespace OutlookAccessLib
{
  /// <summary>
  /// Implements both the lookup interface and the folder event sink, so the same instance is handed
  /// to the folder monitor and receives its ItemAdd and ItemChange calls.
  /// </summary>
  public sealed class PhoneNumList : IDisposable, IPhoneNumList, IPhoneNumListContactEvents
  {
    /// <summary>
    /// Set by the background task once the saved cache file has been applied, even when no file
    /// existed; until then full-text searches bypass and never feed the search results cache.
    /// </summary>
    public bool ListsLoaded { get; private set; }

    /// <summary>
    /// Contacts read from Outlook contact folders; FindEntry and the name searches always look here
    /// before the global list.
    /// </summary>
    private readonly ConcurrentDictionary<string, ContactWrapper> privateEntryList =
      new ConcurrentDictionary<string, ContactWrapper>();

    /// <summary>
    /// Entries taken from the Outlook global address list, replaced wholesale by EntryId on each
    /// pass.
    /// </summary>
    private readonly ConcurrentDictionary<string, ContactWrapper> globalEntryList =
      new ConcurrentDictionary<string, ContactWrapper>();

    /// <summary>
    /// Holds earlier full-text search results so a later search can reuse them instead of scanning
    /// both lists.
    /// </summary>
    private readonly SearchResultsCache searchResultsCache = new SearchResultsCache();

    /// <summary>
    /// Value returned by OutlookAccessProvider.SwitchFoldersMonitor; a non-empty value means folder
    /// events are hooked and must be switched off again before the next hook.
    /// </summary>
    private string monitorStoreId;


    /// <summary>
    /// Set once in the constructor before the caching task starts, because the task reads it for
    /// both loading and saving.
    /// </summary>
    private string cacheFilePath;

    private OutlookAddinOptions config;
    private GalOptions galConfig;
    /// <summary>
    /// Created by StartCaching and set back to null by StopCaching; CachingProcess reads it on
    /// every loop, so it must exist before the task runs.
    /// </summary>
    private CancellationTokenSource cancelCaching;
    private Task cachingTask;
    /// <summary>
    /// Set by ChangeConfig and cleared by the caching task; while set, the task skips reloading the
    /// file and ends its idle wait to start a new pass.
    /// </summary>
    private bool cacheUpdateRequested;

    /// <summary>
    /// Passed by reference to SwitchFoldersMonitor, which holds the Items collection whose events
    /// are hooked.
    /// </summary>
    private Items monitoredFolderItems;

    private static readonly SWConfigDataSharedLib.Tracing.STraceInfo Log =
      new SWConfigDataSharedLib.Tracing.STraceInfo(
        new System.Diagnostics.TraceSwitch("Outlook", "Outlook", "2"),
        typeof(PhoneNumList), true);

    /// <summary>
    /// The cache path is resolved before StartCaching so the background task never sees a null
    /// path.
    /// </summary>
    public PhoneNumList(OutlookAddinOptions config, GalOptions galConfig)
    {
      InitCacheFilePath();

      this.config = config;
      this.galConfig = galConfig;

      StartCaching();
    }

    public void Dispose()
    {
      StopCaching();

      if (cancelCaching != null)
        cancelCaching.Dispose();
    }

    /// <summary>
    /// A null argument keeps the current options; the new values take effect on the next pass of
    /// CachingProcess, which the flag below triggers without reloading the cache file.
    /// </summary>
    public void ChangeConfig(OutlookAddinOptions newConfig, GalOptions newGalConfig)
    {
      if (newConfig != null)
        config = newConfig;
      if (newGalConfig != null)
        galConfig = newGalConfig;

      cacheUpdateRequested = true;
    }

    /// <summary>
    /// Returns -1 when nothing matches, 0 as soon as any entry scores 0, and otherwise the smallest
    /// positive score below 100000 together with that entry's extract. Example: scores 5, 3 and 7
    /// give 3 and the extract of the second entry; scores of 100000 or more and negative scores are
    /// ignored.
    /// </summary>
    private static int TryFindEntryIn(
      ConcurrentDictionary<string, ContactWrapper> cd,
      string              phoneNum,
      bool                exactMatch,
      bool                searchInTrunk,
      out ContactWrapperExtract extract)
    {
      int result = -1;
      extract = null;

      if (cd == null)
        return result;

      // Sentinel upper bound, so only positive scores below it can be picked.
      var foundScore = 100000;

      foreach (var entry in cd)
      {
        if (entry.Value == null)
          continue;

        ContactWrapperExtract extractX;
        var score = entry.Value.FindNumber(phoneNum, exactMatch, searchInTrunk, out extractX);
        // A zero score ends the scan at once; lower positive scores are kept as the best so far.
        if (score == 0)
        {
          extract = extractX;
          return 0;
        }

        // Ties keep the first entry seen, since the comparison is strict.
        if (score > 0 && score < foundScore)
        {
          extract = extractX;
          foundScore = score;
          result = foundScore;
        }
      }

      return result;
    }


    /// <summary>
    /// Tries up to four searches in fixed order: private without trunk, private with trunk, global
    /// without trunk, global with trunk, and returns true at the first score of 0 or more.
    /// Exceptions are logged and reported as no match.
    /// </summary>
    public bool FindEntry(string            phoneNum,
                          bool              exactMatch,
                          bool              bSearchInPrivateList,
                          bool              bSearchInGlobalList,
                          out ContactWrapperExtract extract)
    {
      Log.TraceInfo("PhoneNumList.FindEntry: <" + phoneNum + ">");

      extract = null;

      // With both flags false the private list is searched, so a caller never gets an empty search
      // by accident.
      if (bSearchInPrivateList == false &&
          bSearchInGlobalList == false)
      {
        bSearchInPrivateList = true;
      }

      try
      {
        if (bSearchInPrivateList)
        {
          // Search Entry in Private-PhoneNumList
          int score = TryFindEntryIn(privateEntryList, phoneNum, exactMatch, false, out extract);
          if (score >= 0)
            return true;

          // Search in normal Entrylist, ignoring trunk numbers
          score = TryFindEntryIn(privateEntryList, phoneNum, exactMatch, true, out extract);
          if (score >= 0)
            return true;

        }

        // if private List didnt find, search in global Phonebook
        if (bSearchInGlobalList)
        {
          // Search Entry in Global-PhoneNumList
          int score = TryFindEntryIn(globalEntryList, phoneNum, exactMatch, false, out extract);
          if (score >= 0)
            return true;
          // Search in normal Entrylist, ignoring trunk numbers
          score = TryFindEntryIn(globalEntryList, phoneNum, exactMatch, true, out extract);
          if (score >= 0)
            return true;
        }
      }
      catch (System.Exception ex)
      {
        Log.TraceException(ex, true);
      }

      Log.TraceInfo("PhoneNumList.FindEntry done");
      return false;
    }

    /// <summary>
    /// Ignores a contact that is null or lacks an EntryID. An existing wrapper with the same key is
    /// left untouched unless replaceExisting is set, in which case it is removed, marked obsolete
    /// and replaced; exceptions are logged and swallowed.
    /// </summary>
    public void AddPrivateContact(ContactItem contact, string storeId, bool replaceExisting = false)
    {
      if (contact?.EntryID == null)
      {
        Log.TraceError("Attempt to AddPrivateContact for null contact and/or contact.EntryID: " + contact?.LastName + ". Ignoring.");
      }
      else
      {
        try
        {
          // The wrapper is built first because its EntryId, not the Outlook EntryID, is the
          // dictionary key.
          var contactWrapper = new ContactWrapper(contact, storeId);

          if (privateEntryList.ContainsKey(contactWrapper.EntryId))
          {
            if (!replaceExisting)
            {
              // This shouldn't happen.
              Log.TraceInfo("PhoneNumList.AddPrivateContact: Contact already added / EntryId: " + contactWrapper.EntryId);
              return;
            }

            // If removal fails the old wrapper stays and the new one is dropped.
            ContactWrapper removedContactWrapper;
            if (!privateEntryList.TryRemove(contactWrapper.EntryId, out removedContactWrapper))
            {
              Log.TraceWarning("PhoneNumList.AddPrivateContact: Failed to remove existing Contact: EntryId: " + contactWrapper.EntryId);
              return;
            }
            removedContactWrapper.MakeObsolete();
            Log.TraceInfo("PhoneNumList.AddPrivateContact: Existing Item removed and marked Obsolete");
          }

          // The indexer stores the wrapper whether or not the key reappeared since the check.
          privateEntryList[contactWrapper.EntryId] = contactWrapper;
          // Lets cached full-text searches that this contact matches include it without a rescan.
          searchResultsCache.AddEntryToRelevantSearchResults(contactWrapper);
          Log.TraceInfo("PhoneNumList.AddPrivateContact: NewEntry: Name: " + contactWrapper.Name + ", EntryId: " + contactWrapper.EntryId + ", OutlookEntryId: " + contactWrapper.OutlookEntryId);
        }
        catch (System.Exception ex)
        {
          Log.TraceException(ex, true);
        }
      }
    }

    /// <summary>
    /// Used both for changed items and as the per-contact callback of folder enumeration, so a pass
    /// overwrites wrappers that were loaded from the cache file.
    /// </summary>
    public void ReplacePrivateContact(ContactItem contact, string storeId)
    {
      AddPrivateContact(contact, storeId, true);
    }

    /// <summary>
    /// Linear scan of the private list: when contactId is non-empty it must equal an EntryId,
    /// otherwise name must equal the Name with ordinal, case-sensitive comparison. On no match all
    /// out values are empty strings.
    /// </summary>
    public bool FindPrivateByIdOrName(string contactId, string name, out string displayName, out string outlookEntryId, out string storeId)
    {
      var entry = privateEntryList.FirstOrDefault(kvp =>
          (!string.IsNullOrEmpty(contactId) && contactId.Equals(kvp.Value.EntryId)) ||
          (string.IsNullOrEmpty(contactId) && name.Equals(kvp.Value.Name))
      );

      // FirstOrDefault on key-value pairs yields a default pair whose Value is null when nothing
      // matched.
      if (entry.Value != null)
      {
        displayName = entry.Value.Name;
        outlookEntryId = entry.Value.OutlookEntryId;
        storeId = entry.Value.StoreId;
        return true;
      }

      displayName = string.Empty;
      outlookEntryId = string.Empty;
      storeId = string.Empty;
      return false;
    }

    /// <summary>
    /// Returns false only for a null entry or one lacking Name or EntryId; it returns true when the
    /// entry was stored and also when an old entry could not be removed and was kept.
    /// </summary>
    public bool AddOrReplaceGlobalContact(IpPbxGlobalAddressListEntry entry)
    {
      if (entry == null)
        return false;

      if (string.IsNullOrEmpty(entry.Name))
      {
        Log.TraceError("AddOrReplaceGlobalContact: Received GalEntry has empty Name. Ignoring...");
        return false;
      }

      if (string.IsNullOrEmpty(entry.EntryId))
      {
        Log.TraceError("AddOrReplaceGlobalContact: Received GalEntry " + entry.Name + " has empty ID. Ignoring...");
        return false;
      }

      var contactWrapper = new ContactWrapper(entry);

      if (globalEntryList.ContainsKey(contactWrapper.EntryId))
      {
        ContactWrapper removedContactWrapper;
        if (globalEntryList.TryRemove(contactWrapper.EntryId, out removedContactWrapper))
        {
          removedContactWrapper.MakeObsolete();
          Log.TraceInfo("AddOrReplaceGlobalContact: Existing Item removed and marked Obsolete");
        }
        else
        {
          // Could not remove, so keep the old one to avoid weird behavior.
          Log.TraceWarning("AddOrReplaceGlobalContact: Failed to remove existing Global Contact: EntryId: " + contactWrapper.EntryId);
          return true;
        }

      }

      globalEntryList[contactWrapper.EntryId] = contactWrapper;
      searchResultsCache.AddEntryToRelevantSearchResults(contactWrapper);
      Log.TraceInfo("AddOrReplaceGlobalContact: NewEntry: Name: " + contactWrapper.Name + ", EntryId: " + contactWrapper.EntryId + ", OutlookEntryId: " + contactWrapper.OutlookEntryId);
      return true;
    }

    /// <summary>
    /// Unlike the private variant, an id is looked up by key directly, and only an empty id falls
    /// back to a scan by exact Name.
    /// </summary>
    public bool FindGlobalByIdOrName(string contactId, string name, out string displayName, out string outlookEntryId, out string storeId)
    {
      ContactWrapper entry;
      if (!string.IsNullOrEmpty(contactId))
      {
        globalEntryList.TryGetValue(contactId, out entry);
      }
      else
      {
        entry = globalEntryList.Values.FirstOrDefault(e => name.Equals(e.Name));
      }

      if (entry != null)
      {
        displayName = entry.Name;
        outlookEntryId = entry.OutlookEntryId;
        storeId = entry.StoreId;
        return true;
      }

      displayName = string.Empty;
      outlookEntryId = string.Empty;
      storeId = string.Empty;
      return false;
    }

    /// <summary>
    /// Returns a wrapper only when it exists in the chosen list and has at least one non-empty
    /// number; otherwise null, also for an empty id.
    /// </summary>
    public ContactWrapper GetById(string contactId, bool isPrivate)
    {
      if (string.IsNullOrEmpty(contactId)) return null;

      if (isPrivate)
      {
        ContactWrapper cw;
        if (privateEntryList.TryGetValue(contactId, out cw) && cw.HasNonEmptyNumbers)
          return cw;
      }
      else
      {
        ContactWrapper cw;
        if (globalEntryList.TryGetValue(contactId, out cw) && cw.HasNonEmptyNumbers)
          return cw;
      }

      return null;
    }

    /// <summary>
    /// An empty or null substring returns every entry with numbers; otherwise an entry matches when
    /// its Name or Company contains the text, ignoring case under the current culture. Private
    /// entries come before global ones. The query is deferred, so it reads the dictionaries as they
    /// are when the caller enumerates it.
    /// </summary>
    public IEnumerable<ContactWrapper> GetManyByName(string searchSubstring)
    {
      if (string.IsNullOrEmpty(searchSubstring))
      {
        var privates = privateEntryList.Where(cw => cw.Value != null && cw.Value.HasNonEmptyNumbers).Select(cw => cw.Value);
        var globals = globalEntryList.Where(cw => cw.Value != null && cw.Value.HasNonEmptyNumbers).Select(cw => cw.Value);
        return privates.Concat(globals);
      }

      var privatesSubset = privateEntryList.Where(cw => cw.Value != null && cw.Value.HasNonEmptyNumbers &&
                                                (!string.IsNullOrEmpty(cw.Value.Name) && cw.Value.Name.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0
                                                 || !string.IsNullOrEmpty(cw.Value.Company) && cw.Value.Company.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                    ).Select(cw => cw.Value);

      var globalsSubset = globalEntryList.Where(cw => cw.Value != null && cw.Value.HasNonEmptyNumbers &&
                                                (!string.IsNullOrEmpty(cw.Value.Name) && cw.Value.Name.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0
                                                 || !string.IsNullOrEmpty(cw.Value.Company) && cw.Value.Company.IndexOf(searchSubstring, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                    ).Select(cw => cw.Value);

      return privatesSubset.Concat(globalsSubset);
    }

    /// <param name="szSearchText">Text to be searched.</param>
    public bool FulltextSearchInContacts(string szSearchText, Dictionary<string, NamedNumberWithDescription> results)
    {
      // Adds matches to the caller's dictionary and returns true when it holds any entry
      // afterwards. A usable cached result is searched alone; otherwise both full lists are
      // scanned.
      if (results == null)
      {
        Log.TraceError("FulltextSearchInContacts: Wrong parameter: null results");
        return false;
      }

      Log.TraceInfo("FulltextSearchInContacts: Looking for <" + szSearchText + ">");

      var foundInCache = false;
      var foundSubset = false;
      SearchResultsCacheItem searchResult;

      // The cache is consulted only after the saved lists are loaded, and a hit also needs a
      // non-null result.
      if (ListsLoaded && searchResultsCache.FindSearchResult(szSearchText, out searchResult, out foundSubset) && searchResult != null)
      {
        Log.TraceInfo($"FulltextSearchInContacts: Found match in SearchResultsCache, FoundSubSet: {foundSubset}");
        foundInCache = true;
        // foundSubset is passed through so SaveMatchingResults can store the narrower search as
        // its own cache entry.
        foreach (var cw in searchResult.Contacts.Values)
        {
          SaveMatchingResults(szSearchText, cw, foundSubset, true, results);
        }

        Log.TraceInfo($"FulltextSearchInContacts: Matches in Search Cache: {searchResult.Contacts.Count}");
      }

      if (!foundInCache)
      {
        Log.TraceInfo($"FulltextSearchInContacts: No match in SearchResultCache");

        Log.TraceInfo($"FulltextSearchInContacts: Searching in {privateEntryList.Count} Private Contacts");
        // On a miss, private contacts are scanned first, so for duplicate keys the private entry
        // wins.
        foreach (var cw in privateEntryList)
        {
          SaveMatchingResults(szSearchText, cw.Value, foundSubset, false, results);
        }

        var sumPrivates = results.Count;
        Log.TraceInfo($"FulltextSearchInContacts: Matches in Private Contacts: {sumPrivates}");

        Log.TraceInfo($"FulltextSearchInContacts: Searching in {globalEntryList.Count} Global Contacts");
        foreach (var cw in globalEntryList)
        {
          SaveMatchingResults(szSearchText, cw.Value, foundSubset, false, results);
        }
        // Counts are differences of results.Count, so they only cover keys not already in the
        // dictionary.
        var sumGlobals = results.Count - sumPrivates;
        Log.TraceInfo($"FulltextSearchInContacts: Matches in Global Contacts: {sumGlobals}");
      }

      if (results.Count > 0)
      {
        Log.TraceInfo($"FulltextSearchInContacts: All matches: {results.Count}");
        return true;
      }

      Log.TraceInfo($"FulltextSearchInContacts: No match found");
      return false;
    }

    /// <summary>
    /// Copies the contact's name-and-number pairs that match the text into results, and records the
    /// contact in the search cache for this text when it came from a subset hit or from a full scan
    /// after the lists were loaded.
    /// </summary>
    private void SaveMatchingResults(string searchText, ContactWrapper cw, bool foundSubSet, bool foundInCache, Dictionary<string, NamedNumberWithDescription> results)
    {
      if (cw == null) return;

      // The second argument is passed as true to GetNumbersFromFragment.
      var nameOutlookEntryIds = cw.GetNumbersFromFragment(searchText, true);

      Log.TraceInfo($"SaveMatchingResults: GetNumbersFromFragment: Names Count: {nameOutlookEntryIds.Count}");

      // A contact with no matching numbers is neither added to results nor cached.
      if (nameOutlookEntryIds.Count < 1) return;

      foreach (var nne in nameOutlookEntryIds)
      {
        Log.TraceInfo("SaveMatchingResults: Name: " + nne.Name + ", Number: " + nne.Number + ", description: " + nne.Description);
        // Example: Name "Ann" with numbers "100" and "200" gives keys "Ann100" and "Ann200".
        var combinedName = nne.Name + nne.Number;    // Add Number to the Key to have different entries for one person with different numbers.
        // The first pair stored under a key wins; later duplicates are skipped.
        if (!results.ContainsKey(combinedName))
        {
          results[combinedName] = nne;
        }
      }

      // Both flags are plain bools, so the non-short-circuit operator gives the same result as a
      // logical and.
      if (foundInCache & foundSubSet)
      {
        Log.TraceInfo("SaveMatchingResults: Cache result (Type 1)");
        searchResultsCache.AddNewEntry(searchText, cw);
      }

      if (foundInCache == false && ListsLoaded)
      {
        Log.TraceInfo("SaveMatchingResults: Cache result (Type 2)");
        searchResultsCache.AddNewEntry(searchText, cw);
      }
    }

    /// <summary>
    /// Builds the path as the user temp folder, then the OEM name subfolder, then the file name.
    /// The OEM name comes from the OEMName setting in the application config; a missing section or
    /// setting falls back to the default name.
    /// </summary>
    private void InitCacheFilePath()
    {
      string sectionName = "applicationSettings/SWConfigDataSharedLib.Properties.Settings";
      var section = ConfigurationManager.GetSection(sectionName) as ClientSettingsSection;
      string appName = section?.Settings?.Get("OEMName")?.Value?.ValueXml?.InnerText ?? "Velvodex";
      Log.TraceInfo($"OEMName: {appName} (Extracted settings from the '{sectionName}' section (of type '{section?.GetType()}') of {AppDomain.CurrentDomain.SetupInformation.ConfigurationFile})");
      cacheFilePath = Path.Combine(Path.GetTempPath(), appName, "IpPbxOutlookAccess.Cache.xml");
    }

    /// <summary>
    /// A missing file is not an error; any read or parse failure is logged and leaves the lists as
    /// they were, possibly partly filled.
    /// </summary>
    private void LoadCacheFile()
    {
      Log.TraceInfo("LoadCacheFile: Contact cache file: '" + cacheFilePath + "'");

      try
      {
        if (!File.Exists(cacheFilePath))
        {
          Log.TraceWarning("LoadCacheFile: The contact cache file does not exist");
          return;
        }

        Log.TraceVerbose("LoadCacheFile: Opening contact cache file");
        List<ContactWrapper> contactWrappersList;
        // FileMode.Open fails if the file disappears after the existence check, which lands in the
        // catch below.
        using (FileStream fsIn = new FileStream(cacheFilePath, FileMode.Open))
        {
          Log.TraceVerbose("LoadCacheFile: Deserializing contact cache file");
          contactWrappersList = (List<ContactWrapper>)new XmlSerializer(typeof(List<ContactWrapper>)).Deserialize(fsIn);
          Log.TraceVerbose("LoadCacheFile: Deserialization completed");
        }

        if (contactWrappersList != null && contactWrappersList.Count > 0)
        {
          Log.TraceVerbose("LoadCacheFile: Applying");

          foreach (var cw in contactWrappersList)
          {
            // Entries without an EntryId cannot be keyed and are skipped.
            if (string.IsNullOrEmpty(cw.EntryId)) continue;
            if (cw.IsGlobal)
            {
              // The indexer overwrites a wrapper already present under the same key.
              globalEntryList[cw.EntryId] = cw;
            }
            else
            {
              privateEntryList[cw.EntryId] = cw;
            }
            // Each loaded contact is also offered to the search cache so cached results include
            // it.
            searchResultsCache.AddEntryToRelevantSearchResults(cw);
          }

          Log.TraceVerbose("LoadCacheFile: Cache application complete");
        }
      }
      catch (System.Exception ex)
      {
        Log.TraceError("LoadCacheFile: Contact cache file could not be loaded");
        Log.TraceException(ex, true);
      }
    }

    /// <summary>
    /// Writes both lists as one List of ContactWrapper, private entries first; the wrapper's
    /// IsGlobal value decides the list on reload. Failures are only logged.
    /// </summary>
    private void SaveCacheFile()
    {
      Log.TraceInfo("SaveCacheFile: Cache file: '" + cacheFilePath + "'");

      try
      {
        Log.TraceVerbose("SaveCacheFile: Open contact cache file for writing");

        // The OEM subfolder under temp may not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(cacheFilePath));

        // FileMode.Create truncates an existing file, so the file always holds only the current
        // snapshot.
        using (FileStream fsOut = new FileStream(cacheFilePath, FileMode.Create))
        {
          Log.TraceInfo("SaveCacheFile: Serializing contact cache file");
          new XmlSerializer(typeof(List<ContactWrapper>)).Serialize(
            fsOut,
            privateEntryList.Values.Concat(globalEntryList.Values).ToList());

          Log.TraceInfo("SaveCacheFile: Serialization completed");
        }
      }
      catch (System.Exception ex)
      {
        Log.TraceError("SaveCacheFile: Cache file could not be saved");
        Log.TraceException(ex, true);
      }
    }

    /// <summary>
    /// Folder event handler; a non-contact item casts to null and AddPrivateContact then just logs
    /// it.
    /// </summary>
    public void ItemAdd(object item)
    {
      Log.TraceInfo("ItemEvent::ItemAdd called");
      var newItem = item as ContactItem;
      try
      {
        // An item already present is not replaced here, since AddPrivateContact runs without
        // replaceExisting.
        if (config.ReflectChangesOfDefaultFolder)
          AddPrivateContact(newItem, monitorStoreId);
        else
          Log.TraceInfo("Ignore new item, folder not configured");
      }
      catch (System.Exception ex)
      {
        Log.TraceException(ex, true);
      }
      finally
      {
        if (newItem != null)
        {
          // Releases the runtime-callable wrapper reference to the Outlook item even when adding
          // failed.
          Marshal.ReleaseComObject(newItem);
        }
      }
    }

    /// <summary>
    /// Same as ItemAdd but always replaces the stored wrapper, so edited numbers take effect.
    /// </summary>
    public void ItemChange(object item)
    {
      Log.TraceInfo("ItemEvent::ItemChange called");
      ContactItem newItem = item as ContactItem;
      try
      {
        if (config.ReflectChangesOfDefaultFolder)
          ReplacePrivateContact(newItem, monitorStoreId);
        else
          Log.TraceInfo("Ignore changed item, folder not configured");
      }
      catch (System.Exception ex)
      {
        Log.TraceException(ex, true);
      }
      finally
      {
        if (newItem != null)
        {
          Marshal.ReleaseComObject(newItem);
        }
      }
    }

    public void ItemRemove()
    {
      Log.TraceInfo("ItemEvent::ItemRemove called, doing exactly nothing as the removed item is not indicated");
      // since ItemRemove does not have any information about the item to remove, we can't do anything.
    }

    private void StartCaching()
    {
      // A second call while the task exists does nothing.
      if (cachingTask != null) return;
      cancelCaching = new CancellationTokenSource();

      cachingTask = Task.Run(() => CachingProcess());
    }

    /// <summary>
    /// Blocks until the background task has returned, then switches off folder events that are
    /// still hooked.
    /// </summary>
    private void StopCaching()
    {
      if (cachingTask != null)
      {
        cancelCaching.Cancel();
        // Waiting here keeps the task from touching the lists or files after disposal proceeds.
        cachingTask.Wait();
        cachingTask = null;
        cancelCaching?.Dispose();
      }
      cancelCaching = null;

      // Runs after the task has ended so the monitor switch does not race with the task's own
      // calls.
      if (!string.IsNullOrEmpty(monitorStoreId))
        monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);
    }

    /// <summary>
    /// Background loop: each inner pass optionally reloads the file, waits for Outlook, hooks
    /// folder events, reloads the global address list and the contact folders, prunes, saves, then
    /// idles until Outlook stops, a config change arrives or caching is cancelled. Waits poll in
    /// one-second steps on the cancel handle so cancellation ends them promptly.
    /// </summary>
    private void CachingProcess()
    {
      while (!cancelCaching.IsCancellationRequested)
      {
        try
        {
          // Folder events left hooked by a failed pass are unhooked before the next one.
          if (!string.IsNullOrEmpty(monitorStoreId))
            monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);

          while (!cancelCaching.IsCancellationRequested)
          {
            // The file is reloaded at the start and after every Outlook restart, but not when the
            // pass was triggered by ChangeConfig.
            if (!cacheUpdateRequested)
            {
              #region Load Cache File

              Log.TraceInfo("Contact Caching Process: Loading Saved contacts");

              LoadCacheFile();

              ListsLoaded = true;

              #endregion
            }

            // Cleared before the pass so a ChangeConfig call during the pass triggers one more
            // pass.
            cacheUpdateRequested = false;

            #region Wait for Outlook

            Log.TraceInfo("Contact Caching Process: Waiting for Outlook to be ready");

            while (!cancelCaching.IsCancellationRequested)
            {
              if (OutlookAccessProvider.IsOutlookReady())
                break;

              cancelCaching.Token.WaitHandle.WaitOne(1000);
            }

            // Hooks events for the folder once Outlook is ready.
            monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);

            #endregion

            #region Load Global Address List if Enabled

            // The setting is read fresh each pass, so a ChangeConfig can turn it on or off.
            if (!config.UseGlobalAddressBook)
            {
              Log.TraceInfo("Contact Caching Process: Skipping Global Address List, as it is disabled in the settings");
            }
            else
            {
              Log.TraceInfo("Contact Caching Process: Waiting for Outlook Global Address List to be available");

              IEnumerable<IpPbxGlobalAddressListEntry> globalAddressList = null;
              while (!cancelCaching.IsCancellationRequested)
              {
                // A null list means the address list is not yet available, so the call is retried
                // every second.
                globalAddressList = OutlookAccessProvider.GetGlobalAddressList(cancelCaching, galConfig.GlobalAddressListLimit);
                if (globalAddressList != null)
                  break;

                cancelCaching.Token.WaitHandle.WaitOne(1000);
              }

              // cancelCaching present
              if (globalAddressList == null)
                break;

              // Each entry replaces any existing one with the same EntryId.
              foreach (var entry in globalAddressList)
              {
                if (cancelCaching.IsCancellationRequested)
                  break;

                AddOrReplaceGlobalContact(entry);
              }
            }

            // Skips folder enumeration and saving when cancelled during the address list step.
            if (cancelCaching.IsCancellationRequested)
              break;

            #endregion

            #region Enumerate Contacts Folders

            Log.TraceInfo("Contact Caching Process: Enumerating Outlook Contact folders");

            // Folder ids come from the current config on every pass.
            var outlookFolderIds = config.ContactFolders?.Values.Select(v => new OutlookFolderId(v.EntryId, v.StoreId)).ToList();
            OutlookAccessProvider.EnumerateContactsInFolders(outlookFolderIds, ReplacePrivateContact, cancelCaching.Token);

            #endregion

            // Prune up non-existing contacts
            foreach (var pk in privateEntryList.Where(kvp => !kvp.Value.WorthKeeping).Select(kvp => kvp.Key).ToList())
            {
              ContactWrapper removedContactWrapper;
              if (privateEntryList.TryRemove(pk, out removedContactWrapper)) removedContactWrapper.MakeObsolete();
            }

            foreach (var gk in globalEntryList.Where(kvp => !kvp.Value.WorthKeeping).Select(kvp => kvp.Key).ToList())
            {
              ContactWrapper removedContactWrapper;
              if (globalEntryList.TryRemove(gk, out removedContactWrapper)) removedContactWrapper.MakeObsolete();
            }

            // Saved only after pruning, so the file holds the entries that survived this pass.
            SaveCacheFile();

            Log.TraceInfo("Contact Caching Process: Pass finished. Will start another one if Outlook restarts.");

            // Idles until cancellation, Outlook no longer running, or a pending config change.
            while (!cancelCaching.IsCancellationRequested &&
                   OutlookAccessProvider.IsOutlookRunning() && !cacheUpdateRequested)
            {
              cancelCaching.Token.WaitHandle.WaitOne(1000);
            }

            // Switches off folder events before the next pass hooks them again.
            if (!string.IsNullOrEmpty(monitorStoreId))
              monitorStoreId = OutlookAccessProvider.SwitchFoldersMonitor(this, ref monitoredFolderItems);
          }
        }
        catch (System.Exception ex)
        {
          Log.TraceException(ex, true);

          // A failed pass is retried after a short wait until caching is stopped.
          cancelCaching.Token.WaitHandle.WaitOne(1000);
        }
      }
    }
  }
}

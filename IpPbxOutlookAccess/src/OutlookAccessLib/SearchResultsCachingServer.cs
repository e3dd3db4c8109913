/*
 * Caches contact search results by lowercased search term, so that a later search can start from
 * the contacts found for an earlier term. The cache maps each term to an item holding contacts
 * keyed by entry id and the time of its last hit. AddNewEntry creates or extends items and evicts
 * when the cache is full, AddEntryToRelevantSearchResults pushes a contact into every cached term
 * it matches, and FindSearchResult picks the closest cached term, pruning obsolete contacts as it
 * goes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace OutlookAccessLib
{
    public class SearchResultsCache
    {
        /// <summary>
        /// A cached key qualifies when it occurs inside the search term, and the longest such key
        /// wins: for "mueller" with keys "mue" (difference 4) and "muell" (difference 2), "muell"
        /// is returned with isPartialMatch true.
        /// </summary>
        public bool FindSearchResult(string searchTerm, out SearchResultsCacheItem cacheItemFound, out bool isPartialMatch)
        {
            cacheItemFound = null;
            isPartialMatch = true;

            if (string.IsNullOrEmpty(searchTerm))
                return false;

            // Starts far above any realistic length difference, so the first qualifying key always
            // replaces it.
            var besteDifferenzLänge = 100000;
            searchTerm = searchTerm.ToLower(System.Globalization.CultureInfo.CurrentCulture);

            foreach (var keyvaluePair in cachedSearchResults)
            {
                if (searchTerm.IndexOf(keyvaluePair.Key, StringComparison.CurrentCulture) < 0)
                    continue;

                var cacheItem = keyvaluePair.Value;

                // Pruning happens here as a side effect of lookup; items left empty are skipped
                // and later evicted first.
                cacheItem.RemoveObsolete();

                if (cacheItem.Contacts.Count < 1)
                    continue;

                var lzDifferenz = searchTerm.Length - keyvaluePair.Key.Length;

                // A zero difference means the key equals the whole term, so the search ends with
                // an exact match.
                if (lzDifferenz == 0)
                {
                    cacheItemFound = cacheItem;
                    isPartialMatch = false;
                    break;
                }
                else if (lzDifferenz < besteDifferenzLänge)
                {
                    cacheItemFound = cacheItem;
                    besteDifferenzLänge = lzDifferenz;
                }
            }


            if (cacheItemFound != null)
            {
                // Refreshing the hit time keeps this item away from least-recently-hit eviction in
                // AddNewEntry.
                cacheItemFound.LastHitUtc = DateTime.UtcNow;
                return true;
            }

            return false;
        }

        private const int SEARCH_RESULTS_CACHE_MAX = 512;

        public void AddNewEntry(string searchTerm, ContactWrapper contact)
        {
            if (string.IsNullOrEmpty(searchTerm) || contact == null || contact.IsObsolete)
                return;

            searchTerm = searchTerm.ToLower(System.Globalization.CultureInfo.CurrentCulture);

            // A known term takes the contact in place, keyed by EntryId so the same contact is
            // replaced rather than duplicated.
            if (cachedSearchResults.TryGetValue(searchTerm, out var cacheItem))
            {
                cacheItem.Contacts[contact.EntryId] = contact;
                return;
            }

            // Makes room below 512 items, evicting an empty item first and otherwise the least
            // recently hit one; a failed TryRemove ends the loop, and the new item is still added.
            while (cachedSearchResults.Count >= SEARCH_RESULTS_CACHE_MAX)
            {
                var emptyEntry = cachedSearchResults.FirstOrDefault(kvp => kvp.Value.Contacts.Count < 1);
                // FirstOrDefault returns the default pair, with a null key, when no empty item
                // exists.
                if (!emptyEntry.Equals(default(KeyValuePair<string, SearchResultsCacheItem>)))
                {
                    if (!cachedSearchResults.TryRemove(emptyEntry.Key, out var _))
                        break;
                    continue;
                }

                // Aggregate keeps whichever pair has the earlier LastHitUtc; the cache holds at
                // least 512 items here, so it is never empty.
                var entry = cachedSearchResults.Aggregate((kvpA, kvpB) => kvpA.Value.LastHitUtc < kvpB.Value.LastHitUtc ? kvpA : kvpB);
                if (!cachedSearchResults.TryRemove(entry.Key, out var _))
                    break;
            }

            cacheItem = new SearchResultsCacheItem(searchTerm);
            cacheItem.Contacts[contact.EntryId] = contact;
            cachedSearchResults[searchTerm] = cacheItem;
        }

        public void AddEntryToRelevantSearchResults(ContactWrapper contact)
        {
            if (contact == null || contact.IsObsolete)
                return;

            foreach (var searchString_searchResult in cachedSearchResults)
            {
                if (contact.FindFragment(searchString_searchResult.Key))
                {
                    searchString_searchResult.Value.Contacts[contact.EntryId] = contact;
                }
            }
        }

        private readonly ConcurrentDictionary<string, SearchResultsCacheItem> cachedSearchResults = new ConcurrentDictionary<string, SearchResultsCacheItem>();
    }

    public class SearchResultsCacheItem
    {
        public string SearchString { get; }

        public ConcurrentDictionary<string, ContactWrapper> Contacts { get; }

        public DateTime LastHitUtc { get; set; }

        public SearchResultsCacheItem(string searchTerm)
        {
            // A null term becomes an empty string.
            SearchString = searchTerm == null ? string.Empty : searchTerm.ToLower(System.Globalization.CultureInfo.CurrentCulture);

            Contacts = new ConcurrentDictionary<string, ContactWrapper>();
            LastHitUtc = DateTime.UtcNow;
        }


        public void RemoveObsolete()
        {
            // Keys are copied into a list first, so removal does not run during the query over
            // Contacts.
            foreach (var key in Contacts.Where(kvp => kvp.Value.IsObsolete).Select(kvp => kvp.Key).ToList())
            {
                Contacts.TryRemove(key, out var _);
            }
        }

    }
}

/*
 * One LINQ to SQL context, made on first use, serves every read and write of the users' client
 * lists, and every call takes the same lock before touching it. Reads use FirstOrDefault on the
 * list tables, and the LoadWith options make a returned list arrive with its child entries;
 * LoadData can prefetch all tables at once. Insert* only queue new lists in the context, and
 * nothing reaches the database until SubmitChanges, which also writes changes made to lists
 * already returned. Dispose drops the context and the next call builds a fresh one, so inserts
 * queued but not yet submitted are lost then.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using LanvaNex.Config;
using LanvaNex.Datamanager.ClientUserData;

namespace LanvaNex.Datamanager
{
    // The list part of DMBlob that BlobHandler calls: one shared LINQ to SQL context holds the
    // users' client profile lists; Get* read a user's list by name (with its entries), Insert*
    // queue a new list, SubmitChanges writes everything queued or changed.
    public partial class DMBlob : IDisposable
    {
        /// <summary>
        /// Serializes all use of m_Context, because a DataContext is not safe for concurrent use;
        /// it also guards the lazy creation and the disposal of the context.
        /// </summary>
        private readonly object m_Lock = new object();
        private readonly string m_ConnectionString;
        /// <summary>
        /// Null until the first Context access and again after Dispose; the context tracks every
        /// entity it has returned or queued, which is how SubmitChanges finds what to write.
        /// </summary>
        private ClientUserDataContext m_Context;

        /// <summary>The lists are read from the database at connectionString.</summary>
        public DMBlob(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// Returns the same instance until Dispose; callers must already hold m_Lock, since the
        /// null check and the assignment are not atomic.
        /// </summary>
        private ClientUserDataContext Context
        {
            get
            {
                if (m_Context == null)
                {
                    // A null connection string from the constructor falls back to the configured
                    // database connection.
                    m_Context = new ClientUserDataContext(m_ConnectionString ?? DBConfig.getDBConnectionString());
                    // LINQ to SQL rejects a change to LoadOptions once the context has run a
                    // query, so the options are assigned here, before any query. Each LoadWith
                    // makes a query for a list also fetch its child rows, e.g. a LineKeyList comes
                    // with its LineKeyListEntries.
                    var options = new DataLoadOptions();
                    options.LoadWith<LineKeyList>(l => l.LineKeyListEntries);
                    options.LoadWith<HotKeyList>(l => l.HotKeyListEntries);
                    options.LoadWith<UrlKeyList>(l => l.UrlKeyListEntries);
                    options.LoadWith<PhoneSetting>(l => l.PhoneSettingProgKeys);
                    options.LoadWith<NumberHistoryList>(l => l.NumberHistoryListEntries);
                    options.LoadWith<RingingSoundSettingList>(l => l.RingingSoundSettings);
                    options.LoadWith<SpecialRelationList>(l => l.SpecialRelations);
                    options.LoadWith<TabList>(l => l.Tabs);
                    options.LoadWith<CallbackOnBusyList>(l => l.CallbackOnBusyItems);
                    options.LoadWith<ClientUserDataList>(l => l.ClientUserDataListEntries);
                    m_Context.LoadOptions = options;
                }
                return m_Context;
            }
        }

        /// <summary>Reads every user's lists at once, so later Get* calls find them loaded.</summary>
        public void LoadData()
        {
            // Each ToList runs one query and discards the result list, but the entities stay
            // tracked by the context.
            lock (m_Lock)
            {
                Context.LineKeyLists.ToList();
                Context.HotKeyLists.ToList();
                Context.UrlKeyLists.ToList();
                Context.PhoneSettings.ToList();
                Context.NumberHistoryLists.ToList();
                Context.RingingSoundSettingLists.ToList();
                Context.SpecialRelationLists.ToList();
                Context.TabLists.ToList();
                Context.CallbackOnBusyLists.ToList();
                Context.ClientUserDataLists.ToList();
                Context.ClientUserDataKeys.ToList();
            }
        }

        public LineKeyList GetLineKeyList(int userID, string name)
        {
            // Null when the user has no list of that name; with several matches the query has no
            // ordering, so the row the database returns first is taken. The same holds for the
            // other getters by name below.
            lock (m_Lock) return Context.LineKeyLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        public HotKeyList GetHotKeyList(int userID, string name)
        {
            lock (m_Lock) return Context.HotKeyLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        public UrlKeyList GetUrlKeyList(int userID, string name)
        {
            lock (m_Lock) return Context.UrlKeyLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        /// <summary>The user's phone settings by phone type; null when there are none.</summary>
        public Dictionary<string, PhoneSetting> GetPhoneSetting(int userID)
        {
            lock (m_Lock)
            {
                // Returns null rather than an empty dictionary when the user has no settings, so
                // callers must check for null.
                List<PhoneSetting> settings = Context.PhoneSettings.Where(p => p.UserID == userID).ToList();
                if (settings.Count == 0) return null;
                var result = new Dictionary<string, PhoneSetting>();
                foreach (PhoneSetting setting in settings)
                    result[setting.PhoneType ?? string.Empty] = setting;
                return result;
            }
        }

        public NumberHistoryList GetNumberHistoryList(int userID, string name)
        {
            lock (m_Lock) return Context.NumberHistoryLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        public RingingSoundSettingList GetRingingSoundList(int userID, string name)
        {
            lock (m_Lock) return Context.RingingSoundSettingLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        public SpecialRelationList GetSpecialRelationList(int userID, string name)
        {
            lock (m_Lock) return Context.SpecialRelationLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        public TabList GetTabList(int userID, string name)
        {
            lock (m_Lock) return Context.TabLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        public CallbackOnBusyList GetCallbackRequestList(int userID, string name)
        {
            lock (m_Lock) return Context.CallbackOnBusyLists.FirstOrDefault(l => l.UserID == userID && l.Name == name);
        }

        /// <summary>The user's list of generic client settings (the first one stored).</summary>
        public ClientUserDataList GetGenericMainList(int userID)
        {
            // Ordering by ClientUserDataListID makes the choice repeatable: if the user has lists
            // with IDs 7 and 3, the one with ID 3 is returned.
            lock (m_Lock) return Context.ClientUserDataLists.Where(l => l.UserID == userID).OrderBy(l => l.ClientUserDataListID).FirstOrDefault();
        }

        /// <summary>
        /// Each Insert* only adds the object to the context's pending inserts; database errors such
        /// as constraint violations appear only at SubmitChanges.
        /// </summary>
        public void InsertLineKeyList(LineKeyList list) { lock (m_Lock) Context.LineKeyLists.InsertOnSubmit(list); }
        public void InsertHotKeyList(HotKeyList list) { lock (m_Lock) Context.HotKeyLists.InsertOnSubmit(list); }
        public void InsertUrlKeyList(UrlKeyList list) { lock (m_Lock) Context.UrlKeyLists.InsertOnSubmit(list); }
        public void InsertPhoneSetting(PhoneSetting setting) { lock (m_Lock) Context.PhoneSettings.InsertOnSubmit(setting); }
        public void InsertRedicrectionHistoryList(NumberHistoryList list) { lock (m_Lock) Context.NumberHistoryLists.InsertOnSubmit(list); }
        public void InsertRingingSoundSettingList(RingingSoundSettingList list) { lock (m_Lock) Context.RingingSoundSettingLists.InsertOnSubmit(list); }
        public void InsertSpecialRelationList(SpecialRelationList list) { lock (m_Lock) Context.SpecialRelationLists.InsertOnSubmit(list); }
        public void InsertTabList(TabList list) { lock (m_Lock) Context.TabLists.InsertOnSubmit(list); }
        public void InsertCallbackOnBusyList(CallbackOnBusyList list) { lock (m_Lock) Context.CallbackOnBusyLists.InsertOnSubmit(list); }
        public void InsertGenericList(ClientUserDataList list) { lock (m_Lock) Context.ClientUserDataLists.InsertOnSubmit(list); }

        /// <summary>Writes every queued insert and every change of the loaded lists.</summary>
        public void SubmitChanges()
        {
            // A database error while writing is thrown to the caller.
            lock (m_Lock) Context.SubmitChanges();
        }

        public void Dispose()
        {
            lock (m_Lock)
            {
                // The field is reset so that a later call builds a new context rather than using
                // the disposed one; a second Dispose does nothing.
                if (m_Context != null)
                {
                    m_Context.Dispose();
                    m_Context = null;
                }
            }
        }
    }
}

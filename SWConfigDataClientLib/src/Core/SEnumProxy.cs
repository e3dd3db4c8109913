// The product's client library (SWConfigDataClientLib), missing from the repository: the enumeration
// proxies hold the entries a filter fetched from the store and send them back on Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataClientLib
{
    /// <summary>
    /// An enumeration proxy of the contract <typeparamref name="TContract"/>: its PrimaryCollection
    /// holds the entries the last filter fetched (transport entries <typeparamref name="T"/> of the
    /// transport enumeration <typeparamref name="TEnum"/>), with a cursor over them.
    /// </summary>
    public abstract class SEnumProxy<TContract, TEnum, T, TEntry, TCollection> : SProxyObject<TContract>, IEnumerable<TEntry>
        where TContract : class
        where TEnum : new()
        where T : class, new()
        where TEntry : SEnumEntry<T>
        where TCollection : SEntryCollection<TEntry>, new()
    {
        private readonly TCollection m_Collection = new TCollection();
        private readonly HashSet<int> m_KnownKeys = new HashSet<int>();
        private int m_Position = -1;

        protected SEnumProxy(LibManager libManager) : base(libManager)
        {
        }

        public TCollection PrimaryCollection
        {
            get { return m_Collection; }
        }

        /// <summary>An entry of this enumeration for a transport entry the store sent.</summary>
        protected abstract TEntry Wrap(T data);

        /// <summary>The primary key of a transport entry (0 while it is not stored).</summary>
        protected abstract int Key(T data);

        /// <summary>Sends the enumeration to the contract's updateEnum and returns the store's copy.</summary>
        protected abstract TEnum UpdateEnum(TEnum tEnum);

        /// <summary>Sends one entry to the contract's updateEntry and returns the store's copy.</summary>
        internal abstract T UpdateEntry(T data, bool validateAndSave);

        public bool MoveFirst()
        {
            m_Position = 0;
            return m_Collection.Count > 0;
        }

        public bool MoveNext()
        {
            m_Position++;
            return m_Position < m_Collection.Count;
        }

        public void Reset()
        {
            m_Position = -1;
        }

        public virtual TEntry GetCurrentObject()
        {
            if (m_Position < 0 || m_Position >= m_Collection.Count)
            {
                throw new SConfigDataException("No current object in " + GetType().Name);
            }
            return m_Collection[m_Position];
        }

        /// <summary>The number of entries the last filter fetched.</summary>
        public int Count()
        {
            return m_Collection.Count;
        }

        /// <summary>Drops the fetched entries.</summary>
        public void Clear()
        {
            m_Collection.Clear();
            m_Position = -1;
        }

        /// <summary>The entry with the primary key <paramref name="key"/>, or null.</summary>
        public TEntry GetObjectByPrimaryKey(int key)
        {
            return m_Collection.FirstOrDefault(e => Key(e.m_Data) == key);
        }

        private TEntry Own(T data)
        {
            TEntry entry = Wrap(data);
            entry.m_Owner = UpdateEntry;
            entry.m_Enum = this;
            return entry;
        }

        /// <summary>Fills the collection with the entries of a filter's result.</summary>
        protected void Load(TEnum tEnum)
        {
            List<T> entries = TransportFields.Entries<T>(tEnum).ToList();
            m_Collection.Load(entries.Select(Own));
            foreach (T data in entries)
            {
                m_KnownKeys.Add(Key(data));
            }
            m_Position = -1;
        }

        /// <summary>
        /// Sends the collection to the store: new entries are added, changed ones written, removed
        /// ones deleted. Each entry then holds the store's copy (new ones with their keys).
        /// </summary>
        public virtual void Update()
        {
            TEnum tEnum = TransportFields.Enum<TEnum, TEntry, T>(m_Collection);
            foreach (TEntry removed in m_Collection.m_Removed)
            {
                m_KnownKeys.Add(Key(removed.m_Data));
            }
            List<T> returned = TransportFields.Entries<T>(UpdateEnum(tEnum)).ToList();

            // Stored entries take the row with their key; the rows with keys not seen before are the
            // new entries, in the order they were added.
            HashSet<int> before = new HashSet<int>(m_KnownKeys);
            foreach (TEntry entry in m_Collection.Where(e => e.IsBound || Key(e.m_Data) != 0))
            {
                before.Add(Key(entry.m_Data));
            }
            Queue<T> added = new Queue<T>(returned.Where(r => !before.Contains(Key(r))));
            foreach (TEntry entry in m_Collection.ToList())
            {
                T data = entry.IsBound || Key(entry.m_Data) != 0
                    ? returned.FirstOrDefault(r => Key(r) == Key(entry.m_Data))
                    : (added.Count > 0 ? added.Dequeue() : null);
                if (data != null)
                {
                    entry.FromTransport(data);
                    entry.m_Owner = UpdateEntry;
                    entry.m_Enum = this;
                }
            }
            m_Collection.m_Removed.Clear();
            foreach (T data in returned)
            {
                m_KnownKeys.Add(Key(data));
            }
        }

        public IEnumerator<TEntry> GetEnumerator()
        {
            return m_Collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>An entry of an enumeration proxy, which writes it back on Update.</summary>
    public abstract class SEnumEntry<T> : SEntry<T> where T : class, new()
    {
        /// <summary>The proxy whose filter fetched this entry.</summary>
        internal Func<T, bool, T> m_Owner;

        /// <summary>That proxy.</summary>
        internal SProxyObject m_Enum;

        protected SEnumEntry()
        {
        }

        internal SEnumEntry(T data) : base(data)
        {
        }

        /// <summary>Writes this entry to the store (validated and saved when <paramref name="validateAndSave"/>).</summary>
        public void Update(bool validateAndSave)
        {
            if (m_Owner == null)
            {
                throw new SConfigDataException(GetType().Name + " was not fetched from the store");
            }
            FromTransport(m_Owner(ToTransport(), validateAndSave));
        }
    }
}

// The product's client library (SWConfigDataClientLib), missing from the repository: the entries and
// collections of the proxies, over RenviLix's transport types (RenviLix.Transport.*).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SWConfigDataClientLib
{
    /// <summary>
    /// An entry of a proxy: the transport entry the store sends, with the fields its callers use. A new
    /// entry has every field null (each m_X_Is_Null set) until a caller sets it.
    /// </summary>
    public abstract class SEntry<T> where T : class, new()
    {
        internal T m_Data;

        protected SEntry()
        {
            m_Data = new T();
            TransportFields.SetAllNull(m_Data);
        }

        internal SEntry(T data)
        {
            m_Data = data;
        }

        /// <summary>True once the entry stands for a stored row (the store bound it to its data row).</summary>
        internal bool IsBound
        {
            get { return TransportFields.RowId(m_Data) != Guid.Empty; }
        }

        /// <summary>The transport entry with the entry's collections written into it.</summary>
        internal virtual T ToTransport()
        {
            return m_Data;
        }

        /// <summary>Takes the store's copy of the entry (after an update).</summary>
        internal virtual void FromTransport(T data)
        {
            m_Data = data;
        }
    }

    /// <summary>
    /// Entries of a proxy or of an entry. Remove, RemoveAt and RemoveAll mark stored entries for
    /// deletion at the next update; Clear and RemoveFromLocalCollection only drop them here.
    /// </summary>
    public class SEntryCollection<TEntry> : IEnumerable<TEntry>
    {
        internal readonly List<TEntry> m_Items = new List<TEntry>();
        internal readonly List<TEntry> m_Removed = new List<TEntry>();

        public int Count
        {
            get { return m_Items.Count; }
        }

        public TEntry this[int index]
        {
            get { return m_Items[index]; }
        }

        public void Add(TEntry entry)
        {
            m_Items.Add(entry);
        }

        public void Remove(TEntry entry)
        {
            if (m_Items.Remove(entry))
            {
                m_Removed.Add(entry);
            }
        }

        public void RemoveAt(int index)
        {
            Remove(m_Items[index]);
        }

        public void RemoveAll()
        {
            m_Removed.AddRange(m_Items);
            m_Items.Clear();
        }

        public void Clear()
        {
            m_Items.Clear();
            m_Removed.Clear();
        }

        public void RemoveFromLocalCollection(TEntry entry)
        {
            m_Items.Remove(entry);
        }

        public IEnumerator<TEntry> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Replaces the entries with those the store sent.</summary>
        internal void Load(IEnumerable<TEntry> entries)
        {
            Clear();
            m_Items.AddRange(entries);
        }
    }

    /// <summary>
    /// The fields every transport type of RenviLix has in common: an entry's m_DataRowId and its
    /// m_X_Is_Null flags, an enumeration's array of entries and array of deleted entries.
    /// </summary>
    internal static class TransportFields
    {
        internal static void SetAllNull(object entry)
        {
            foreach (FieldInfo field in entry.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(bool) && field.Name.EndsWith("_Is_Null", StringComparison.Ordinal))
                {
                    field.SetValue(entry, true);
                }
            }
        }

        internal static Guid RowId(object entry)
        {
            FieldInfo field = entry.GetType().GetField("m_DataRowId");
            return field == null ? Guid.Empty : (Guid)field.GetValue(entry);
        }

        /// <summary>A <typeparamref name="TTarget"/> with the fields of the same name copied from <paramref name="source"/>.</summary>
        internal static TTarget Copy<TTarget>(object source) where TTarget : new()
        {
            TTarget target = new TTarget();
            foreach (FieldInfo field in typeof(TTarget).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                FieldInfo from = source.GetType().GetField(field.Name);
                if (from != null && from.FieldType == field.FieldType)
                {
                    field.SetValue(target, from.GetValue(source));
                }
            }
            return target;
        }

        /// <summary>Sets the foreign key <paramref name="name"/> of an entry not stored yet.</summary>
        internal static void SetForeignKey(object entry, string name, int value)
        {
            if (RowId(entry) != Guid.Empty)
            {
                return;
            }
            entry.GetType().GetField(name).SetValue(entry, value);
            FieldInfo isNull = entry.GetType().GetField(name + "_Is_Null");
            if (isNull != null)
            {
                isNull.SetValue(entry, false);
            }
        }

        private static FieldInfo ArrayField(Type enumType, bool deleted)
        {
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .First(f => f.FieldType.IsArray && f.Name.Contains("Deleted") == deleted);
        }

        /// <summary>The entries of a transport enumeration (none for a null one).</summary>
        internal static IEnumerable<T> Entries<T>(object tEnum)
        {
            if (tEnum == null)
            {
                return new T[0];
            }
            T[] entries = (T[])ArrayField(tEnum.GetType(), false).GetValue(tEnum);
            return entries ?? new T[0];
        }

        /// <summary>Fills <paramref name="collection"/> with the entries of a transport enumeration.</summary>
        internal static TCollection Load<TCollection, TEntry, T>(TCollection collection, object tEnum, Func<T, TEntry> wrap) where TCollection : SEntryCollection<TEntry>
        {
            collection.Load(Entries<T>(tEnum).Select(wrap));
            return collection;
        }

        /// <summary>A transport enumeration of the entries and the deleted stored entries.</summary>
        internal static TEnum Enum<TEnum, T>(IEnumerable<T> entries, IEnumerable<T> deleted) where TEnum : new()
        {
            TEnum tEnum = new TEnum();
            ArrayField(typeof(TEnum), false).SetValue(tEnum, entries.ToArray());
            ArrayField(typeof(TEnum), true).SetValue(tEnum, deleted.Where(e => RowId(e) != Guid.Empty).ToArray());
            return tEnum;
        }

        /// <summary>The transport enumeration of an entry's collection.</summary>
        internal static TEnum Enum<TEnum, TEntry, T>(SEntryCollection<TEntry> collection) where TEnum : new() where TEntry : SEntry<T> where T : class, new()
        {
            return Enum<TEnum, T>(collection.m_Items.Select(e => e.ToTransport()), collection.m_Removed.Select(e => e.ToTransport()));
        }

        /// <summary>
        /// The transport enumeration of an entry's collection, its new entries pointing at the entry
        /// (foreign key <paramref name="foreignKey"/> set to <paramref name="value"/>).
        /// </summary>
        internal static TEnum Enum<TEnum, TEntry, T>(SEntryCollection<TEntry> collection, string foreignKey, int value) where TEnum : new() where TEntry : SEntry<T> where T : class, new()
        {
            TEnum tEnum = Enum<TEnum, TEntry, T>(collection);
            foreach (T entry in Entries<T>(tEnum))
            {
                SetForeignKey(entry, foreignKey, value);
            }
            return tEnum;
        }
    }
}

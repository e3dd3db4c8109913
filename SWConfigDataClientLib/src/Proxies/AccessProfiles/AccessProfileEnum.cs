// The product's client library (SWConfigDataClientLib), missing from the repository: the access (call
// permission) profiles of the store over RenviLix's IAccessProfileEnum, written from the callers in ConfigurationTasks.
using RenviLix.Transport.AccessProfiles;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Data;

namespace SWConfigDataClientLib.Proxies.AccessProfiles
{
    /// <summary>The access profiles a filter fetched.</summary>
    public class AccessProfileEnum : SEnumProxy<IAccessProfileEnum, TAccessProfileEnum, TAccessProfileEnum.TAccessProfileEntry, AccessProfileEntry, SEntryCollection<AccessProfileEntry>>
    {
        /// <summary>
        /// The constructor is internal, so only code in this library
        /// (LibManager.GetAccessProfileEnum) creates this enumeration, always bound to that
        /// manager.
        /// </summary>
        internal AccessProfileEnum(LibManager libManager) : base(libManager)
        {
        }

        public void ExecuteAllFilter(OrderByList orderBy)
        {
            // Every profile is fetched in one request, ordered as orderBy says once it is
            // converted to its transport form, and the result is handed to Load.
            Load(Call(c => c.getEnum(OrderByList.ToTransport(orderBy))));
        }

        protected override AccessProfileEntry Wrap(TAccessProfileEnum.TAccessProfileEntry data)
        {
            return new AccessProfileEntry(data);
        }

        protected override int Key(TAccessProfileEnum.TAccessProfileEntry data)
        {
            // The profile ID is the key the base class is given for each entry.
            return data.m_ProfileID;
        }

        protected override TAccessProfileEnum UpdateEnum(TAccessProfileEnum tEnum)
        {
            // The lambda captures tEnum, so the ref write made by updateEnum lands in the same
            // variable that is returned.
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TAccessProfileEnum.TAccessProfileEntry UpdateEntry(TAccessProfileEnum.TAccessProfileEntry data, bool validateAndSave)
        {
            // This uses the same capture as UpdateEnum: data comes back with whatever the service
            // wrote into it through ref.
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>An access profile; its items (called party, allowed or denied) are written with it.</summary>
    public class AccessProfileEntry : SEnumEntry<TAccessProfileEnum.TAccessProfileEntry>
    {
        /// <summary>
        /// The collection is built on the first read of the items; null means the items were not
        /// read since construction or the last FromTransport.
        /// </summary>
        private SEntryCollection<AccessProfileItemEntry> m_Items;

        public AccessProfileEntry()
        {
        }

        internal AccessProfileEntry(TAccessProfileEnum.TAccessProfileEntry data) : base(data)
        {
        }

        public int ProfileID { get { return m_Data.m_ProfileID; } }
        /// <summary>
        /// Setting a value, even null, clears the null flag, so the field is then reported as set.
        /// </summary>
        public string Name { get { return m_Data.m_Name; } set { m_Data.m_Name = value; m_Data.m_Name_Is_Null = false; } }
        public string Description { get { return m_Data.m_Description; } set { m_Data.m_Description = value; m_Data.m_Description_Is_Null = false; } }

        public SEntryCollection<AccessProfileItemEntry> AccessProfileItemEntryCollection
        {
            // The first access builds the collection from the transport item enum and caches it;
            // later reads return the same collection, so edits to it persist until ToTransport.
            get { return m_Items ?? (m_Items = TransportFields.Load(new SEntryCollection<AccessProfileItemEntry>(), m_Data.m_TAccessProfileItemEnum, (TAccessProfileItemEnum.TAccessProfileItemEntry e) => new AccessProfileItemEntry(e))); }
        }

        internal override TAccessProfileEnum.TAccessProfileEntry ToTransport()
        {
            // Items are rewritten only if the collection was read; otherwise the transport's item
            // data goes back as it came. This profile's ID is passed along under the field name
            // m_ProfileID.
            if (m_Items != null)
            {
                m_Data.m_TAccessProfileItemEnum = TransportFields.Enum<TAccessProfileItemEnum, AccessProfileItemEntry, TAccessProfileItemEnum.TAccessProfileItemEntry>(m_Items, "m_ProfileID", m_Data.m_ProfileID);
            }
            return m_Data;
        }

        internal override void FromTransport(TAccessProfileEnum.TAccessProfileEntry data)
        {
            base.FromTransport(data);
            // The cached items are dropped, so the next read rebuilds them from the new data
            // instead of showing the old ones.
            m_Items = null;
        }
    }

    /// <summary>An item of an access profile: calls to CalledParty allowed or denied.</summary>
    public class AccessProfileItemEntry : SEntry<TAccessProfileItemEnum.TAccessProfileItemEntry>
    {
        public AccessProfileItemEntry()
        {
        }

        internal AccessProfileItemEntry(TAccessProfileItemEnum.TAccessProfileItemEntry data) : base(data)
        {
        }

        public string CalledParty { get { return m_Data.m_CalledParty; } set { m_Data.m_CalledParty = value; m_Data.m_CalledParty_Is_Null = false; } }
        public bool Deny { get { return m_Data.m_Deny; } set { m_Data.m_Deny = value; m_Data.m_Deny_Is_Null = false; } }
    }
}

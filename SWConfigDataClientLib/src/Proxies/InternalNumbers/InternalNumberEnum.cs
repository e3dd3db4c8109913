// The product's client library (SWConfigDataClientLib), missing from the repository: the internal
// numbers of the store over RenviLix's IInternalNumberEnum, written from the callers in DirectoryHelper.
using RenviLix.Transport.InternalNumbers;
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.InternalNumbers
{
    /// <summary>The internal numbers a filter fetched.</summary>
    public class InternalNumberEnum : SEnumProxy<IInternalNumberEnum, TInternalNumberEnum, TInternalNumberEnum.TInternalNumberEntry, InternalNumberEntry, SEntryCollection<InternalNumberEntry>>
    {
        /// <summary>
        /// Only code inside the library can create this proxy, and it always comes with the
        /// LibManager that the base class is given.
        /// </summary>
        internal InternalNumberEnum(LibManager libManager) : base(libManager)
        {
        }

        public void ExecuteIDFilter(int internalNumberID)
        {
            // Runs getEnumByID on the service through Call and gives the returned transport enum
            // to the base class's Load, so this filter yields at most the entries the service
            // returns for that one ID.
            Load(Call(c => c.getEnumByID(internalNumberID)));
        }

        protected override InternalNumberEntry Wrap(TInternalNumberEnum.TInternalNumberEntry data)
        {
            return new InternalNumberEntry(data);
        }

        protected override int Key(TInternalNumberEnum.TInternalNumberEntry data)
        {
            // Supplies m_InternalNumberID as the value the base class tells these entries apart
            // by.
            return data.m_InternalNumberID;
        }

        protected override TInternalNumberEnum UpdateEnum(TInternalNumberEnum tEnum)
        {
            // The lambda captures tEnum, so when the service call writes back through the ref
            // parameter it updates this local, and the return below passes on the service's
            // version rather than the one that was sent.
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TInternalNumberEnum.TInternalNumberEntry UpdateEntry(TInternalNumberEnum.TInternalNumberEntry data, bool validateAndSave)
        {
            // Same capture as in UpdateEnum: data is returned as the service rewrote it, and
            // validateAndSave is passed through unchanged.
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>An internal number; its public numbers are written with it.</summary>
    public class InternalNumberEntry : SEnumEntry<TInternalNumberEnum.TInternalNumberEntry>
    {
        /// <summary>
        /// Stays null until PublicNumberEntryCollection is first read; ToTransport and
        /// FromTransport both rely on null meaning the list was never built from the transport
        /// data.
        /// </summary>
        private SEntryCollection<PublicNumberEntry> m_PublicNumbers;

        internal InternalNumberEntry(TInternalNumberEnum.TInternalNumberEntry data) : base(data)
        {
        }

        public int InternalNumberID { get { return m_Data.m_InternalNumberID; } }
        /// <summary>
        /// Each setter also clears the field's _Is_Null flag; without that, a value that was set
        /// would still be marked null in the transport data.
        /// </summary>
        public string Number { get { return m_Data.m_Number; } set { m_Data.m_Number = value; m_Data.m_Number_Is_Null = false; } }

        /// <summary>The public numbers that reach this internal number.</summary>
        public SEntryCollection<PublicNumberEntry> PublicNumberEntryCollection
        {
            // Wraps each transport public number on the first read only, and later reads return
            // the same collection, so edits to it are kept until ToTransport writes them back.
            get { return m_PublicNumbers ?? (m_PublicNumbers = TransportFields.Load(new SEntryCollection<PublicNumberEntry>(), m_Data.m_TPublicNumberEnum, (TPublicNumberEnum.TPublicNumberEntry e) => new PublicNumberEntry(e))); }
        }

        internal override TInternalNumberEnum.TInternalNumberEntry ToTransport()
        {
            // An unread list is left as it came from the transport, so an entry whose public
            // numbers were never touched sends them back unchanged.
            if (m_PublicNumbers != null)
            {
                // Rebuilds the transport list from the wrapped entries and passes along this
                // entry's m_InternalNumberID under the field name m_InternalNumberID.
                m_Data.m_TPublicNumberEnum = TransportFields.Enum<TPublicNumberEnum, PublicNumberEntry, TPublicNumberEnum.TPublicNumberEntry>(m_PublicNumbers, "m_InternalNumberID", m_Data.m_InternalNumberID);
            }
            return m_Data;
        }

        internal override void FromTransport(TInternalNumberEnum.TInternalNumberEntry data)
        {
            base.FromTransport(data);
            // Drops the cached list so the next read wraps the new data; a stale list would
            // otherwise be written over the fresh data by the next ToTransport.
            m_PublicNumbers = null;
        }
    }

    /// <summary>A public number of an internal number.</summary>
    public class PublicNumberEntry : SEntry<TPublicNumberEnum.TPublicNumberEntry>
    {
        public PublicNumberEntry()
        {
        }

        internal PublicNumberEntry(TPublicNumberEnum.TPublicNumberEntry data) : base(data)
        {
        }

        /// <summary>
        /// Same null-flag pattern as InternalNumberEntry: setting Number or Hide marks that field
        /// as present.
        /// </summary>
        public string Number { get { return m_Data.m_Number; } set { m_Data.m_Number = value; m_Data.m_Number_Is_Null = false; } }
        public bool Hide { get { return m_Data.m_Hide; } set { m_Data.m_Hide = value; m_Data.m_Hide_Is_Null = false; } }
    }
}

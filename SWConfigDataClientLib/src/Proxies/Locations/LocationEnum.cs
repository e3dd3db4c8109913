// The product's client library (SWConfigDataClientLib), missing from the repository: the locations of
// the store over RenviLix's ILocationEnum, written from the callers in ConfigurationTasks and DirectoryHelper.
using System;
using System.Linq;
using RenviLix.Transport.Locations;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Data;

namespace SWConfigDataClientLib.Proxies.Locations
{
    /// <summary>The locations a filter fetched.</summary>
    public class LocationEnum : SEnumProxy<ILocationEnum, TLocationEnum, TLocationEnum.TLocationEntry, LocationEntry, LocationPrimaryCollection>
    {
        internal LocationEnum(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>The default location (the one new users get).</summary>
        public void ExecuteFilterDefaultLocation()
        {
            // Fetches through Call and gives the result to Load, as the other filters do; which
            // location counts as the default is decided by the service.
            Load(Call(c => c.getEnumByDefaultLocation()));
        }

        public void ExecuteAllFilter(OrderByList orderBy)
        {
            // The sort order is converted to its transport form before it is sent, and the service
            // applies it.
            Load(Call(c => c.getEnumAll(OrderByList.ToTransport(orderBy))));
        }

        /// <summary>
        /// The location a canonical number (+&lt;country code&gt;&lt;area code&gt;...) belongs to: the one
        /// with the longest country and area code the number starts with, or null.
        /// </summary>
        public LocationEntry GetLocationFromLocalCollectionByCanonicalNumber(string canonicalNumber)
        {
            // Searches only the locations already loaded, with no service call. Example: for
            // "+4930123", a location with 49/30 gives prefix "+4930" (length 4) and one with
            // 49/empty gives "+49" (length 2); both match, and 49/30 wins. Null codes concatenate
            // as empty, so a location with neither code matches every number that starts with "+"
            // but loses to any other match. Ties keep collection order because OrderByDescending
            // is stable. The comparison is ordinal, a null canonicalNumber throws, and no match
            // returns null.
            return PrimaryCollection
                .Where(l => canonicalNumber.StartsWith("+" + l.CountryCode + l.AreaCode, StringComparison.Ordinal))
                .OrderByDescending(l => (l.CountryCode + l.AreaCode).Length)
                .FirstOrDefault();
        }

        internal void SetAsDefaultLocation(TLocationEnum.TLocationEntry entry)
        {
            // The transport entry is sent as is; the caller passes ToTransport(), so edits to its
            // prefixes go with it.
            Call(c => c.setAsDefaultLocation(entry));
        }

        protected override LocationEntry Wrap(TLocationEnum.TLocationEntry data)
        {
            return new LocationEntry(data);
        }

        protected override int Key(TLocationEnum.TLocationEntry data)
        {
            // m_LocationID is the value the base class tells locations apart by.
            return data.m_LocationID;
        }

        protected override TLocationEnum UpdateEnum(TLocationEnum tEnum)
        {
            // The captured tEnum is updated through ref, so the version the service wrote back is
            // the one returned.
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TLocationEnum.TLocationEntry UpdateEntry(TLocationEnum.TLocationEntry data, bool validateAndSave)
        {
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>The locations of a LocationEnum.</summary>
    public class LocationPrimaryCollection : SEntryCollection<LocationEntry>
    {
    }

    /// <summary>A location, over RenviLix's TLocationEntry; its public access prefixes are written with it.</summary>
    public class LocationEntry : SEnumEntry<TLocationEnum.TLocationEntry>
    {
        /// <summary>
        /// Null until PublicAccessPrefixEntryCollection is first read; a null list means
        /// ToTransport leaves the transport prefixes as they were received.
        /// </summary>
        private SEntryCollection<PublicAccessPrefixEntry> m_Prefixes;

        public LocationEntry()
        {
        }

        internal LocationEntry(TLocationEnum.TLocationEntry data) : base(data)
        {
        }

        public int LocationID { get { return m_Data.m_LocationID; } }
        /// <summary>
        /// Like every setter here, it also clears the field's _Is_Null flag so the value counts as
        /// set.
        /// </summary>
        public string Name { get { return m_Data.m_Name; } set { m_Data.m_Name = value; m_Data.m_Name_Is_Null = false; } }
        public string AreaCode { get { return m_Data.m_AreaCode; } set { m_Data.m_AreaCode = value; m_Data.m_AreaCode_Is_Null = false; } }
        public string CountryCode { get { return m_Data.m_CountryCode; } set { m_Data.m_CountryCode = value; m_Data.m_CountryCode_Is_Null = false; } }
        public string DefaultPublicAccessPrefix { get { return m_Data.m_DefaultPublicAccessPrefix; } set { m_Data.m_DefaultPublicAccessPrefix = value; m_Data.m_DefaultPublicAccessPrefix_Is_Null = false; } }
        public string InternationalCallPrefix { get { return m_Data.m_InternationalCallPrefix; } set { m_Data.m_InternationalCallPrefix = value; m_Data.m_InternationalCallPrefix_Is_Null = false; } }
        public string LongDistCallPrefix { get { return m_Data.m_LongDistCallPrefix; } set { m_Data.m_LongDistCallPrefix = value; m_Data.m_LongDistCallPrefix_Is_Null = false; } }
        public string SystemTimeZoneID { get { return m_Data.m_SystemTimeZoneID; } set { m_Data.m_SystemTimeZoneID = value; m_Data.m_SystemTimeZoneID_Is_Null = false; } }

        /// <summary>The prefixes that reach the public network from this location.</summary>
        public SEntryCollection<PublicAccessPrefixEntry> PublicAccessPrefixEntryCollection
        {
            // Built once from the transport list and then reused, so edits made through it survive
            // until ToTransport.
            get { return m_Prefixes ?? (m_Prefixes = TransportFields.Load(new SEntryCollection<PublicAccessPrefixEntry>(), m_Data.m_TPublicAccessPrefixEnum, (TPublicAccessPrefixEnum.TPublicAccessPrefixEntry e) => new PublicAccessPrefixEntry(e))); }
        }

        /// <summary>Makes this (stored) location the default location.</summary>
        public void SetAsDefaultLocation()
        {
            // A location that has no m_Enum cannot reach the service and throws; otherwise m_Enum
            // is assumed to be a LocationEnum, and the current data, prefix edits included, is
            // what gets sent.
            if (m_Enum == null)
            {
                throw new SWConfigDataSharedLib.Exceptions.SConfigDataException("LocationEntry was not fetched from the store");
            }
            ((LocationEnum)m_Enum).SetAsDefaultLocation(ToTransport());
        }

        internal override TLocationEnum.TLocationEntry ToTransport()
        {
            if (m_Prefixes != null)
            {
                // Only a list that was built is written back, together with this location's
                // m_LocationID under the field name m_LocationID.
                m_Data.m_TPublicAccessPrefixEnum = TransportFields.Enum<TPublicAccessPrefixEnum, PublicAccessPrefixEntry, TPublicAccessPrefixEnum.TPublicAccessPrefixEntry>(m_Prefixes, "m_LocationID", m_Data.m_LocationID);
            }
            return m_Data;
        }

        internal override void FromTransport(TLocationEnum.TLocationEntry data)
        {
            base.FromTransport(data);
            // Clears the cached prefixes so the next read wraps the new transport data instead of
            // writing the old list over it.
            m_Prefixes = null;
        }
    }

    /// <summary>A public access prefix of a location.</summary>
    public class PublicAccessPrefixEntry : SEntry<TPublicAccessPrefixEnum.TPublicAccessPrefixEntry>
    {
        public PublicAccessPrefixEntry()
        {
        }

        internal PublicAccessPrefixEntry(TPublicAccessPrefixEnum.TPublicAccessPrefixEntry data) : base(data)
        {
        }

        public string Prefix { get { return m_Data.m_Prefix; } set { m_Data.m_Prefix = value; m_Data.m_Prefix_Is_Null = false; } }
    }
}

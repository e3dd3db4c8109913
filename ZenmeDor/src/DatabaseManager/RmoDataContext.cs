namespace ZenmeDor.DatabaseManager
{
    using System.Data;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    public class RmoDataContext : DataContext
    {
        /// <summary>
        /// One attribute-based mapping, built once and shared by every instance, is used by the two
        /// constructors that take no mapping source, so entity mapping comes from attributes on the
        /// entity classes.
        /// </summary>
        static MappingSource mappingSource = new AttributeMappingSource();

        public RmoDataContext(string connection)
                : base(connection, mappingSource)
        {
        }

        public RmoDataContext(IDbConnection connection)
                : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// The caller's mapping source replaces the shared one, so table and column mapping can
        /// come from another source.
        /// </summary>
        public RmoDataContext(string connection, MappingSource mappingSource)
                : base(connection, mappingSource)
        {
        }

        public RmoDataContext(IDbConnection connection, MappingSource mappingSource)
                : base(connection, mappingSource)
        {
        }

        public Table<ReplSubscriptionInfo> ReplSubscriptionInfos
        {
            get
            {
                // Each access returns the context's table; queries against it run only when
                // enumerated.
                return GetTable<ReplSubscriptionInfo>();
            }
        }

        public Table<ReplPublicationInfo> ReplPublicationInfos
        {
            get
            {
                return GetTable<ReplPublicationInfo>();
            }
        }
    }
}

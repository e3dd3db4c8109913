using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Linq;
using System.IO;
using System.Xml;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Effort.DataLoaders;
using Effort.Provider;

// Effort's in-memory databases are set up one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IpPbx.Web.Controller.Tests
{
    /// <summary>
    /// Points Entity Framework at Effort's in-memory database (the tests' stand-in for SQL Server):
    /// the connection string an adapter gets names one in-memory database, filled with the rows
    /// given to <see cref="New"/>; each test makes its own.
    /// </summary>
    public class InMemoryDatabase : DbConfiguration
    {
        static readonly ConcurrentDictionary<string, Rows> s_Databases = new ConcurrentDictionary<string, Rows>();

        static InMemoryDatabase()
        {
            // Effort adds its own provider when loaded; the handler after it puts ours in its place.
            EffortProviderConfiguration.RegisterProvider();
            DbConfiguration.Loaded += (sender, e) => e.AddDependencyResolver(
                new SingletonDependencyResolver<DbProviderServices>(new SqlServerTypeNames(), EffortProviderConfiguration.ProviderInvariantName), true);
            DbConfiguration.SetConfiguration(new InMemoryDatabase());
        }

        public InMemoryDatabase()
        {
            SetProviderFactory(EffortProviderConfiguration.ProviderInvariantName, EffortProviderFactory.Instance);
            SetDefaultConnectionFactory(new Factory());
        }

        private class Factory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                return Effort.DbConnectionFactory.CreatePersistent(nameOrConnectionString, s_Databases[nameOrConnectionString]);
            }
        }

        /// <summary>
        /// Effort's provider that also knows the SQL Server type name "int", which the maps name
        /// (HasColumnType); everything else is Effort's own.
        /// </summary>
        private class SqlServerTypeNames : DbProviderServices
        {
            static readonly DbProviderServices s_Effort = EffortProviderServices.Instance;

            protected override string GetDbProviderManifestToken(DbConnection connection)
            {
                return s_Effort.GetProviderManifestToken(connection);
            }

            protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            {
                return new Manifest(s_Effort.GetProviderManifest(manifestToken));
            }

            protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            {
                return s_Effort.CreateCommandDefinition(((Manifest)providerManifest).Effort, commandTree);
            }

            public override DbCommandDefinition CreateCommandDefinition(DbCommand prototype)
            {
                return s_Effort.CreateCommandDefinition(prototype);
            }
        }

        private class Manifest : DbXmlEnabledProviderManifest
        {
            public readonly DbProviderManifest Effort;

            public Manifest(DbProviderManifest effort)
                : base(Xml())
            {
                Effort = effort;
            }

            static XmlReader Xml()
            {
                using (var stream = typeof(EffortProviderServices).Assembly.GetManifestResourceStream("Effort.Provider.EffortProviderManifest.xml"))
                {
                    string xml = new StreamReader(stream).ReadToEnd()
                        .Replace("<Type Name=\"int32\" PrimitiveTypeKind=\"Int32\"/>", "<Type Name=\"int32\" PrimitiveTypeKind=\"Int32\"/><Type Name=\"int\" PrimitiveTypeKind=\"Int32\"/>");
                    return XmlReader.Create(new StringReader(xml));
                }
            }

            public override TypeUsage GetEdmType(TypeUsage storeType)
            {
                if (storeType.EdmType.Name == "int")
                {
                    return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Int32));
                }
                return Effort.GetEdmType(storeType);
            }

            public override TypeUsage GetStoreType(TypeUsage edmType)
            {
                return Effort.GetStoreType(edmType);
            }

            protected override XmlReader GetDbInformation(string informationType)
            {
                return null;
            }
        }

        internal static Rows Registered(string connectionString)
        {
            return s_Databases[connectionString];
        }

        /// <summary>A connection string naming a new database that starts with <paramref name="rows"/>.</summary>
        public static string New(Rows rows)
        {
            string connectionString = "Data Source=" + Guid.NewGuid().ToString("N");
            s_Databases[connectionString] = rows;
            rows.Argument = connectionString;
            Type context = typeof(MobileClientDataAdapter).Assembly.GetType("IpPbx.Web.Controller.Context.IPbxUserContext", true);
            using (var db = (DbContext)Activator.CreateInstance(context, connectionString))
            {
                // The product's context never creates tables (its initializer is null): lay them out
                // from its model.
                var tables = ((IObjectContextAdapter)db).ObjectContext.MetadataWorkspace.GetItemCollection(DataSpace.SSpace);
                EffortProviderServices.Instance.CreateDatabase(db.Database.Connection, null, (StoreItemCollection)tables);
            }
            return connectionString;
        }
    }

    /// <summary>Rows per table; a row is an object whose property names are column names.</summary>
    public class Rows : IDataLoader, ITableDataLoaderFactory
    {
        readonly Dictionary<string, List<object>> m_Tables = new Dictionary<string, List<object>>();

        public Rows Add(string table, params object[] rows)
        {
            if (!m_Tables.ContainsKey(table)) m_Tables[table] = new List<object>();
            m_Tables[table].AddRange(rows);
            return this;
        }

        public string Argument { get; set; }
        public ITableDataLoaderFactory CreateTableDataLoaderFactory() { return this; }
        public void Dispose() { }

        public ITableDataLoader CreateTableDataLoader(TableDescription table)
        {
            List<object> rows;
            // Effort makes its own loader from the type and Argument: the rows are the registered ones.
            InMemoryDatabase.Registered(Argument).m_Tables.TryGetValue(table.Name, out rows);
            return new Loader((rows ?? new List<object>()).Select(row => table.Columns.Select(c => Value(row, c)).ToArray()).ToList());
        }

        static object Value(object row, ColumnDescription column)
        {
            var property = row.GetType().GetProperty(column.Name);
            if (property != null) return property.GetValue(row);
            bool valueType = column.Type.IsValueType && Nullable.GetUnderlyingType(column.Type) == null;
            return valueType ? Activator.CreateInstance(column.Type) : null;
        }

        class Loader : ITableDataLoader
        {
            readonly List<object[]> m_Data;
            public Loader(List<object[]> data) { m_Data = data; }
            public IEnumerable<object[]> GetData() { return m_Data; }
        }
    }
}

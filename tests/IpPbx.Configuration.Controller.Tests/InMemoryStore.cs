/*
 * Lets Entity Framework 6 run the controller's mappings on Effort's in-memory database.
 * InMemoryProviderServices forwards every command, database and service request to Effort's
 * provider unchanged and only swaps the provider manifest for AliasManifest. That manifest maps
 * store type names to primitive kinds in both directions, so a column typed nvarchar or bit
 * resolves to String or Boolean, while types Entity Framework asks for are written back under
 * Effort's own lower-case names.
 */
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;
using Effort.Provider;

namespace IpPbx.Configuration.Controller.Tests
{
    /// <summary>
    /// Entity Framework provider services for the tests: Effort's in-memory database, with the
    /// store type names the maps give (int, nvarchar, bit, ...) taken as Effort's own types.
    /// App.config registers it for the invariant name "Effort.Provider".
    /// </summary>
    public sealed class InMemoryProviderServices : DbProviderServices
    {
        /// <summary>
        /// Entity Framework finds a provider through a public static Instance member, so this field
        /// must keep its name.
        /// </summary>
        public static readonly InMemoryProviderServices Instance = new InMemoryProviderServices();

        /// <summary>
        /// Read on each use; every override below except the manifest lookup passes straight
        /// through to it.
        /// </summary>
        static DbProviderServices Inner => EffortProviderServices.Instance;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            => Inner.CreateCommandDefinition(providerManifest, commandTree);

        protected override string GetDbProviderManifestToken(DbConnection connection) => Inner.GetProviderManifestToken(connection);

        /// <summary>
        /// The token is ignored: every request gets a new AliasManifest parsed from the XML below.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new AliasManifest();

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => Inner.CreateDatabase(connection, commandTimeout, storeItemCollection);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => Inner.DatabaseExists(connection, commandTimeout, storeItemCollection);

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => Inner.DeleteDatabase(connection, commandTimeout, storeItemCollection);

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
            => Inner.CreateDatabaseScript(providerManifestToken, storeItemCollection);

        public override object GetService(Type type, object key) => Inner.GetService(type, key);
    }

    /// <summary>Effort's provider manifest plus SQL Server's type names as aliases of its types.</summary>
    sealed class AliasManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Pairs of names share a PrimitiveTypeKind, e.g. 'int32' and 'int' both mean Int32; only
        /// names listed here resolve, and the facet descriptions give each facet's range and
        /// default, such as a string MaxLength up to 2147483647.
        /// </summary>
        const string Xml = @"<ProviderManifest xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest' Namespace='Effort'><Types>
<Type Name='boolean' PrimitiveTypeKind='Boolean'/><Type Name='bit' PrimitiveTypeKind='Boolean'/>
<Type Name='byte' PrimitiveTypeKind='Byte'/><Type Name='tinyint' PrimitiveTypeKind='Byte'/>
<Type Name='int16' PrimitiveTypeKind='Int16'/><Type Name='smallint' PrimitiveTypeKind='Int16'/>
<Type Name='int32' PrimitiveTypeKind='Int32'/><Type Name='int' PrimitiveTypeKind='Int32'/>
<Type Name='int64' PrimitiveTypeKind='Int64'/><Type Name='bigint' PrimitiveTypeKind='Int64'/>
<Type Name='double' PrimitiveTypeKind='Double'/><Type Name='single' PrimitiveTypeKind='Single'/>
<Type Name='decimal' PrimitiveTypeKind='Decimal'><FacetDescriptions><Precision Minimum='1' Maximum='1000' DefaultValue='18' Constant='false'/><Scale Minimum='0' Maximum='1000' DefaultValue='0' Constant='false'/></FacetDescriptions></Type>
<Type Name='binary' PrimitiveTypeKind='Binary'><FacetDescriptions><MaxLength DefaultValue='2147483647' Constant='false' Minimum='0' Maximum='2147483647'/><FixedLength DefaultValue='false' Constant='false'/></FacetDescriptions></Type>
<Type Name='datetime' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision Minimum='0' Maximum='1000' DefaultValue='7' Constant='false'/></FacetDescriptions></Type>
<Type Name='time' PrimitiveTypeKind='Time'><FacetDescriptions><Precision Minimum='0' Maximum='1000' DefaultValue='7' Constant='false'/></FacetDescriptions></Type>
<Type Name='datetimeoffset' PrimitiveTypeKind='DateTimeOffset'><FacetDescriptions><Precision Minimum='0' Maximum='1000' DefaultValue='7' Constant='false'/></FacetDescriptions></Type>
<Type Name='string' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='2147483647' Constant='false' Minimum='0' Maximum='2147483647'/><Unicode DefaultValue='true' Constant='false'/><FixedLength DefaultValue='false' Constant='false'/></FacetDescriptions></Type>
<Type Name='nvarchar' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='2147483647' Constant='false' Minimum='0' Maximum='2147483647'/><Unicode DefaultValue='true' Constant='false'/><FixedLength DefaultValue='false' Constant='false'/></FacetDescriptions></Type>
<Type Name='varchar' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='2147483647' Constant='false' Minimum='0' Maximum='2147483647'/><Unicode DefaultValue='true' Constant='false'/><FixedLength DefaultValue='false' Constant='false'/></FacetDescriptions></Type>
<Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='2147483647' Constant='false' Minimum='0' Maximum='2147483647'/><Unicode DefaultValue='true' Constant='false'/><FixedLength DefaultValue='false' Constant='false'/></FacetDescriptions></Type>
<Type Name='guid' PrimitiveTypeKind='Guid'/>
<Type Name='rowversion' PrimitiveTypeKind='Binary'><FacetDescriptions><MaxLength DefaultValue='8' Constant='false' Minimum='0' Maximum='1000'/><FixedLength DefaultValue='true' Constant='false'/></FacetDescriptions></Type>
</Types></ProviderManifest>";

        public AliasManifest() : base(XmlReader.Create(new System.IO.StringReader(Xml)))
        {
        }

        protected override XmlReader GetDbInformation(string informationType) => null;

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            // The cast assumes a primitive store type, which every entry in the manifest is.
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            // GetEdmPrimitiveType gives the conceptual type of the same kind, so 'bit' and
            // 'boolean' both map to Boolean.
            return WithFacets(PrimitiveType.GetEdmPrimitiveType(kind), storeType);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            // The name is the kind in lower case, e.g. Int32 to "int32" and Guid to "guid", so
            // writing always uses Effort's names, never the aliases.
            string name = kind == PrimitiveTypeKind.Boolean ? "boolean" : kind.ToString().ToLowerInvariant();
            // First throws InvalidOperationException for a kind with no store type of that name in
            // the manifest.
            return WithFacets(GetStoreTypes().First(t => t.Name == name), edmType);
        }

        static TypeUsage WithFacets(PrimitiveType type, TypeUsage from)
        {
            Facet maxLength;
            // A missing MaxLength, or one whose value is not an int, counts as absent and the type
            // is created without a length.
            bool hasMax = from.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int;
            switch (type.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    // Strings are always Unicode and variable length; only the maximum length is
                    // carried over, so nvarchar(50) keeps 50.
                    return hasMax
                        ? TypeUsage.CreateStringTypeUsage(type, true, false, (int)maxLength.Value)
                        : TypeUsage.CreateStringTypeUsage(type, true, false);
                case PrimitiveTypeKind.Binary:
                    Facet fixedLength;
                    // Fixed only when the facet value is the boolean true; a missing or null value
                    // gives variable length.
                    bool isFixed = from.Facets.TryGetValue("FixedLength", false, out fixedLength) && true.Equals(fixedLength.Value);
                    return hasMax ? TypeUsage.CreateBinaryTypeUsage(type, isFixed, (int)maxLength.Value) : TypeUsage.CreateBinaryTypeUsage(type, isFixed);
                case PrimitiveTypeKind.Decimal:
                    // Every decimal gets precision 18 and scale 4 whatever the source facets say,
                    // so decimal(10,2) becomes (18,4).
                    return TypeUsage.CreateDecimalTypeUsage(type, 18, 4);
                case PrimitiveTypeKind.DateTime:
                    // A null precision leaves the date and time precision unspecified.
                    return TypeUsage.CreateDateTimeTypeUsage(type, null);
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(type, null);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(type, null);
                default:
                    // Other kinds such as Int32, Boolean or Guid carry no facets.
                    return TypeUsage.CreateDefaultTypeUsage(type);
            }
        }
    }
}

/*
 * Entity Framework context for the PBX user database, exposing one set per stored type: users,
 * numbers, forwarding, favorites, presence, client data and more. The model shape comes from the
 * map classes registered in OnModelCreating. The static constructor turns off database
 * initialization, so the schema must already exist and match those maps. The constructor hooks
 * object materialization so that every entity read from the database passes through
 * DateTimeKindAttribute.Apply, which sets DateTime.Kind on properties marked with that attribute.
 * Controller.CreateContext builds instances with its connection string.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Controller.Mapping;
using IpPbx.Web.Model;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Web.Controller.Context
{
    /// <summary>
    /// Internal, so only this assembly can open contexts; outside code goes through Controller.
    /// </summary>
    internal class IPbxUserContext : DbContext
    {
        /// <summary>
        /// Entity Framework fills these public DbSet properties when the context is constructed, so
        /// they are never null on a new instance.
        /// </summary>
        public DbSet<UserEntity> UserEntities { get; set; }
        public DbSet<FeatureEntity> FeatureEntities { get; set; }
        public DbSet<ParallelCallEntity> ParallelCalls { get; set; }
        /// <summary>
        /// Each ForwardingEntity carries its ParallelCallEntity rows through its ParallelCalls
        /// navigation; ParallelCalls below exposes the same rows directly.
        /// </summary>
        public DbSet<ForwardingEntity> Forwardings { get; set; }

        // ef code first
        public DbSet<Location> Locations { get; set; }
        /// <summary>
        /// Location, Tenant and FeatureProfile here, and Group below, are model types stored
        /// directly rather than controller entity classes.
        /// </summary>
        public DbSet<Tenant> Tenants { get; set; }
        public DbSet<FeatureProfile> FeatureProfiles { get; set; }
        public DbSet<InternalNumberEntity> InternalNumbers { get; set; }
        public DbSet<SubstitutedNumberEntity> SubstitutedNumbers { get; set; }
        public DbSet<PublicNumberEntity> PublicNumbers { get; set; }
        public DbSet<CallConfigurationEntity> CallConfigurations { get; set; }
        public DbSet<UserIntrusionNumberEntity> UserIntrusionNumbers { get; set; }
        /// <summary>
        /// MembershipEntity links a user to a group and navigates to the Model.Group stored in
        /// Groups.
        /// </summary>
        public DbSet<MembershipEntity> Memberships { get; set; }
        public DbSet<Model.Group> Groups { get; set; }
        public DbSet<CtiConfigurationEntity> CtiConfigurations { get; set; }
        public DbSet<ChatConfigurationEntity> ChatConfiguration { get; set; }
        /// <summary>
        /// FavoriteListEntity.Created and Updated are marked Utc, so the materialization hook sets
        /// their Kind to Utc when a list is read.
        /// </summary>
        public DbSet<FavoriteListEntity> FavoriteLists { get; set; }
        public DbSet<FavoriteEntity> Favorites { get; set; }
        public DbSet<FaxConfigurationEntity> FaxConfigurations { get; set; }
        /// <summary>
        /// UserPresenceEntity's two nullable expiry dates are marked Utc and get their Kind set by
        /// the same hook; null values are left as they are.
        /// </summary>
        public DbSet<UserPresenceEntity> PresenceConfiguration { get; set; }

        public DbSet<RemoteInquiryConfigurationEntity> RemoteInquiryConfigurations { get; set; }
        public DbSet<RemoteInquiryCredentialsEntity> RemoteInquiryCredentials { get; set; }
        public DbSet<UserEmailAddressEntity> UserEmailAddresses { get; set; }
        public DbSet<LineKeyListEntity> LineKeyLists { get; set; }
        public DbSet<LineKeyListEntryEntity> LineKeyListEntries { get; set; }
        public DbSet<ClientUserDataKeyEntity> Keys { get; set; }
        public DbSet<ClientUserDataListEntity> KeyValuePairLists { get; set; }
        public DbSet<ClientUserDataListEntryEntitiy> KeyValuePairs { get; set; }
        /// <summary>
        /// Holds UserTokenReference rows, which pair a user ID with a Guid and a byte array key.
        /// </summary>
        public DbSet<UserTokenReference> UserTokenReferences { get; set; }
        public DbSet<FeatureListEntry> FeatureList { get; set; }
        public DbSet<GlobalConfigEntity> GlobalConfig { get; set; }

    #region ef code first

        /// <summary>
        /// The string goes to the DbContext base constructor. The ObjectMaterialized handler runs
        /// only for entities built from query results; entities created with new and then added
        /// keep whatever Kind they were given.
        /// </summary>
        public IPbxUserContext(string connectionString)
            : base(connectionString)
        {
            ((IObjectContextAdapter)this).ObjectContext.ObjectMaterialized += (sender, e) => DateTimeKindAttribute.Apply(e.Entity);
        }

        /// <summary>
        /// Decorates the model with mapping meta information
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // ef code first -->
            modelBuilder.Configurations.Add(new UserEntityMap());
            // Each set above has a map whose name matches its type. Entity Framework builds the
            // model once per context type and caches it, so these maps run only on the first use.
            modelBuilder.Configurations.Add(new LocationMap());
            modelBuilder.Configurations.Add(new TenantMap());
            modelBuilder.Configurations.Add(new FeatureProfileMap());
            modelBuilder.Configurations.Add(new FeatureEntityMap());
            modelBuilder.Configurations.Add(new ParallelCallMap());
            modelBuilder.Configurations.Add(new ForwardingEntityMap());
            modelBuilder.Configurations.Add(new InternalNumberEntityMap());
            modelBuilder.Configurations.Add(new SubstitutedNumberEntityMap());
            modelBuilder.Configurations.Add(new PublicNumberEntityMap());
            modelBuilder.Configurations.Add(new CallConfigurationEntityMap());
            modelBuilder.Configurations.Add(new UserIntrusionNumberEntityMap());
            // GroupMap configures the Model.Group type behind the Groups set;
            // MembershipEntity.Group relies on it.
            modelBuilder.Configurations.Add(new GroupMap());
            modelBuilder.Configurations.Add(new MembershipEntityMap());
            modelBuilder.Configurations.Add(new CtiConfigurationEntityMap());
            modelBuilder.Configurations.Add(new ChatConfigurationEntityMap());
            modelBuilder.Configurations.Add(new FavoriteEntityMap());
            modelBuilder.Configurations.Add(new FavoriteListEntityMap());
            modelBuilder.Configurations.Add(new FaxConfigurationEntityMap());
            modelBuilder.Configurations.Add(new UserPresenceEntityMap());
            modelBuilder.Configurations.Add(new RemoteInquiryConfigurationEntityMap());
            modelBuilder.Configurations.Add(new RemoteInquiryCredentialsEntityMap());
            modelBuilder.Configurations.Add(new UserEmailAddressEntityMap());
            modelBuilder.Configurations.Add(new LineKeyListEntityMap());
            modelBuilder.Configurations.Add(new LineKeyListEntryEntityMap());
            modelBuilder.Configurations.Add(new ClientUserDataKeyEntityMap());
            modelBuilder.Configurations.Add(new ClientUserDataListEntityMap());
            modelBuilder.Configurations.Add(new ClientUserDataListEntryEntityMap());
            modelBuilder.Configurations.Add(new UserTokenReferenceMap());
            modelBuilder.Configurations.Add(new FeatureListEntryMap());
            modelBuilder.Configurations.Add(new GlobalConfigEntityMap());
        }

        /// <summary>
        /// A static constructor runs once before the first use of the type, so the null initializer
        /// is in place before any instance touches the database.
        /// </summary>
        static IPbxUserContext()
        {
            // With no initializer, Entity Framework neither creates the database nor checks it
            // against the model, so a schema that differs from the maps only shows up as errors
            // when queries run.
            Database.SetInitializer<IPbxUserContext>(null);
        }

    #endregion ef code first
    }
}

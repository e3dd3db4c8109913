/*
 * Entity Framework 6 context for the PBX configuration data. It exposes users, numbers, ports,
 * profiles, devices, phonebooks, fax settings, call records, external directory data and licensing
 * as DbSet properties. Callers hand it a DbConnection, and the context takes ownership of it, so
 * disposing the context also disposes that connection. The static constructor switches off schema
 * creation and checking once per process, so the database must already match the mappings. Every
 * entity EF materializes from a query passes through DateTimeKindAttribute.Apply before the caller
 * sees it. OnModelCreating pairs each entity type with an explicit mapping class rather than
 * relying on EF conventions alone.
 */
using IpPbx.Configuration.Controller.Mapping;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace IpPbx.Configuration.Controller.Common
{
    public class IpPbxContext : DbContext
    {
        /// <summary>
        /// Runs once per AppDomain before the type is first used. Passing null removes the default
        /// initializer, so EF never creates, migrates or verifies the schema against the model. A
        /// mismatch between maps and tables then shows up only as an error on query or save.
        /// </summary>
        static IpPbxContext()
        {
            Database.SetInitializer<IpPbxContext>(null);
        }

        /// <summary>
        /// With contextOwnsConnection set to true, Dispose also closes and disposes the supplied
        /// connection, so that connection must not be shared with another context or used after
        /// this one is gone. The ObjectMaterialized handler fires for each entity built from query
        /// results, not for objects created with new and then added, so this hook reaches only
        /// loaded entities.
        /// </summary>
        public IpPbxContext(DbConnection connection)
            : base(connection, contextOwnsConnection: true)
        {
            ((IObjectContextAdapter)this).ObjectContext.ObjectMaterialized += (_, e) => DateTimeKindAttribute.Apply(e.Entity);
        }
        /// <summary>
        /// Each DbSet exposes one entity type for LINQ queries and change tracking. Several
        /// property names differ from their element types (FeatureList, CallingProfileItems,
        /// UserRemoteInquiry, UserUaCstaInfo, UserPhones), so search by type when tracing where an
        /// entity is used.
        /// </summary>
        public DbSet<Location> Locations { get; set; }
        public DbSet<PublicAccessPrefix> PublicAccessPrefixes { get; set; }
        public DbSet<CallingRightsProfile> CallingRightsProfiles { get; set; }
        public DbSet<FeatureProfile> FeatureProfiles { get; set; }
        public DbSet<FeatureProfileEntry> FeatureProfileEntries { get; set; }
        public DbSet<FeatureListEntry> FeatureList { get; set; }
        public DbSet<CallingRightsProfileItem> CallingProfileItems { get; set; }
        public DbSet<UserEmailAddress> UserEmailAddresses { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Membership> Memberships { get; set; }
        public DbSet<InternalNumber> InternalNumbers { get; set; }
        public DbSet<ExternalNumber> ExternalNumbers { get; set; }
        public DbSet<PublicNumber> PublicNumbers { get; set; }
        public DbSet<Port> Ports { get; set; }
        public DbSet<PortBundle> PortBundles { get; set; }
        public DbSet<PortNumberRange> PortNumberRanges { get; set; }
        public DbSet<FreePublicNumber> FreePublicNumbers { get; set; }
        public DbSet<UserRemoteInquiryConfig> UserRemoteInquiry { get; set; }
        public DbSet<SipCredentials> SipCredentials { get; set; }
        public DbSet<UserEntryUaCsta> UserUaCstaInfo { get; set; }
        public DbSet<PublicNumberInPortRange>  PublicNumberInPortRanges { get; set; }
        public DbSet<UserDcfDevice> UserDcfDevices { get; set; }
        public DbSet<DcfDeviceInfo> DcfDeviceInfos { get; set; }
        public DbSet<UserDcfPhoneKey> DcfPhoneKeys { get; set; }
        public DbSet<InternalNumberPhoneKeyContent> InternalNumberPhoneKeyContents { get; set; }
        public DbSet<DcfDevicePhoneKeyConfiguration> DcfDevicePhoneKeyConfigurations { get; set; }
        /// <summary>
        /// The Model qualifier selects the Certificate type by namespace instead of leaving the
        /// plain name to the using directives, which import more than one Model namespace.
        /// </summary>
        public DbSet<Model.Certificate> Certificates { get; set; }
        public DbSet<UserProfileInfo> UserProfileInfos { get; set; }
        public DbSet<FeatureProfileUsage> FeatureProfileUsages { get; set; }
        public DbSet<AdminProfile> AdminProfiles { get; set; }
        public DbSet<AdminProfileEntry> AdminProfileEntries { get; set; }
        public DbSet<UserNTAccount> UserNTAccounts { get; set; }
        public DbSet<GlobalPhonebookEntry> GlobalPhonebookEntries { get; set; }
        public DbSet<EditablePhonebookEntry> EditablePhonebookEntries { get; set; }
        public DbSet<GroupEntry> Groups { get; set; }
        public DbSet<FaxForwardingConfigEntry> FaxForwardingEntries { get; set; }
        public DbSet<FaxServerConfig> FaxServerConfigs { get; set; }
        public DbSet<FaxChannel> FaxChannels { get; set; }
        public DbSet<UserTwoFactorAuthKey> UserTwoFactorAuthKeys { get; set; }
        public DbSet<CallDetailRecord> CallDetailRecords { get; set; }
        public DbSet<RemoteConnectorConfig> RemoteConnectorConfig { get; set; }
        public DbSet<EndPoint> EndPoints { get; set; }
        public DbSet<SyncPort> SyncPorts { get; set; }
        public DbSet<ConnectedSite> ConnectedSites { get; set; }
        public DbSet<ExternalUser> ExternalUsers { get; set; }
        public DbSet<ExternalGroup> ExternalGroups { get; set; }
        public DbSet<ExternalMembership> ExternalMemberships { get; set; }
        public DbSet<ExternalUserEmailAddress> ExternalUserEmailAddresses { get; set; }
        public DbSet<SignalRelation> SignalRelations { get; set; }
        public DbSet<LicenseData> LicenseData { get; set; }
        public DbSet<UserAddOnFeature> UserAddOnFeatures { get; set; }
        public DbSet<ConferenceRoom> ConferenceRooms { get; set; }
        public DbSet<CallDetailRecordFileMetaData> CallDetailRecordFileMetaData { get; set; }
        public DbSet<UserSoftwareDevice> UserSoftwareDevices { get; set; }
        /// <summary>
        /// The element type here is UserPhoneConfig. The mapping registered for it in
        /// OnModelCreating, not this property name, decides which table or view is read.
        /// </summary>
        public DbSet<UserPhoneConfig> UserPhones { get; set; }

        /// <summary>
        /// EF calls this only while first building the model for this context type, then caches
        /// that model for the process, so changes here take effect only after a restart. Each Add
        /// attaches one EntityTypeConfiguration that holds table, key and column rules for its
        /// entity. Adding a new entity means adding both a DbSet above and a map here, keeping the
        /// two lists in step.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new LocationMap());
            modelBuilder.Configurations.Add(new PublicAccessPrefixMap());
            modelBuilder.Configurations.Add(new CallingRightsProfileMap());
            modelBuilder.Configurations.Add(new UserMap());
            modelBuilder.Configurations.Add(new UserEmailAddressMap());
            modelBuilder.Configurations.Add(new MembershipMap());
            modelBuilder.Configurations.Add(new CallingRightsProfileItemMap());
            modelBuilder.Configurations.Add(new InternalNumberMap());
            modelBuilder.Configurations.Add(new ExternalNumberMap());
            modelBuilder.Configurations.Add(new PublicNumberMap());
            modelBuilder.Configurations.Add(new PortMap());
            modelBuilder.Configurations.Add(new PortBundleMap());
            modelBuilder.Configurations.Add(new PortNumberRangeMap());
            modelBuilder.Configurations.Add(new PublicNumbersInPortRangeMap());
            modelBuilder.Configurations.Add(new FreePublicNumberMap());
            modelBuilder.Configurations.Add(new FeatureProfileMap());
            modelBuilder.Configurations.Add(new FeatureProfileEntryMap());
            modelBuilder.Configurations.Add(new UserRemoteInquiryConfigMap());
            modelBuilder.Configurations.Add(new SipCredentialsMap());
            modelBuilder.Configurations.Add(new UserUaCstaViewMap());
            modelBuilder.Configurations.Add(new UserDcfDeviceMap());
            modelBuilder.Configurations.Add(new DcfDeviceInfoViewMap());
            modelBuilder.Configurations.Add(new UserDcfPhoneKeyMap());
            modelBuilder.Configurations.Add(new InternalNumberPhoneKeyContentMap());
            modelBuilder.Configurations.Add(new DcfDevicePhoneKeyConfigurationMap());
            modelBuilder.Configurations.Add(new CertificateMap());
            modelBuilder.Configurations.Add(new UserProfileViewMap());
            modelBuilder.Configurations.Add(new FeatureProfileUsageMap());
            modelBuilder.Configurations.Add(new AdminProfileEntryMap());
            modelBuilder.Configurations.Add(new AdminProfileMap());
            modelBuilder.Configurations.Add(new UserNTAccountMap());
            modelBuilder.Configurations.Add(new GlobalPhonebookEntryMap());
            modelBuilder.Configurations.Add(new EditablePhonebookEntryMap());
            modelBuilder.Configurations.Add(new GroupEntryMap());
            modelBuilder.Configurations.Add(new FaxForwardingConfigEntryMap());
            modelBuilder.Configurations.Add(new FaxServerConfigMap());
            modelBuilder.Configurations.Add(new FaxChannelMap());
            modelBuilder.Configurations.Add(new UserTwoFactorAuthKeyMap());
            modelBuilder.Configurations.Add(new CallDetailRecordMap());
            modelBuilder.Configurations.Add(new RemoteConnectorConfigMap());
            modelBuilder.Configurations.Add(new EndPointMap());
            modelBuilder.Configurations.Add(new SyncPortMap());
            modelBuilder.Configurations.Add(new ConnectedSiteMap());
            modelBuilder.Configurations.Add(new ExternalUserMap());
            modelBuilder.Configurations.Add(new ExternalGroupMap());
            modelBuilder.Configurations.Add(new ExternalMembershipMap());
            modelBuilder.Configurations.Add(new ExternalUserEmailAddressMap());
            modelBuilder.Configurations.Add(new SignalRelationMap());
            modelBuilder.Configurations.Add(new LicenseDataMap());
            modelBuilder.Configurations.Add(new FeatureListMap());
            modelBuilder.Configurations.Add(new UserAddOnFeatureMap());
            modelBuilder.Configurations.Add(new ConferenceRoomMap());
            modelBuilder.Configurations.Add(new CallDetailRecordFileMetaDataMap());
            modelBuilder.Configurations.Add(new UserSoftwareDeviceMap());
            modelBuilder.Configurations.Add(new UserPhoneViewMap());
        }
    }
}

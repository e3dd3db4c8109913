/*
 * Entity Framework context for line key lists and their entries, client user data keys, lists and
 * entries, and users' internal default calling settings. Each DbSet is mapped by the matching map
 * class registered in OnModelCreating. Every entity loaded through this context is passed to
 * DateTimeKindAttribute.Apply before callers get it.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using IpPbx.Configuration.Controller.Mapping;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Common
{
    public class UserProfileContext : DbContext
    {
        static UserProfileContext()
        {
            Database.SetInitializer<IpPbxContext>(null);
        }

        /// <summary>
        /// contextOwnsConnection: true means disposing the context also disposes the given
        /// connection, so callers must not reuse it afterwards.
        /// </summary>
        public UserProfileContext(System.Data.Common.DbConnection connection)
            : base(connection, contextOwnsConnection: true)
        {
            ((IObjectContextAdapter)this).ObjectContext.ObjectMaterialized +=
                (sender, e) => DateTimeKindAttribute.Apply(e.Entity);
        }

        public DbSet<LineKeyList> LineKeyLists { get; set; }
        public DbSet<LineKeyListEntry> LineKeyListEntries { get; set; }
        public DbSet<ClientUserDataKey> Keys { get; set; }
        public DbSet<ClientUserDataList> KeyValuePairLists { get; set; }
        public DbSet<ClientUserDataListEntry> KeyValuePairs { get; set; }
        public DbSet<UserDefaultCallingInternal> UserDefaultCallingInternals { get; set; }

        /// <summary>
        /// EF6 runs this once per context type and caches the model, so these registrations apply
        /// to every instance.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new LineKeyListMap());
            modelBuilder.Configurations.Add(new LineKeyListEntryMap());
            modelBuilder.Configurations.Add(new ClientUserDataKeyMap());
            modelBuilder.Configurations.Add(new ClientUserDataListEntryMap());
            modelBuilder.Configurations.Add(new ClientUserDataListMap());
            modelBuilder.Configurations.Add(new UserDefaultCallingInternalMap());
        }
    }
}

/*
 * Entity Framework context exposing user, group member, signal relation, user identity and message
 * count entities, each configured by its own map in OnModelCreating. Like UserProfileContext, it
 * takes ownership of the connection it is given and hands every materialized entity to
 * DateTimeKindAttribute.Apply.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using IpPbx.Configuration.Controller.Mapping;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Configuration.Controller.Common
{
    public class UserViewContext : DbContext
    {
        static UserViewContext()
        {
            Database.SetInitializer<IpPbxContext>(null);
        }

        /// <summary>
        /// Disposing this context disposes the connection, because the context owns it.
        /// </summary>
        public UserViewContext(System.Data.Common.DbConnection connection)
            : base(connection, contextOwnsConnection: true)
        {
            ((IObjectContextAdapter)this).ObjectContext.ObjectMaterialized +=
                (sender, e) => DateTimeKindAttribute.Apply(e.Entity);
        }
        public DbSet<UserWebInfo> UserWebView { get; set; }
        public DbSet<GroupMemberWebInfo> GroupMemberWebView { get; set; }
        public DbSet<SignalRelationWebInfo> SignalRelationsView { get; set; }

        public DbSet<UserIdentity> UserIdentityView { get; set; }
        public DbSet<UserMessageCount> MessageCounts { get; set; }
        /// <summary>
        /// Each DbSet above relies on its map here; EF6 builds this model once per context type.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new UserWebInfoMap());
            modelBuilder.Configurations.Add(new GroupMemberWebInfoMap());
            modelBuilder.Configurations.Add(new SignalRelationWebInfoMap());
            modelBuilder.Configurations.Add(new UserIdentityMap());
            modelBuilder.Configurations.Add(new UserMessageCountMap());
        }
    }
}

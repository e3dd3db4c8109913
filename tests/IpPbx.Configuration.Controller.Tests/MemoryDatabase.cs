using System;
using System.Data.Common;
using System.Data.Entity;
using IpPbx.Configuration.Controller.Common;

namespace IpPbx.Configuration.Controller.Tests
{
    /// <summary>
    /// One in-memory database per test and context kind (Effort), with the schema the context's
    /// maps describe. Every call hands out a new connection to the same data, as the adapters
    /// open one context per call.
    /// </summary>
    public sealed class MemoryDatabase
    {
        readonly string _id = Guid.NewGuid().ToString("N");

        DbConnection Connection<TContext>(Func<DbConnection, TContext> create) where TContext : DbContext
        {
            string instance = _id + typeof(TContext).Name;
            using (var context = create(Effort.DbConnectionFactory.CreatePersistent(instance)))
            {
                context.Database.CreateIfNotExists();
            }
            return Effort.DbConnectionFactory.CreatePersistent(instance);
        }

        public IpPbxContext Main() => new IpPbxContext(Connection(c => new IpPbxContext(c)));
        public UserViewContext UserView() => new UserViewContext(Connection(c => new UserViewContext(c)));
        public UserProfileContext UserProfile() => new UserProfileContext(Connection(c => new UserProfileContext(c)));
        public ScaleUnitContext ScaleUnit() => new ScaleUnitContext(Connection(c => new ScaleUnitContext(c)));
    }
}

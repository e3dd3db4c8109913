/*
 * Entity Framework 6 context for firmware, DCF firmware, vendor package, change log and schema
 * version records. It is built the same way as IpPbxContext: no initializer, an owned connection,
 * and each materialized entity handed to DateTimeKindAttribute.Apply.
 */
using IpPbx.Configuration.Controller.Mapping;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;
using IpPbx.Configuration.Model.Entities;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace IpPbx.Configuration.Controller.Common
{
    public class ScaleUnitContext : DbContext
    {
        /// <summary>
        /// A null initializer stops EF from creating or checking this schema, so the tables must
        /// already match the maps.
        /// </summary>
        static ScaleUnitContext()
        {
            Database.SetInitializer<ScaleUnitContext>(null);
        }

        public ScaleUnitContext(DbConnection connection)
            : base(connection, contextOwnsConnection: true)
        {
            ((IObjectContextAdapter)this).ObjectContext.ObjectMaterialized += (_, e) => DateTimeKindAttribute.Apply(e.Entity);
        }

        public DbSet<Firmware> FirmwareEntries { get; set; }
        public DbSet<FirmwareDcf> FirmwareDcfEntries { get; set; }
        public DbSet<ChangeLogEntry> ChangeLog { get; set; }
        public DbSet<VendorPackage> VendorPackages { get; set; }
        public DbSet<SchemaVersion> SchemaVersions { get; set; }

        /// <summary>
        /// Registers one explicit mapping per DbSet above. EF builds this model once per context
        /// type and then caches it.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new FirmwareMap());
            modelBuilder.Configurations.Add(new FirmwareDcfMap());
            modelBuilder.Configurations.Add(new ChangeLogMap());
            modelBuilder.Configurations.Add(new VendorPackageMap());
            modelBuilder.Configurations.Add(new SchemaVersionMap());
        }
    }
}

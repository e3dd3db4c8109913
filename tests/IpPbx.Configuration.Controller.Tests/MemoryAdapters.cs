/*
 * Subclasses each data adapter so that every context it opens comes from one MemoryDatabase shared
 * with the test. Each subclass passes "memory" to the base constructor and overrides only the
 * context factories that adapter uses: main, user-view, scale-unit or user-profile. Tests seed
 * rows through the same database's contexts, so the rows a test adds are what the adapter reads,
 * and what the adapter saves is what the test checks afterwards.
 */
using IpPbx.Cloud.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Common;

namespace IpPbx.Configuration.Controller.Tests
{
    // The part's adapters, with their contexts opened on the test's in-memory database instead of
    // the configured SQL Server (Controller's Create*Context methods are the seam).

    class MemUserDataAdapter : UserDataAdapter
    {
        /// <summary>
        /// The test owns the database and may give it to several adapters at once, as the
        /// remote-connector test does with the certificate adapter.
        /// </summary>
        readonly MemoryDatabase _db;
        public MemUserDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        /// <summary>
        /// Every call hands out whatever db.Main() returns, the same factory the tests use in their
        /// using blocks, so adapter and test read the same rows.
        /// </summary>
        protected override IpPbxContext CreateContext() => _db.Main();
        /// <summary>
        /// Both factories are overridden, so the main and user-view contexts read the same
        /// in-memory data.
        /// </summary>
        protected override UserViewContext CreateUserViewContext() => _db.UserView();
    }

    class MemAddOnFeatureDataAdapter : AddOnFeatureDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemAddOnFeatureDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemDcfDataAdapter : DcfDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemDcfDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
        /// <summary>
        /// The DCF adapter uses both the main and the scale-unit context, and both are pointed at
        /// the same database.
        /// </summary>
        protected override ScaleUnitContext CreateScaleUnitContext() => _db.ScaleUnit();
    }

    class MemLicenseDataAdapter : LicenseDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemLicenseDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemPortDataAdapter : PortDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemPortDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemFaxServerDataAdapter : FaxServerDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemFaxServerDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemTrunkDataAdapter : TrunkDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemTrunkDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemInternalNumberDataAdapter : InternalNumberDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemInternalNumberDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemGlobalPhonebookAdapter : GlobalPhonebookAdapter
    {
        readonly MemoryDatabase _db;
        public MemGlobalPhonebookAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemUserProfileDataAdapter : UserProfileDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemUserProfileDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        /// <summary>
        /// Only the user-profile context is overridden; the line-key and client-data tests need no
        /// other.
        /// </summary>
        protected override UserProfileContext CreateUserProfileContext() => _db.UserProfile();
    }

    class MemExternalPhonebookAdapter : ExternalPhonebookAdapter
    {
        readonly MemoryDatabase _db;
        public MemExternalPhonebookAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    class MemRemoteConnectorDataAdapter : RemoteConnectorDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemRemoteConnectorDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }

    /// <summary>
    /// Only the scale-unit context is overridden, which is why the platform tests seed change-log
    /// entries through db.ScaleUnit().
    /// </summary>
    class MemPlatformDataAdapter : PlatformDataAdatper
    {
        readonly MemoryDatabase _db;
        public MemPlatformDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override ScaleUnitContext CreateScaleUnitContext() => _db.ScaleUnit();
    }
}

namespace IpPbx.Configuration.Controller.Tests
{
    /// <summary>
    /// Wired like the adapters above, though declared in a separate block of the same namespace.
    /// </summary>
    class MemCdrDataAdapter : CdrDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemCdrDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }
}

namespace IpPbx.Configuration.Controller.Tests
{
    /// <summary>
    /// Reads what the remote-connector adapter writes when both are built on one database.
    /// </summary>
    class MemCertificateDataAdapter : CertificateDataAdapter
    {
        readonly MemoryDatabase _db;
        public MemCertificateDataAdapter(MemoryDatabase db) : base("memory") { _db = db; }
        protected override IpPbxContext CreateContext() => _db.Main();
    }
}

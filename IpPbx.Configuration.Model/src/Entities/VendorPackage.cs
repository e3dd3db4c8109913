// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>An installed phone vendor package, one row per package id and version.</summary>
    public class VendorPackage
    {
        public string PackageId { get; set; }
        public string Version { get; set; }
        public VendorPackageState State { get; set; }
        public string VendorName { get; set; }

        /// <summary>Id of the stored package file.</summary>
        public System.Guid FileID { get; set; }
    }
}

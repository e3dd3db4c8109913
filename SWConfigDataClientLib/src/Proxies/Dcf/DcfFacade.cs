// The product's client library (SWConfigDataClientLib), missing from the repository: the phone
// provisioning (DCF) facade of the store over RenviLix's IDcfFacade, written from the callers in ZenmeDor and ConfigurationTasks.
using System;
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.Dcf
{
    /// <summary>The store's phone provisioning: vendor packages and firmware information.</summary>
    public class DcfFacade : SProxyObject<IDcfFacade>
    {
        internal DcfFacade(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>Imports the vendor package stored in the file store as <paramref name="fileId"/>.</summary>
        public bool ImportVendorPackageFile(Guid fileId)
        {
            return Call(c => c.ImportVendorPackageFile(fileId));
        }

        public bool ActivateVendorPackage(string packageId, string version, bool enabled)
        {
            return Call(c => c.ActivateVendorPackage(packageId, version, enabled));
        }

        public bool DeleteVendorPackage(string packageId, string version)
        {
            return Call(c => c.DeleteVendorPackage(packageId, version));
        }

        /// <summary>Fetches the phones' firmware information from the firmware information service.</summary>
        public bool UpdateDcfFirmwareInfosFromFis()
        {
            return Call(c => c.UpdateDcfFirmwareInfosFromFis());
        }
    }
}

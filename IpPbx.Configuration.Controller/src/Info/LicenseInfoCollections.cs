/*
 * Groups the licensing state shown for a server: document and expiry dates, last connection time,
 * server type, serial number, and lists of profile, tenant feature and user add-on feature
 * licenses.
 */
#region

using System;
using System.Collections.Generic;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;

#endregion

namespace IpPbx.Configuration.Controller.Info
{
    public class LicenseInfoCollections
    {
        public DateTimeOffset? LicenseDocumentDate { get; set; }
        public DateTime? LicensedUntil { get; set; }
        public DateTime? LastConnectedAt { get; set; }
        public string ServerType { get; set; }
        
        public string SerialNumber { get; set; }
        /// <summary>
        /// Element types come from the cloud registration API licensing model.
        /// </summary>
        public List<ProfileLicenseInfo> ProfileLicenses { get; set; }
        public List<FeatureLicenseInfo> TenantFeatureLicenses { get; set; }
        public List<FeatureLicenseInfo> UserAddOnFeatureLicenses { get; set; }
    }
}

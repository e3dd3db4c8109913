/*
 * A firmware record keyed by Id that names vendor, device type, version and URL, with update and
 * auto sync flags; LastSync stays null until set.
 */
using System;

namespace IpPbx.Configuration.Controller.Model
{
    public class FirmwareDcf
    {
        public int Id { get; set; }
        public string VendorId { get; set; }
        public string DeviceTypeId { get; set; }
        public string FwVersion { get; set; }
        public string FwUrl { get; set; }
        public bool UpdateEnabled { get; set; }
        public bool AutoSyncEnabled { get; set; }
        public DateTime? LastSync { get; set; }
    }
}

/*
 * Carries the outcome of a firmware lookup: a result flag, an optional message, and one
 * FisFirmware per element of the JSON array returned by the service.
 */
using System.Collections.Generic;

namespace RenviLix.Server.FisRestClient
{
    public class FisFirmware
    {
        public string Vendor { get; set; }
        public string VendorId { get; set; }
        public string DeviceType { get; set; }
        public string DeviceTypeId { get; set; }
        public string FirmwareVersion { get; set; }
        public string FirmwareDescription { get; set; }
        public string FirmwareUrl { get; set; }
        public bool AutoSyncSupported { get; set; }
    }
    public class FisResult
    {
        public string Message { get; set; }

        public Result Result { get; set; }

        public IEnumerable<FisFirmware> FisData { get; set; }
    }
}

/*
 * Contracts that a vendor module implements. IDeviceTypeInfo lists the module's device types and
 * reads a MAC address from a SIP user agent. IProvisioningFileBuilder resolves a request into a
 * DeviceContext, renders provisioning output from a DeviceConfiguration and formats call journals.
 */
using System.Collections.Generic;
using System.IO;

namespace IpPbx.DCF.Provisioning.Model
{
    public interface IDeviceTypeInfo
    {
        ICollection<VendorDeviceInfo> GetSupportedDeviceInfos();

        string GetMacAddressFromSipUserAgentString(string userAgent);
    }

    public interface IProvisioningFileBuilder
    {
        DeviceContext GetDeviceContext(ILog logger, string userAgent, string filename, string ext);

        DeviceContext GetDeviceContext(ILog logger, string userAgent);

        Stream GetProvisioning(StreamReader defaultConfigFile, DeviceConfiguration config, DeviceContext deviceContext);

        IDeviceTypeInfo GetDeviceTypeInfo();

        string FormatCallJournal(ICollection<Call> calls);
    }

}

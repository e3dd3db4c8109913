/*
 * Numbered kinds of firmware-related files, from box firmware to logo.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public enum FirmwareFileType
    {
        CloudConnectorBox_Firmware = 0,

        Dcf_Firmware = 1,

        Dcf_Logo = 2
    }
}

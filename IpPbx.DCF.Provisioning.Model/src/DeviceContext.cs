/*
 * Carries what is known about one provisioning request: vendor, MAC address, device type,
 * template, firmware version, the builder attached to it, and the scope and kind of file
 * requested.
 */
using System;

namespace IpPbx.DCF.Provisioning.Model
{
    public class DeviceContext
    {
        public string Vendor { get; set; }

        public string MacAddress { get; set; }

        public string DeviceTypeId { get; set; }

        public string TemplateFileName { get; set; }

        public IProvisioningFileBuilder Builder { get; set; }

        public Scope Scope { get; set; }

        public FileType FileType { get; set; }

        public String FirmwareVersion { get; set; }
    }

    /// <summary>
    /// Both enums here give each member an explicit value, so reordering or inserting members
    /// leaves existing numbers unchanged.
    /// </summary>
    public enum Scope
    {
        MacAddress = 0,
        DeviceType = 1,
        Vendor = 2,
        Group = 3,
        Global = 4,
        Device = 5
    }

    public enum FileType
    {
        Cfg = 0,
        Xml = 1,
        Jpg = 2,
        Wav = 3,
        Lang = 4,
        VendorSpecific = 5,
        StaticConfiguration = 6,
        Configuration = 7,
        Log = 8,
        Image = 9,
        General = 10,
        Favorite = 11,
        SuperSearch = 12,
        SuperSearchEntry = 13,
        Wizard = 14,
    }
}

/*
 * One firmware entry for a PhoneID, giving its FirmwareFileType, version, stored file Guid, an
 * enabled flag and whether a logo on the device is supported.
 */
using IpPbx.Configuration.Model;
using System;

namespace IpPbx.Configuration.Controller.Model
{
    public class Firmware
    {
        public int EntryID { get; set; }
        public string PhoneID { get; set; }
        public FirmwareFileType FileType { get; set; }
        public string Version { get; set; }
        public bool Enabled { get; set; }
        public Guid FileID { get; set; }
        public bool SupportsLogoOnDevice { get; set; }
    }
}

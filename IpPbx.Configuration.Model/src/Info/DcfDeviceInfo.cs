// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A desk phone joined with its user's name and internal number (view DcfDeviceInfoView).</summary>
    public class DcfDeviceInfo
    {
        public int Id { get; set; }
        public int UserId { get; set; }

        /// <summary>Name of the phone's user.</summary>
        public string Name { get; set; }

        /// <summary>Internal number of the phone's user.</summary>
        public string Number { get; set; }

        public string MacAddress { get; set; }
        public string PhoneID { get; set; }
        public string FirmwareVersion { get; set; }
        public DcfKeyModule? KeyModule { get; set; }
        public int ConfiguredKeyModules { get; set; }
        public DateTime? LastKeyDeployment { get; set; }
        public string SipUserId { get; set; }

        /// <summary>The info of a device as it stands, without the view's user columns; sipCredentials may be null.</summary>
        public static DcfDeviceInfo FromUserDevice(UserDcfDevice device, SipCredentials sipCredentials)
        {
            if (device == null)
            {
                return null;
            }

            return new DcfDeviceInfo
            {
                Id = device.Id,
                UserId = device.UserID,
                MacAddress = device.MacAddress,
                PhoneID = device.PhoneID,
                FirmwareVersion = device.FirmwareVersion,
                KeyModule = device.KeyModule,
                ConfiguredKeyModules = device.ConfiguredKeyModules,
                LastKeyDeployment = device.LastKeyDeployment,
                SipUserId = sipCredentials == null ? null : sipCredentials.SIPUserID,
            };
        }
    }
}

// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;
using IpPbx.DCF.Provisioning.Model;

namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A desk phone (DCF device) assigned to a user, identified by its MAC address.</summary>
    public class UserDcfDevice
    {
        public int Id { get; set; }
        public int UserID { get; set; }
        public string MacAddress { get; set; }

        /// <summary>PIN the phone's user enters to log on; numeric.</summary>
        public string Pin { get; set; }

        /// <summary>Failed PIN entries since the last success.</summary>
        public int? PinRetries { get; set; }

        /// <summary>Device type the phone reported, e.g. its model name.</summary>
        public string PhoneID { get; set; }

        public string FirmwareVersion { get; set; }
        public VendorType VendorType { get; set; }

        /// <summary>Event that makes the phone fetch its provisioning again; null where the vendor's default applies.</summary>
        public ProvisioningEventType? ProvisioningEvent { get; set; }

        /// <summary>What the phone is told to do the next time it connects.</summary>
        public DcfDeviceAction ActionOnNextConnect { get; set; }

        public DcfKeyModule? KeyModule { get; set; }

        /// <summary>Number of key modules configured for the phone.</summary>
        public int ConfiguredKeyModules { get; set; }

        public string SupportedKeyModules { get; set; }
        public int? MaxNumberOfKeyModules { get; set; }
        public bool FirmwareUpdateEnabled { get; set; }

        /// <summary>When the phone last received its keys (UTC).</summary>
        public DateTime? LastKeyDeployment { get; set; }

        /// <summary>When the phone's keys were last changed (UTC).</summary>
        public DateTime? LastKeyModification { get; set; }
    }
}

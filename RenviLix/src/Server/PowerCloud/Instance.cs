using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Web.Model.Events;
using RenviLix.ChangeManagement;
using RenviLix.Properties;
using RenviLix.Server.FisRestClient;
using RenviLix.Server.Licensing;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.PowerCloud
{
    /// <summary>
    /// What this server instance does when the cloud back end pushes an event to it, and the
    /// firmware information it takes from the firmware information service.
    /// </summary>
    internal static class Instance
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.TPowerCloud, typeof(Instance));

        /// <summary>
        /// An event whose type or name is unknown is traced and dropped.
        /// </summary>
        internal static void PushInstanceEvent(InstanceEvent instanceEvent, string source)
        {
            TypedInstanceEvent typedEvent = TypedInstanceEvent.GetEvent(instanceEvent);
            if (typedEvent == null)
            {
                ClassTrace.TraceWarning("PushInstanceEvent", "Unknown event '{0}/{1}' from {2}", instanceEvent?.Type, instanceEvent?.Event, source);
                return;
            }
            ClassTrace.TraceInfo("PushInstanceEvent", "{0} {1} from {2}", typedEvent.EventType, typedEvent.Name, source);

            switch (typedEvent.Name)
            {
                case EventName.ReRegisterInstance:
                    LicenseManager.StartReregistration();
                    break;
                case EventName.FeatureProfilesChanged:
                case EventName.MaxConferenceRoomsChanged:
                    // Feature profiles and limits come with the license document.
                    LicenseManager.ReloadLicenseDocument();
                    break;
                case EventName.NotifyServerCacheReload:
                    ChangeManager.NotifyChanged(SubscriptionType.Reload, -1, false, false);
                    break;
                case EventName.NotifyUpdateFirmwareInformation:
                    UpdateDcfFirmwareInfos();
                    break;
                case EventName.ResetRemoteStatus:
                    RemoteStatus.Reset();
                    break;
            }
        }

        /// <summary>
        /// Takes the current firmware of every device type from the firmware information service:
        /// entries kept in sync get its version and address, device types not known yet are added
        /// (their update stays off until an administrator enables it). False when the service
        /// fails.
        /// </summary>
        internal static bool UpdateDcfFirmwareInfos()
        {
            string instanceId = Settings.Default.InstanceId;
            FisResult result = new FisRestClient.FisRestClient().GetFirmwareAsync(instanceId).Result;
            if (result.Result != FisRestClient.Result.Succeeded)
            {
                ClassTrace.TraceWarning("UpdateDcfFirmwareInfos", "Firmware Information Service failed: {0}", result.Message);
                return false;
            }

            var adapter = new DcfDataAdapter();
            ICollection<FirmwareDcf> known = adapter.GetFirmwareDcfs();
            var changed = new List<FirmwareDcf>();
            foreach (FisFirmware firmware in result.FisData)
            {
                FirmwareDcf entry = known.FirstOrDefault(x =>
                    string.Equals(x.VendorId, firmware.VendorId, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(x.DeviceTypeId, firmware.DeviceTypeId, StringComparison.InvariantCultureIgnoreCase));
                if (entry == null)
                {
                    entry = new FirmwareDcf
                    {
                        VendorId = firmware.VendorId,
                        DeviceTypeId = firmware.DeviceTypeId,
                        UpdateEnabled = false,
                        AutoSyncEnabled = firmware.AutoSyncSupported
                    };
                }
                else if (!entry.AutoSyncEnabled)
                {
                    continue;
                }
                entry.FwVersion = firmware.FirmwareVersion;
                entry.FwUrl = firmware.FirmwareUrl;
                entry.LastSync = DateTime.UtcNow;
                changed.Add(entry);
            }
            adapter.AddFirmwareDcf(changed);
            ClassTrace.TraceInfo("UpdateDcfFirmwareInfos", "{0} firmware entries updated", changed.Count);
            return true;
        }
    }
}

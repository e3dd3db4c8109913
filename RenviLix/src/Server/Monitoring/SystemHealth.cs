/*
 * Builds a snapshot of server health: schema versions, time since the last server ping and phone
 * call, device counts, license state, firmware versions and the configuration confirmations
 * reported by services. One static instance holds the timestamps and confirmations. The internal
 * On... methods update them as events arrive, and GetInfo combines them with live values from the
 * database, device list and license manager.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using RenviLix.Server.Devices;
using System;
using System.Collections.Concurrent;
using System.Linq;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Controller.Common;
using ConnectionManager = IpPbx.Configuration.Controller.Common.ConnectionManager;

namespace RenviLix.Server.Monitoring
{
    public class SystemHealth
    {
        /// <summary>
        /// Holds the latest confirmation per service name; a newer confirmation for the same
        /// service replaces the older one.
        /// </summary>
        public ConcurrentDictionary<string, ServiceConfigurationLoadedConfirmation> _serviceConfigurationLoadedConfirmations;
       
        readonly string _expectedSchemaVersion;
        readonly SDBConnection _dbConnection;
        DateTimeOffset _lastServerPing;
        DateTimeOffset _lastPhoneCall;

        static readonly SystemHealth _systemHealth = new SystemHealth();

        SystemHealth()
        {
            _expectedSchemaVersion = Properties.Settings.Default.ExpectedSchemaVersion;
            _dbConnection = new SDBConnection(ConnectionManager.ConnectionString);
            // Both timestamps stay at MinValue until the first call or ping is recorded.
            _lastPhoneCall = DateTimeOffset.MinValue;
            _lastServerPing = DateTimeOffset.MinValue;
            _serviceConfigurationLoadedConfirmations = new ConcurrentDictionary<string, ServiceConfigurationLoadedConfirmation>();
        }

        internal static void OnServerPing()
        {
            _systemHealth._lastServerPing = DateTimeOffset.UtcNow;
        }
        internal static void OnPhoneCall()
        {
            _systemHealth._lastPhoneCall = DateTimeOffset.UtcNow;
        }

        internal static void OnServerConfirmation(ServiceConfigurationLoadedConfirmation confirmation)
        {
            _systemHealth._serviceConfigurationLoadedConfirmations[confirmation.ServiceName] = confirmation;
        }

        public static SystemHealthInfo GetInfo()
        {
            // Every call queries the database for the current schema version. FirmwareVersions
            // merges devices with the same name and version into one string, e.g. two phones named
            // X on version 1.2 give a single "Name: X, Version: 1.2" entry. LastRegistration is an
            // ISO 8601 round-trip string, or empty when none is recorded.
            var systemHealhtInfo = new SystemHealthInfo
            {
                ExpectedSchemaVersion = _systemHealth._expectedSchemaVersion,
                ActualSchemaVersion = _systemHealth._dbConnection.GetCurrentDacPackVersion().ToString(),
                SecondsSinceLastServerPing = (int) (DateTimeOffset.UtcNow - _systemHealth._lastServerPing).TotalSeconds,
                NumberUserDevices = DeviceListManager.UserDeviceCount(),
                NumberTrunkDevices = DeviceListManager.TrunkDeviceCount(),
                SecondsSinceLastCall = (int) (DateTimeOffset.UtcNow - _systemHealth._lastPhoneCall).TotalSeconds,
                ServerType = LicenseManager.ServerType.ToString(),
                LastRegistration = LicenseManager.LastRegistration == null ? string.Empty : LicenseManager.LastRegistration.Value.DateTime.ToString("o"),
                Licensed = LicenseManager.Licensed,
                FirmwareVersions = DeviceListManager.GetUserDeviceInfoList().Select(x => "Name: " + x.DeviceName + ", Version: " + x.Version).Distinct().ToList(),
                ServiceConfigurationLoadedConfirmations = _systemHealth._serviceConfigurationLoadedConfirmations.Values.ToList()
            };

            return systemHealhtInfo;
        }
    }
}

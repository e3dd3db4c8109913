/*
 * Snapshots a remote connector configuration entity into a TRemoteConnectorConfig and later
 * reports whether a newer entity changes its top-level settings. GetConfig copies the ID, the six
 * fields set by ApplyConfig and each of the four endpoints into separate objects. ChangedConfig
 * re-applies only ApplyConfig's fields onto the snapshot while a ChangeTracker listens, and on any
 * change it forwards the updated snapshot to ChangeManager. The snapshot is kept and mutated
 * across calls, so each detection compares against the values left by the previous one.
 */
using IpPbx.Configuration.Model.Entities;
using RenviLix.ChangeManagement.Logging;
using TRemoteConnectorConfig = RenviLix.Transport.SystemSettings.RemoteConnectorConfig.TRemoteConnectorConfig;
using TEndPoint = RenviLix.Transport.SystemSettings.RemoteConnectorConfig.EndPoint;

namespace RenviLix.ChangeManagement.Detection
{
    public class RemoteConnectorChangeDetection
    {
        readonly GlobalConfigChangeLog _changeLog;
        readonly TRemoteConnectorConfig _orignalConfig;

        public RemoteConnectorChangeDetection(IpPbx.Configuration.Model.Entities.RemoteConnectorConfig config)
        {
            _changeLog = new GlobalConfigChangeLog();
            _orignalConfig = GetConfig(config);
        }

        public bool DetectChanges(IpPbx.Configuration.Model.Entities.RemoteConnectorConfig config)
        {
            // A missing snapshot counts as a change; otherwise the result comes from applying the
            // new entity to the snapshot.
            return _orignalConfig == null || ChangedConfig(_orignalConfig, config);
        }

        internal static TRemoteConnectorConfig GetConfig(IpPbx.Configuration.Model.Entities.RemoteConnectorConfig config)
        {
            var ret = new TRemoteConnectorConfig();
            ret.Id = config.Id;
            ApplyConfig(ret, config);

            // Each endpoint is copied only when present; otherwise the matching snapshot endpoint
            // stays null.
            if (config.AuthenticationEndpoint != null)
            {
                ret.AuthenticationEndpoint = GetConfig(config.AuthenticationEndpoint);
            }
            else
            {
                ret.AuthenticationEndpoint = null;
            }

            if (config.AuthenticationFallbackEndpoint != null)
            {
                ret.AuthenticationFallbackEndpoint = GetConfig(config.AuthenticationFallbackEndpoint);
            }
            else
            {
                ret.AuthenticationFallbackEndpoint = null;
            }

            if (config.ConnectorEndpoint != null)
            {
                ret.ConnectorEndpoint = GetConfig(config.ConnectorEndpoint);
            }
            else
            {
                ret.ConnectorEndpoint = null;
            }

            if (config.ConnectorFallbackEndpoint != null)
            {
                ret.ConnectorFallbackEndpoint = GetConfig(config.ConnectorFallbackEndpoint);
            }
            else
            {
                ret.ConnectorFallbackEndpoint = null;
            }

            return ret;
        }

        internal static TEndPoint GetConfig(IpPbx.Configuration.Model.Entities.EndPoint config)
        {
            var ret = new TEndPoint();
            Helper.ApplyPropertyValues(ret, config);
            return ret;
        }

        static void ApplyConfig(TRemoteConnectorConfig tconfig, IpPbx.Configuration.Model.Entities.RemoteConnectorConfig config)
        {
            tconfig.RootCertificateThumbprint = config.RootCertificateThumbprint;
            tconfig.ServerCertificateThumbprint = config.ServerCertificateThumbprint;
            tconfig.ClientCertificateThumbprint = config.ClientCertificateThumbprint;
            // CertificateMode is stored as its integer value, so the snapshot holds the number
            // rather than the enum.
            tconfig.CertificateMode = (int)config.CertificateMode;
            tconfig.Enabled = config.Enabled;
            tconfig.SystemManagedCertificateSecurity = config.SystemManagedCertificateSecurity;
        }

        internal bool ChangedConfig(TRemoteConnectorConfig config, IpPbx.Configuration.Model.Entities.RemoteConnectorConfig changedConfig)
        {
            var changeTracker = new ChangeTracker(true);

            _changeLog.CurrentName = "Remote Connector Config";
            _changeLog.CurrentID = config.Id;
            config.Log = _changeLog;

            config.PropertyChanged += changeTracker.PropertyChangedEventHandler;

            // Endpoint values are not re-applied here, so differences that exist only in the
            // endpoints do not set the tracker.
            ApplyConfig(config, changedConfig);

            config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
            config.StopLog();

            // The notification goes out only when at least one property event fired, and it
            // carries the snapshot, which now holds the new values.
            if (changeTracker.HasBeenChanged)
            {
                ChangeManager.NotifyRemoteConnectorConfigChanged(config.Id, config);
            }
            return changeTracker.HasBeenChanged;
        }
    }
}

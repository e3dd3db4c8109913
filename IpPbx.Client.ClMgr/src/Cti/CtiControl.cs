/*
 * Wraps the LineMgr client object for CTI pairing and CSTA monitoring, where most methods log and
 * forward a single call. The device list is built by FillDeviceList, which runs either on a
 * background thread started by RequestDeviceList or directly when the notification handler sees a
 * device-list change. FillDeviceList rebuilds CtiDeviceList under ctiLock and then raises
 * CtiDeviceListChanged, and DeviceList hands out copies taken under the same lock. Pairing-state
 * reads and pairing-state notifications both report state 4 whenever a CSTA monitor is running.
 */
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Model;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading;

namespace IpPbx.Client.ClMgr.Cti
{
    /// <summary>
    /// Encapsulates the CTI functionality of the LineMgr
    /// </summary>
    public partial class CtiControl : ICtiControl
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so it is shared by every CtiControl instance.
        /// </summary>
        private static CLMgrLib.ClientLineMgrClass clientLineManager;
        /// <summary>
        /// Guarded by ctiLock: FillDeviceList clears and refills it, and DeviceList copies it,
        /// under that lock.
        /// </summary>
        private List<Device> CtiDeviceList;
        private object ctiLock;
        /// <summary>
        /// Thread started by the last RequestDeviceList call; it is checked so that only one
        /// background fill runs at a time.
        /// </summary>
        private Thread deviceListThread;

        /// <summary>
        /// Occurs when the CTI pairing state has changed in LineMgr
        /// and may have to be updated in UI control.
        /// </summary>
        public event EventHandler<CtiPairingStateChangedFromControlEventArgs> CtiPairingStateChanged;

        /// <summary>
        /// Occurs when the CTI device list has changed in LineMgr.
        /// </summary>
        public event EventHandler<CtiDeviceListChangedFromControlEventArgs> CtiDeviceListChanged;

        /// <summary>
        /// Resets CTI device list to default (first list always contains settings applicable
        /// to using extension "by hand" instead of using a pair device).
        /// </summary>
        private void ResetCtiDeviceList()
        {
            // Callers must hold ctiLock, as FillDeviceList does, because the list is cleared and
            // refilled in place. The fixed first entry has DeviceType 24 and an empty DeviceID,
            // while paired devices get type 22 and their root device id.
            Trace.Info("ResetCtiDeviceList");

            // Clear list.
            CtiDeviceList.Clear();

            // Create unique entry to distinguish it in UI from pair devices.
            var device = new Device
            {
                DeviceName = Properties.Settings.Default.Get("DefaultDeviceName"),
                DeviceType = 24,
                DeviceDescription = Properties.Settings.Default.Get("DefaultDeviceName"),
                DeviceID = string.Empty
            };
            CtiDeviceList.Add(device);
        }

        /// <summary>
        /// Cancels CTI pairing session.
        /// </summary>
        public void CancelCtiPairing()
        {
            Trace.Info(string.Empty);

            clientLineManager.CancelCtiPairing();
        }

        /// <summary>
        /// Returns CTI pairing state.
        /// </summary>
        public ViewModel.Enums.CtiPairingState GetCtiPairingState()
        {
            // The out value is the LineMgr pairing state. A running CSTA monitor overrides it with
            // 4, the same override that OnLineMgrNotification applies, so both paths report the
            // same state.
            clientLineManager.GetCtiPairingState(out uint ctiPairingState);

            if (clientLineManager.IsCstaMonitorStarted() == 1)
            {
                ctiPairingState = 4u;
            }

            return (ViewModel.Enums.CtiPairingState)ctiPairingState;
        }

        /// <summary>
        /// Returns CTI settings.
        /// </summary>
        public CtiSettings GetCtiSettings()
        {
            Trace.Info(string.Empty);

            // LineMgr returns flags as ints; Convert.ToBoolean below maps 0 to false and any other
            // value to true.
            clientLineManager.get_DispCtiSettings(out string controlledNumber,
                                                                out int enableDeliveryTo3Pcc,
                                                                out int useAutopairing,
                                                                out int dissociateActiveCall,
                                                                out int dissociateHeldCall,
                                                                out int dissociateConnectedCall,
                                                                out int slaveBehaviorOnHold,
                                                                out int enableAutoAnswer);

            // dissociateConnectedCall is cast to CtiSlaveType for the fifth argument, and
            // slaveBehaviorOnHold becomes the sixth, a boolean.
            return new CtiSettings(controlledNumber,
                Convert.ToBoolean(enableDeliveryTo3Pcc),
                Convert.ToBoolean(useAutopairing),
                Convert.ToBoolean(dissociateActiveCall),
                Convert.ToBoolean(dissociateHeldCall),
                (ViewModel.Enums.CtiSlaveType)dissociateConnectedCall,
                Convert.ToBoolean(slaveBehaviorOnHold),
                Convert.ToBoolean(enableAutoAnswer));
        }

        /// <summary>
        /// Releases CTI pairing session.
        /// </summary>
        public void ReleaseCtiPairing()
        {
            Trace.Info(string.Empty);

            clientLineManager.ReleaseCtiPairing();
        }

        /// <summary>
        /// Saves CTI settings.
        /// </summary>
        public void SaveCtiSettings()
        {
            Trace.Info(string.Empty);

            clientLineManager.SaveCtiSettings();
        }

        /// <summary>
        /// Sets CTI settings.
        /// </summary>
        public void SetCtiSettings(CtiSettings ctiSettings)
        {
            Trace.Info(string.Empty);

            // Only the controlled number and two flags are passed, each boolean written as 1 or 0;
            // the remaining CtiSettings values are not sent by this call.
            clientLineManager.put_DispCtiSettings(ctiSettings.ControlledNumber,
                                                ctiSettings.EnableDeliveryTo3Pcc ? 1 : 0,
                                                ctiSettings.UseAutopairing ? 1 : 0);
        }

        /// <summary>
        /// Starts CTI pairing session.
        /// </summary>
        public void StartCtiPairing()
        {
            Trace.Info(string.Empty);

            clientLineManager.StartCtiPairing((uint)0);
        }

        public void StartCstaSession()
        {
            Trace.Debug(string.Empty);

            clientLineManager.StartCstaSession();
        }

        public void StopCstaSession()
        {
            Trace.Debug(string.Empty);

            clientLineManager.StopCstaSession();
        }

        public void StartCstaMonitor(string deviceId)
        {
            Trace.Debug(string.Empty);

            clientLineManager.StartCstaMonitor(deviceId);
        }

        public void StopCstaMonitor()
        {
            Trace.Debug(string.Empty);

            clientLineManager.StopCstaMonitor();
        }

        public void SaveCstaPairing(string deviceId)
        {
            Trace.Debug(string.Empty);

            clientLineManager.SaveCstaPairing(deviceId);
        }
        public string GetCstaPairing()
        {
            Trace.Debug(string.Empty);

            // Starts as the empty string, so a failing LineMgr call yields an empty id rather than
            // an exception; only the message is logged.
            string deviceId = "";
            try
            {
                deviceId = clientLineManager.GetCstaPairing();
            }
            catch(Exception ex)
            {
                Trace.Error(ex.Message);
            }
            return deviceId;
        }

        public void SaveCtiPairing(string deviceId)
        {
            Trace.Debug(string.Empty);

            clientLineManager.SaveCtiPairing(deviceId);
        }

        /// <summary>
        /// Splits an id of the form root;x-ippbx-ext=extension. For example, "dev1;x-ippbx-ext=205"
        /// gives root "dev1", extension "205" and true. A null or empty id, an id without the
        /// marker, or one where the marker starts at index 0 (idx &gt; 0 fails) returns false, with
        /// the whole id as root and an empty extension.
        /// </summary>
        private bool SplitExtensionDeviceId(string deviceId, out string rootDeviceId, out string extension)
        {
            if (!string.IsNullOrEmpty(deviceId))
            {
                var idx = deviceId.IndexOf(";x-ippbx-ext=", System.StringComparison.Ordinal);
                if (idx > 0)
                {
                    rootDeviceId = deviceId.Substring(0, idx);
                    extension = deviceId.Substring(idx + ";x-ippbx-ext=".Length);
                    return true;
                }
            }
            rootDeviceId = deviceId;
            extension = string.Empty;
            return false;
        }

        private void FillDeviceList()
        {
            Trace.Debug(string.Empty);

            // The LineMgr call fills these as arrays boxed in object. On failure they stay null
            // and become empty arrays below, so the list still resets to its default entry and the
            // event still fires.
            object deviceNames = null;
            object deviceIds = null;

            // Locking on this instance, separate from ctiLock, stops two fills from querying
            // LineMgr at once without blocking DeviceList readers during the query.
            lock (this)
            {
                try
                {
                    clientLineManager.CstaPhonePairingList(out deviceNames, out deviceIds);
                }
                catch (Exception ex)
                {
                    Trace.Error(ex.Message);
                }
            }
            var names = deviceNames != null ? (string[])deviceNames : new string[0];
            var ids = deviceIds != null ? (string[])deviceIds : new string[0];

            lock (ctiLock)
            {
                // Reset CTI device list.
                ResetCtiDeviceList();

                // Holds the root id of the last added entry, so an entry is skipped when its root
                // matches the one just before it. For example, ids "A;x-ippbx-ext=1",
                // "A;x-ippbx-ext=2", "B" add A and B only, while A, B, A adds all three. An empty
                // id in first position equals this initial value and is skipped.
                string currentDevice = string.Empty;
                // Fill list
                for (var i = 0; i < names.Length; i++)
                {
                    SplitExtensionDeviceId(ids[i], out var rootDeviceId, out _);

                    if (rootDeviceId == currentDevice)
                    {
                        continue;
                    }
                    Trace.Info("Add CSTA device with id: " + rootDeviceId);
                    CtiDeviceList.Add(new Device
                    {
                        DeviceName = names[i],
                        DeviceType = 22,
                        DeviceDescription = names[i],
                        // DeviceId device; ';x-ippbx-ext=' removed if present
                        DeviceID = rootDeviceId
                    });
                    currentDevice = rootDeviceId;
                }
            }

            // Notify about device list changed.
            CtiDeviceListChanged?.Invoke(this, new CtiDeviceListChangedFromControlEventArgs());
        }

        /// <summary>
        /// Returns at once if an earlier fill thread is still alive, so that thread's
        /// CtiDeviceListChanged event is the only result of this call. Otherwise a new thread runs
        /// FillDeviceList, and the call returns without waiting.
        /// </summary>
        public void RequestDeviceList()
        {
            Trace.Debug(string.Empty);

            // Return if thread still alive.
            if ((deviceListThread != null) && deviceListThread.IsAlive)
            {
                return;
            }

            deviceListThread = new Thread(FillDeviceList);
            deviceListThread.Start();
        }

        public List<Device> DeviceList
        {
            get
            {
                Trace.Debug(string.Empty);

                lock (ctiLock)
                {
                    // Callers get a copy taken under the lock, which a later fill does not change.
                    return new List<Device>(CtiDeviceList);
                }
            }
        }

        /// <summary>
        /// True whenever LineMgr reports any non-zero value.
        /// </summary>
        public bool IsCstaMonitorStarted => Convert.ToBoolean(clientLineManager.IsCstaMonitorStarted());

        /// <summary>
        /// Maps LineMgr message codes to events. A pairing change is forwarded with the same
        /// override to 4 while a CSTA monitor runs. A device-list change runs FillDeviceList
        /// synchronously on the calling thread rather than through RequestDeviceList, so it
        /// bypasses that method's one-thread check.
        /// </summary>
        private void OnLineMgrNotification(int msg, int param)
        {
            // Switch on messages coming from LineMgr.
            switch ((Message)msg)
            {
                case Message.CtiPairingStateChanged:
                    Trace.Info("CtiPairingStateChanged " + param);
                    if (clientLineManager.IsCstaMonitorStarted() == 1)
                    {
                        param = 4;
                    }
                    CtiPairingStateChanged?.Invoke(this, new CtiPairingStateChangedFromControlEventArgs((ViewModel.Enums.CtiPairingState)param));
                    break;

                case Message.CtiDeviceListChanged:
                    Trace.Info("CtiDeviceListChanged " + param);
                    FillDeviceList();
                    break;
                default:
                    // ignore
                    break;
            }
        }
    }
}

/*
 * Declares CTI pairing and CSTA control: getting, setting and saving settings, starting,
 * cancelling and releasing pairing, starting and stopping a CSTA session and a monitor on a device
 * id, saving pairings and requesting the device list. Events report changes to the pairing state
 * and the device list.
 */
using System;
using System.Collections.Generic;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Model;

namespace IpPbx.Client.ClMgr.Cti
{
    public interface ICtiControl
    {
        event EventHandler<CtiPairingStateChangedFromControlEventArgs> CtiPairingStateChanged;

        event EventHandler<CtiDeviceListChangedFromControlEventArgs> CtiDeviceListChanged;

        void CancelCtiPairing();

        CtiPairingState GetCtiPairingState();

        CtiSettings GetCtiSettings();

        void ReleaseCtiPairing();
        
        void SaveCtiSettings();

        void SetCtiSettings(CtiSettings ctiSettings);

        void StartCtiPairing();
        
        void StartCstaSession();
 
        void StopCstaSession();

        void StartCstaMonitor(string deviceId);

        void StopCstaMonitor();

        void SaveCstaPairing(string deviceId);

        string GetCstaPairing();
        
        void SaveCtiPairing(string deviceId);

        void RequestDeviceList();
        
        List<Device> DeviceList { get; }

        bool IsCstaMonitorStarted { get; }

    }
}

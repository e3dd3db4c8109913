/*
 * Event data carrying the CTI pairing state that came with a pairing-state change; the state is
 * fixed at construction.
 */
using IpPbx.Client.ViewModel.Enums;
using System;

namespace IpPbx.Client.ClMgr.Cti
{
    public class CtiPairingStateChangedFromControlEventArgs : EventArgs
    {
        public CtiPairingStateChangedFromControlEventArgs(CtiPairingState ctiPairingState)
        {
            CtiPairingState = ctiPairingState;
        }

        public CtiPairingState CtiPairingState { get; private set; }
    }
}

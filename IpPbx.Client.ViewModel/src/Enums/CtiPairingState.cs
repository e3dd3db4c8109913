/*
 * Numbers the CTI session states from -1 up to CtiSessMaxStates, whose 6 follows the last state,
 * 5.
 */
namespace IpPbx.Client.ViewModel.Enums
{
    public enum CtiPairingState
    {
        CtiSessNone = -1,
        CtiSessIdle = 0,
        CtiSessMasterWaiting4Ind = 1,
        CtiSessMasterPairing = 2,
        CtiSessSlavePairing = 3,
        CtiSessMasterPaired = 4,
        CtiSessSlavePaired = 5,
        CtiSessMaxStates = 6
    }
}

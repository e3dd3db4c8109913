/*
 * Line states as integer codes from 0 to 16, plus PubLSNone at -1.
 */
namespace IpPbx.Client.Interfaces
{
    public enum PubCLMgrLineState
    {
        /// <summary>
        /// This is the only negative value, so it never collides with the contiguous codes that
        /// start at 0.
        /// </summary>
        PubLSNone = -1,
        PubLSInactive = 0,
        PubLSHookOffInternal = 1,
        PubLSHookOffExternal = 2,
        PubLSRinging = 3,
        PubLSDialing = 4,
        PubLSAlerting = 5,
        PubLSKnocking = 6,
        PubLSBusy = 7,
        PubLSActive = 8,
        PubLSOnHold = 9,
        PubLSConferenceActive = 10,
        PubLSConferenceOnHold = 11,
        PubLSTerminated = 12,
        PubLSTransferring = 13,
        PubLSDisabled = 14,
        PubLSDirectCall = 15,
        PubLSWaitingForControlledDev = 16
    }
}

// Stands in for the line manager's interop assembly (IpPbx.CLMgrLib, a native COM server of the desktop client):
// the line interface, line details and line states that IpPbx.Client.PlugIns.ContactStore.HttpServer (ContactStoreHttpServer) calls.
using System.Runtime.InteropServices;

namespace IpPbx.CLMgrLib
{
    /// <summary>
    /// Line states of the line manager. Empty is an idle line; the others are the states IpPbx.Client.PlugIns.ContactStore.HttpServer asks for.
    /// </summary>
    public enum CLMgrLineStates
    {
        CLMgr_LineState_Empty,
        CLMgr_LineState_Call,
        CLMgr_LineState_ConferenceSingleStep,
        CLMgr_LineState_Conferencing,
        CLMgr_LineState_ConferenceOnHold,
        CLMgr_LineState_PortalConference,
        CLMgr_LineState_EarlyMedia,
        CLMgr_LineState_Inactive,
        CLMgr_LineState_RingBack,
        CLMgr_LineState_OnHold,
        CLMgr_LineState_BlindTransfer,
        CLMgr_LineState_ConsultTransfer,
        CLMgr_LineState_ConsultTransferOnHold,
        CLMgr_LineState_TransferOnHold,
        CLMgr_LineState_BridgeConference,
        CLMgr_LineState_Conferenced,
        CLMgr_LineState_PartyOnHold,
        CLMgr_LineState_PseudoCall,
        CLMgr_LineState_DialtoneMic,
        CLMgr_LineState_DigitsDialed,
        CLMgr_LineState_DestinationBusy
    }

    /// <summary>
    /// Details of the call on a line (same layout as the public PubCLMgrLineDetails).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct CLMgrLineDetails
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sAcknowledgedDialstring;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sPeerNumber;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sPeerName;
        public uint m_dwPeerIpAddress;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sCalledExtension;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sCalledName;
        public int m_bIsDirectCall;
        public int m_bCallWasRedirected;
        public int m_bIsGroupCall;
        public int m_bIsRecording;
        public int m_bIsOutgoing;
        public int m_bIsInternalCall;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sRedirectedFromNumber;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sRedirectedFromName;
    }

    /// <summary>
    /// One line of the line manager.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F8E55369-4C00-11D3-80BC-00105A653379")]
    public interface IClientLine2
    {
        void GetState(out CLMgrLineStates pState);
        void GetDetails(out CLMgrLineDetails pDetails);
    }
}

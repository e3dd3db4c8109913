// Stands in for the line manager's interop assembly (IpPbx.CLMgrLib, a native COM server of the desktop client):
// these declarations were embedded in IpPbxOutlookAccess (src/IpPbx/CLMgrLib/ClientLineMgrPubInternal.cs) and are built from here for all callers.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.CSharp.RuntimeBinder;

namespace IpPbx.CLMgrLib
{
    /// <summary>
    /// Field order, BSTR marshaling and Pack 4 must match the native structure exactly. The m_b
    /// fields are 32-bit ints, not bool.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct PubCLMgrLineDetails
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
        public int m_bIsBlindCallTransferDestination;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sBlindCallTransferSourceNumber;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sBlindCallTransferSourceName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_sChargingDetails;
        public int m_iNuberOfConferenceParticipants;
        public int m_DiscReason;
        /// <summary>
        /// These two fields embed the 7-byte date structure by value.
        /// </summary>
        public __MIDL___MIDL_itf_CLMgr_0000_0000_0003 m_ConnectionStartTime;
        public __MIDL___MIDL_itf_CLMgr_0000_0000_0003 m_ConnectionFinishedTime;
    }

    /// <summary>
    /// Year (2 bytes) plus five single bytes makes 7 bytes. Pack 2 pads the structure to 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct __MIDL___MIDL_itf_CLMgr_0000_0000_0003
    {
        public ushort year;
        public byte month;
        public byte day;
        public byte hour;
        public byte minute;
        public byte second;
    }

    /// <summary>
    /// These are COM interop types matched by GUID, so the GUIDs must stay unchanged.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F8E55366-4C00-11D3-80BC-00105A653379")]
    public interface IClientLineMgrEventsPub
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PubOnLineMgrNotification([In] int msg, [In] int param);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F8E55367-4C00-11D3-80BC-00105A653379")]
    public interface IClientLineMgrPub
    {
        /// <summary>
        /// Declaration order defines the vtable slots after IUnknown. Methods return void, so a
        /// failing HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PubGetNumberOfLines(out int pNumberOfLines);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PubGetLine([In] int iLineNumber, [MarshalAs(UnmanagedType.Interface)] out IClientLinePub ppIClientLinePub);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PubConvertNumber([In] uint Style, [In, MarshalAs(UnmanagedType.BStr)] string NumberFrom, [MarshalAs(UnmanagedType.BStr)] out string pNumberTo);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F8E55368-4C00-11D3-80BC-00105A653379")]
    public interface IClientLinePub
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PubGetState(out int piState);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PubGetDetails(out PubCLMgrLineDetails pDetails);
    }
}

// Stands in for the records of the PBX server's standby keep-alive type library (SnapinIfKeepAlive) that
// IpPbxSrvRCW reads: a client's state (52 bytes) and the server's state (68 bytes, followed by one
// client record per connected client). The offsets are those the wrapper walks by hand.
using System.Runtime.InteropServices;

/// <summary>Keep-alive state of one connected client.</summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
public unsafe struct __MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0002
{
    [FieldOffset(0)] public int m_eClientType;
    [FieldOffset(4)] public int m_sName;
    [FieldOffset(8)] public int m_sPrimaryInstance;
    [FieldOffset(12)] public uint m_uTimeout;
    [FieldOffset(16)] public int m_bBoundToMss;
    [FieldOffset(20)] public int m_bBoundToSss;
    [FieldOffset(24)] public ushort m_u16Port;
    [FieldOffset(26)] public fixed byte m_IpAddress[16];
    [FieldOffset(44)] public int m_bActive;
    [FieldOffset(48)] public int m_bIsAlive;
}

/// <summary>Keep-alive state of a server; the four 16-bit version parts sit at 8 to 16 and the
/// 16-byte server address at 42 to 58, read by offset.</summary>
[StructLayout(LayoutKind.Explicit, Size = 68)]
public struct __MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003
{
    [FieldOffset(0)] public uint m_uTimeoutIntervalMilliSeconds;
    [FieldOffset(4)] public int m_bIsMss;
    [FieldOffset(16)] public int m_bActive;
    [FieldOffset(20)] public ushort m_u16Port;
    [FieldOffset(24)] public int m_bSendKeepAliveMessages;
    [FieldOffset(28)] public int m_bConnectedToPeerServer;
    [FieldOffset(32)] public uint m_u32ActiveSince;
    [FieldOffset(36)] public int m_sRemoteServer;
    [FieldOffset(40)] public ushort m_u16RemoteServersPort;
    [FieldOffset(60)] public int m_bPeerServerAuthenticated;
    [FieldOffset(64)] public uint m_uNumConnectedClients;
}

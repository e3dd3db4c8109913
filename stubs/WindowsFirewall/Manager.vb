' Stands in for the Windows Firewall (pre-Vista) COM interfaces INetFwMgr, INetFwPolicy,
' INetFwProfile, INetFwAuthorizedApplications and INetFwAuthorizedApplication (netfw.h of the
' Windows SDK; objects made from the ProgIDs HNetCfg.FwMgr and HNetCfg.FwAuthorizedApplication).
' Dispatch declarations with the SDK's IIDs and DISPIDs, only the members the product calls.
Imports System.Runtime.InteropServices

Namespace WindowsFirewall

    ''' <summary>INetFwMgr: the firewall manager.</summary>
    <ComImport, Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwMgr
        <DispId(1)>
        ReadOnly Property LocalPolicy As INetFwPolicy
    End Interface

    ''' <summary>INetFwPolicy: the local firewall policy.</summary>
    <ComImport, Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwPolicy
        <DispId(1)>
        ReadOnly Property CurrentProfile As INetFwProfile
    End Interface

    ''' <summary>INetFwProfile: the settings of one firewall profile.</summary>
    <ComImport, Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwProfile
        <DispId(10)>
        ReadOnly Property AuthorizedApplications As INetFwAuthorizedApplications
    End Interface

    ''' <summary>INetFwAuthorizedApplications: the applications allowed through a profile.</summary>
    <ComImport, Guid("644EFD52-CCF9-486C-97A2-39F352570B30"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwAuthorizedApplications
        <DispId(2)>
        Sub Add(<MarshalAs(UnmanagedType.Interface)> app As INetFwAuthorizedApplication)
    End Interface

    ''' <summary>INetFwAuthorizedApplication: one application allowed through the firewall.</summary>
    <ComImport, Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwAuthorizedApplication
        <DispId(1)>
        Property Name As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(2)>
        Property ProcessImageFileName As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(4)>
        Property Scope As NET_FW_SCOPE_

        <DispId(5)>
        Property RemoteAddresses As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(6)>
        Property Enabled As Boolean
    End Interface

End Namespace

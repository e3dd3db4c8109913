' Stands in for the Windows Firewall with Advanced Security COM interfaces INetFwPolicy2,
' INetFwRules and INetFwRule (netfw.h of the Windows SDK; objects made from the ProgIDs
' HNetCfg.FwPolicy2 and HNetCfg.FWRule). Dispatch declarations with the SDK's IIDs and DISPIDs,
' only the members the product calls.
Imports System.Collections
Imports System.Runtime.InteropServices
Imports System.Runtime.InteropServices.CustomMarshalers

Namespace WindowsFirewall

    ''' <summary>INetFwPolicy2: the firewall policy of the computer.</summary>
    <ComImport, Guid("98325047-C671-4174-8D81-DEFCD3F03186"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwPolicy2
        ''' <summary>The active profiles, a bit set of NET_FW_PROFILE_TYPE2_.</summary>
        <DispId(1)>
        ReadOnly Property CurrentProfileTypes As Integer

        ''' <summary>The rules of all profiles.</summary>
        <DispId(7)>
        ReadOnly Property Rules As INetFwRules

        ''' <summary>Enables or disables every rule of a group for the given profiles.</summary>
        <DispId(9)>
        Sub EnableRuleGroup(profileTypesBitmask As Integer, <MarshalAs(UnmanagedType.BStr)> group As String, enable As Boolean)

        ''' <summary>The default action for outbound traffic of one profile.</summary>
        <DispId(13)>
        ReadOnly Property DefaultOutboundAction(profileType As NET_FW_PROFILE_TYPE2_) As NET_FW_ACTION_
    End Interface

    ''' <summary>INetFwRules: the collection of firewall rules.</summary>
    <ComImport, Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwRules
        <DispId(2)>
        Sub Add(<MarshalAs(UnmanagedType.Interface)> rule As INetFwRule)

        <DispId(3)>
        Sub Remove(<MarshalAs(UnmanagedType.BStr)> name As String)

        <DispId(-4)>
        Function GetEnumerator() As <MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef:=GetType(EnumeratorToEnumVariantMarshaler))> IEnumerator
    End Interface

    ''' <summary>INetFwRule: one firewall rule.</summary>
    <ComImport, Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface INetFwRule
        <DispId(1)>
        Property Name As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(3)>
        Property ApplicationName As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(5)>
        Property Protocol As Integer

        <DispId(6)>
        Property LocalPorts As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(7)>
        Property RemotePorts As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(8)>
        Property LocalAddresses As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(9)>
        Property RemoteAddresses As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(11)>
        Property Direction As NET_FW_RULE_DIRECTION_

        <DispId(14)>
        Property Enabled As Boolean

        <DispId(15)>
        Property Grouping As <MarshalAs(UnmanagedType.BStr)> String

        <DispId(16)>
        Property Profiles As Integer

        <DispId(18)>
        Property Action As NET_FW_ACTION_
    End Interface

End Namespace

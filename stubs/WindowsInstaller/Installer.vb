' Stands in for the Windows Installer automation interface Installer and its StringList (msi.dll's type
' library; the object made from the ProgID WindowsInstaller.Installer). Dispatch declarations with the
' IIDs and DISPIDs of msi.dll's automation, only the members the product calls.
Imports System.Collections
Imports System.Runtime.InteropServices
Imports System.Runtime.InteropServices.CustomMarshalers

Namespace WindowsInstaller

    ''' <summary>Installer: the Windows Installer's automation object.</summary>
    <ComImport, Guid("000C1090-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface Installer
        ''' <summary>A property of an installed product (e.g. "InstallLocation").</summary>
        <DispId(18)>
        ReadOnly Property ProductInfo(<MarshalAs(UnmanagedType.BStr)> product As String, <MarshalAs(UnmanagedType.BStr)> attribute As String) As <MarshalAs(UnmanagedType.BStr)> String

        ''' <summary>The key path of a component of an installed product.</summary>
        <DispId(31)>
        ReadOnly Property ComponentPath(<MarshalAs(UnmanagedType.BStr)> product As String, <MarshalAs(UnmanagedType.BStr)> component As String) As <MarshalAs(UnmanagedType.BStr)> String

        ''' <summary>The product codes of the installed products that share an upgrade code.</summary>
        <DispId(40)>
        ReadOnly Property RelatedProducts(<MarshalAs(UnmanagedType.BStr)> upgradeCode As String) As StringList
    End Interface

    ''' <summary>StringList: a read-only list of strings.</summary>
    <ComImport, Guid("000C1095-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface StringList
        Inherits IEnumerable

        <DispId(-4)>
        Shadows Function GetEnumerator() As <MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef:=GetType(EnumeratorToEnumVariantMarshaler))> IEnumerator

        <DispId(1)>
        ReadOnly Property Count As Integer
    End Interface

End Namespace

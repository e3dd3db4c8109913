using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    /// <summary>
    /// Resolves a phone number to the name of its contact. IUnknown-based: the method order is the vtable layout. The IID is this build's own.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1c5f9d29-b6f9-4103-a07a-ba70fa5097eb")]
    [AutomationProxy(false)]
    public interface IResolverAddIn
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ResolveNumber([In, MarshalAs(UnmanagedType.BStr)] string number, [MarshalAs(UnmanagedType.BStr)] out string name);
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    /// <summary>
    /// Shows the contact of a number, creating it when asked. IUnknown-based. The IID is this build's own.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8df32f5f-ea73-44a7-abbf-fefdfb999345")]
    [AutomationProxy(false)]
    public interface IClientContactAddIn
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ShowContact([In, MarshalAs(UnmanagedType.BStr)] string number, [In, MarshalAs(UnmanagedType.BStr)] string name,
            [In, MarshalAs(UnmanagedType.Bool)] bool createIfDoesNotExist, [In, MarshalAs(UnmanagedType.Bool)] bool popUp);
    }
}

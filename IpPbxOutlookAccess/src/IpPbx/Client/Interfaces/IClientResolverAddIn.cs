/*
 * Declares an IUnknown-based COM interface that maps a phone number string to a name and reports
 * the number format it expects. Both methods return HRESULTs directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("f8e55371-4c00-11d3-80bc-00105a653379")]
    [AutomationProxy(false)]
    public interface IClientResolverAddIn
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ResolveNumber(
            [In, MarshalAs(UnmanagedType.BStr)] string number,
            [MarshalAs(UnmanagedType.BStr)] out string name);

        /// <summary>
        /// Marshaled as an unsigned 32-bit value while exposed to C# as int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetPreferredNumberStyle([MarshalAs(UnmanagedType.U4)] out int preferredNumberStyle);
    }
}

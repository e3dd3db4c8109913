/*
 * Declares an IUnknown-based COM lifecycle interface for a client add-in, with setup and teardown
 * calls around its name and version queries. Every method returns its HRESULT as an int instead of
 * throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("f8e55372-4c00-11d3-80bc-00105a653379")]
    [AutomationProxy(false)]
    public interface IClientAddInLoader
    {
        /// <summary>
        /// The reserved argument is marshaled as an unsigned 32-bit value, though C# declares it as
        /// int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int Initialize([In, MarshalAs(UnmanagedType.U4)] int reserved);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetName([MarshalAs(UnmanagedType.BStr)] out string name);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetVersion([MarshalAs(UnmanagedType.BStr)] out string version);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int UnInitialize([In, MarshalAs(UnmanagedType.U4)] int reserved);
    }
}

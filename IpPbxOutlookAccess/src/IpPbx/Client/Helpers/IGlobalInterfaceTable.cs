/*
 * Declares the COM Global Interface Table, which stores an interface pointer under a cookie that
 * other apartments use to fetch it.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Helpers
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000146-0000-0000-C000-000000000046")]
    public interface IGlobalInterfaceTable
    {
        /// <summary>
        /// The returned cookie is the key for the later revoke and get calls.
        /// </summary>
        uint RegisterInterfaceInGlobal
        (
           [MarshalAs(UnmanagedType.IUnknown)] Object pUnk,
           [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid
        );

        void RevokeInterfaceFromGlobal(uint dwCookie);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        Object GetInterfaceFromGlobal(uint dwCookie, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid);
    }
}

/*
 * Declares an IUnknown-based COM interface that looks up an appointment for a name and reports the
 * plugin's name and version. Both methods return raw HRESULTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("f8e555f3-4c00-11d3-80bc-00105a653379")]
    [AutomationProxy(false)]
    public interface ICalenderSearchAddIn2
    {
        /// <summary>
        /// PreserveSig keeps a failure as a returned HRESULT instead of an exception. pEndTime is a
        /// double, and pIsPrivate marshals as a four-byte Win32 BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int HasAppointment(
            [In, MarshalAs(UnmanagedType.BStr)] string name,
            out double pEndTime,
            [MarshalAs(UnmanagedType.Bool)] out bool pIsPrivate,
            out int pType,
            [MarshalAs(UnmanagedType.BStr)] out string pSubject);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetPluginInformation(
            [MarshalAs(UnmanagedType.BStr)] out string pName,
            [MarshalAs(UnmanagedType.BStr)] out string pVersion);
    }
}

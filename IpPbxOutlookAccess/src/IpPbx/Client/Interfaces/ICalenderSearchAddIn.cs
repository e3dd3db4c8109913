/*
 * Declares the COM interface through which the phone client asks the e-mail client link for
 * calendar and recipient services. Each method is PreserveSig, so an HRESULT comes back as the int
 * result and is not raised as an exception. Strings cross as BSTR, and bools as 4-byte Win32 BOOL.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    /// <summary>
    /// Calendar and recipient services of the e-mail client link: free/busy, resolving a recipient, meeting
    /// and task requests, e-mails, the calendar and whether the client runs. IUnknown-based: the method order is the vtable layout. The IID is this build's own: the
    /// phone client's is not known here.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("b563a4ff-8001-4eb8-8796-340b8939fc7f")]
    [AutomationProxy(false)]
    public interface ICalenderSearchAddIn
    {
        /// <summary>
        /// currentStateTill and nextStateTill are OLE Automation dates: the example turns them into
        /// times with DateTime.FromOADate. Each state comes with its end time.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int FreeBusy([In, MarshalAs(UnmanagedType.BStr)] string name, out int currentState, out double currentStateTill,
            out int nextState, out double nextStateTill);


        /// <summary>
        /// The resolved name, address and flags come back as out values. showDetails is the only
        /// input besides the search text.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ResolveRecipient([In, MarshalAs(UnmanagedType.BStr)] string searchString,
            [MarshalAs(UnmanagedType.BStr)] out string resolvedName,
            [MarshalAs(UnmanagedType.BStr)] out string resolvedEMailAddress,
            [MarshalAs(UnmanagedType.Bool)] out bool isResolved, [MarshalAs(UnmanagedType.Bool)] out bool isExchangeUser,
            [In, MarshalAs(UnmanagedType.Bool)] bool showDetails);


        /// <summary>
        /// The recipient is given as an e-mail address in the example.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateMeetingRequest([In, MarshalAs(UnmanagedType.BStr)] string recipient,
            [In, MarshalAs(UnmanagedType.BStr)] string subject, [In, MarshalAs(UnmanagedType.BStr)] string body);


        /// <summary>
        /// The example passes an alias rather than a display name here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int OpenCalendar([In, MarshalAs(UnmanagedType.BStr)] string recipient);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateTaskRequest([In, MarshalAs(UnmanagedType.BStr)] string recipient,
            [In, MarshalAs(UnmanagedType.BStr)] string subject, [In, MarshalAs(UnmanagedType.BStr)] string body);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateEMail([In, MarshalAs(UnmanagedType.BStr)] string recipient,
            [In, MarshalAs(UnmanagedType.BStr)] string subject, [In, MarshalAs(UnmanagedType.BStr)] string body);

        /// <summary>
        /// Reports through the out BOOL, not through the HRESULT, whether the e-mail client is
        /// running. New methods must go after this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int IsOfficeRunning([MarshalAs(UnmanagedType.Bool)] out bool bRunning);
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    /// <summary>
    /// Writes a call into the e-mail client's journal; startDate is an OLE Automation date. IUnknown-based.
    /// The IID is this build's own.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7482c1d6-b48f-4b3e-88cc-9c69cfa5102f")]
    [AutomationProxy(false)]
    public interface IClientJournalAddIn
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateJournalEntry([In, MarshalAs(UnmanagedType.BStr)] string subject, [In, MarshalAs(UnmanagedType.BStr)] string body,
            [In] int duration, [In, MarshalAs(UnmanagedType.BStr)] string charging, [In] double startDate,
            [In, MarshalAs(UnmanagedType.Bool)] bool popUp);
    }
}

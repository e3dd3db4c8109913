using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    /// <summary>
    /// Searches the contacts for a text and adds the hits to the phone client's result collection
    /// (an INameNumberSearchResultCollection). IUnknown-based. The IID is this build's own.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("ab9158c6-d46a-407c-b799-d53a5bd66f8a")]
    [AutomationProxy(false)]
    public interface IFulltextSearchAddIn
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int FulltextSearchInContacts([In, MarshalAs(UnmanagedType.BStr)] string searchText,
            [In, MarshalAs(UnmanagedType.Bool)] bool enableSearchInNumbers,
            [In, MarshalAs(UnmanagedType.IUnknown)] object searchResultCollection);
    }
}

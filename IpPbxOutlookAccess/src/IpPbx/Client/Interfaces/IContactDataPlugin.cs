/*
 * Declares an IUnknown-based COM interface for a contact data source. It identifies the plugin,
 * fetches or searches contacts, reads free/busy state and resolves a contact to a mail recipient.
 * Every method keeps its HRESULT as the return value, so callers check it before using the out
 * values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("f8e55612-4c00-11d3-80bc-00105a653379")]
    [AutomationProxy(false)]
    public interface IContactDataPlugin
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetContactDataPluginID([MarshalAs(UnmanagedType.BStr)] out string pluginID);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetContactDataPluginName([MarshalAs(UnmanagedType.BStr)] out string name);

        /// <summary>
        /// The contact comes back as object with no declared interface, so callers cast it
        /// themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetContactByID(string contactID, out object contact);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int SearchContacts(string searchString, out object val);

        /// <summary>
        /// Times are doubles and states are ints; the interface gives neither a unit nor a set of
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetFreeBusyInfo(string contactId, out int currentState, out double currentStateTill, out int nextState, out double nextStateTill);

        /// <summary>
        /// isResolved and isRealUser marshal as four-byte BOOLs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ResolveRecipientById(
            string contactId,
            [MarshalAs(UnmanagedType.BStr)] out string resolvedName,
            [MarshalAs(UnmanagedType.BStr)] out string resolvedEMailAddress,
            [MarshalAs(UnmanagedType.Bool)] out bool isResolved,
            [MarshalAs(UnmanagedType.Bool)] out bool isRealUser);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Error)]
        int ShowContactEx(string contactId);
    }
}

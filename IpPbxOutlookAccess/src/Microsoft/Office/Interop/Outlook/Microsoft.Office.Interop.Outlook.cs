/*
 * Declares local COM views of the Outlook NameSpace and TaskItem interfaces, so managed code can
 * call a running Outlook through them. Each interface is bound to its COM counterpart by its Guid,
 * and TypeIdentifier lets the runtime treat it as equivalent to any interop type with the same
 * identity. A namespace hands out folders, items, recipients and the global address list, and a
 * task item exposes its text fields, owner, recipients and display. Strings cross the boundary as
 * BSTRs, and optional object arguments cross as VARIANTs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// COM view of the Outlook session namespace; the runtime forwards each call to the COM object,
    /// and DispId is the dispatch identifier used when a member is reached by late binding.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("00063002-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifier]
    public interface _NameSpace
    {
        /// <summary>
        /// Takes a name passed as a BSTR and returns a Recipient interface pointer wrapped in a
        /// runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(8458)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Recipient CreateRecipient([global::System.Runtime.InteropServices.In()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string RecipientName);
        /// <summary>
        /// The OlDefaultFolders value is passed by value as its underlying integer, and the folder
        /// comes back as an interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8459)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::Microsoft.Office.Interop.Outlook.MAPIFolder GetDefaultFolder([System.Runtime.InteropServices.In] OlDefaultFolders FolderType);
        /// <summary>
        /// Looks up a folder by its entry ID string; EntryIDStore is an optional VARIANT, so
        /// callers may omit it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(8456)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::Microsoft.Office.Interop.Outlook.MAPIFolder GetFolderFromID([global::System.Runtime.InteropServices.In()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryIDFolder, [global::System.Runtime.InteropServices.In()][global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object EntryIDStore);
        /// <summary>
        /// Returns the item as a plain IDispatch object, so callers must cast it to a concrete item
        /// interface such as _TaskItem before using typed members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8457)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetItemFromID([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryIDItem, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object EntryIDStore);
        /// <summary>
        /// Needs a Recipient object, such as one returned by CreateRecipient, together with the
        /// folder kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(8460)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::Microsoft.Office.Interop.Outlook.MAPIFolder GetSharedDefaultFolder([global::System.Runtime.InteropServices.In()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::Microsoft.Office.Interop.Outlook.Recipient Recipient, [global::System.Runtime.InteropServices.In()] global::Microsoft.Office.Interop.Outlook.OlDefaultFolders FolderType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(64261)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        AddressList GetGlobalAddressList();
    }

    /// <summary>
    /// COM view of an Outlook task item; each property declares its getter and setter under the
    /// same DispId, and values are converted to and from BSTRs on every access.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("00063035-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifier]
    public interface _TaskItem
    {
        /// <summary>
        /// Assigning a .NET string hands it to Outlook as a BSTR, and each read returns a new
        /// managed string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(37120)]
        string Body
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(37120)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(37120)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [global::System.Runtime.InteropServices.DispId(55)]
        string Subject
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(55)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(55)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Shows the task in an Outlook window; Modal is an optional VARIANT and can be omitted.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(61606)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([Optional][System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// Read and written as a BSTR, the same way as Body and Subject.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(33055)]
        string Owner
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(33055)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(33055)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Read-only here, because only a getter is declared; it returns the Recipients collection
        /// as an interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(63508)]
        Recipients Recipients
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(63508)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}

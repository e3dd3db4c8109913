// Stands in for the line manager's interop assembly (IpPbx.CLMgrLib, a native COM server of the desktop client):
// these declarations were embedded in IpPbxOutlookAccess (src/IpPbx/CLMgrLib/OutlookComInterop.cs) and are built from here for all callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.CSharp.RuntimeBinder;

namespace IpPbx.CLMgrLib
{
    /// <summary>
    /// Property access goes through dispatch IDs 1 to 3, so the DispId values must match the type
    /// library.
    /// </summary>
    [Guid("F8E55542-4C00-11D3-80BC-00105A653379")]
    [ComImport]
    public interface INameNumberSearchResult
    {
        [DispId(1)]
        string Name { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        string Number { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        string Description { [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Item, dispatch ID 0, is the default member. Inheriting IEnumerable lets foreach walk the
    /// collection.
    /// </summary>
    [Guid("F8E55543-4C00-11D3-80BC-00105A653379")]
    [DefaultMember("Item")]
    [ComImport]
    public interface INameNumberSearchResultCollection : IEnumerable
    {
        /// <summary>
        /// The index travels as a VARIANT.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
        /// <summary>
        /// CreateItem and AddItem pass items as IDispatch.
        /// </summary>
        [DispId(2)]
        object CreateItem { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddItem([In][MarshalAs(UnmanagedType.IDispatch)] object pVal);
    }
}

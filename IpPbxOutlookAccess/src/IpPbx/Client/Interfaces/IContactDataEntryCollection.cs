/*
 * Declares an IDispatch-based collection that exposes a count, enumeration and an item lookup
 * keyed by object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [Guid("f8e55613-4c00-11d3-80bc-00105a653379")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [AutomationProxy(false)]
    public interface IContactDataEntryCollection : IEnumerable
    {
        [DispId(1)]
        int Count { get; }

        /// <summary>
        /// Dispatch ID 0 makes Item the default member for late-bound index access.
        /// </summary>
        [DispId(0)]
        object Item(object index);
    }
}

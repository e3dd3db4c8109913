/*
 * Declares a read-only IDispatch item that holds an ID, a name and a value as strings, each on a
 * fixed dispatch ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [Guid("f8e55610-4c00-11d3-80bc-00105a653379")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [AutomationProxy(false)]
    public interface IGenericNameValueItem
    {
        [DispId(1)]
        string ID { get; }

        [DispId(2)]
        string Name { get; }

        [DispId(3)]
        string Value { get; }
    }
}

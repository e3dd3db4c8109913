/*
 * Declares a read-only, IDispatch-based COM view of one contact record. Each property is bound to
 * a fixed dispatch ID, so late-bound callers reach it by number.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("f8e55611-4c00-11d3-80bc-00105a653379")]
    [AutomationProxy(false)]
    public interface IContactDataEntry
    {
        string ContactPluginID { [DispId(1)] get; }

        string ContactID { [DispId(2)] get; }

        /// <summary>
        /// Typed as object, so the phone, e-mail and fax lists arrive untyped and the caller has to
        /// cast them.
        /// </summary>
        object PhoneNumbers { [DispId(3)] get; }

        object EMails { [DispId(4)] get; }

        string DisplayName { [DispId(5)] get; }

        string Company { [DispId(6)] get; }

        string Department { [DispId(7)] get; }

        string Comment { [DispId(8)] get; }

        string ContactPictureMeta { [DispId(9)] get; }

        string ContactPicturePath { [DispId(10)] get; }

        object FaxNumbers { [DispId(11)] get; }

        string DatabaseName { [DispId(12)] get; }

        string ContactPluginDisplayName { [DispId(13)] get; }
    }
}

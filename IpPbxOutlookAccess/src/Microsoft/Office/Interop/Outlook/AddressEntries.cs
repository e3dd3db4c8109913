/*
 * Declares the Outlook AddressEntries collection as an embedded interop type. It gives a count,
 * enumeration and indexed access to AddressEntry items.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    [TypeIdentifier]
    [Guid("0006304A-0000-0000-C000-000000000046")]
    [ComImport]
    public interface AddressEntries : IEnumerable
    {
        [DispId(80)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(80)]
            get;
        }

        /// <summary>
        /// DispId 0 makes the indexer the default member. The index travels as a VARIANT, so it
        /// accepts any object.
        /// </summary>
        [DispId(0)]
        AddressEntry this[[MarshalAs(UnmanagedType.Struct), In] object Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0)]
            get;
        }
    }
}

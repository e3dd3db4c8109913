/*
 * COM interface view of an enumerable action collection, matched by its GUID. Create builds a new
 * action of the given _TASK_ACTION_TYPE and returns it as an IAction.
 */
namespace TaskScheduler
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, DefaultMember("Item"), TypeIdentifier, Guid("02820E19-7B98-4ED2-B2E8-FDCCCEFF619B")]
    public interface IActionCollection : System.Collections.IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAction Create([In] _TASK_ACTION_TYPE Type);
    }
}

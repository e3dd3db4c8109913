/*
 * COM interface view of the Task Scheduler daily trigger, matched to the native interface by its
 * GUID. Each read/write property is reached through the runtime's COM interop, and its DispId is
 * the identifier used for late-bound calls.
 */
namespace TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("126C5CD8-B288-41D5-8DBF-E491446ADC5C")]
    public interface IDailyTrigger : ITrigger
    {
        /// <summary>
        /// Strings in this interface cross as BSTRs in both directions, for both get and set.
        /// </summary>
        [DispId(2)]
        string Id
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(5)]
        string StartBoundary
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// A 16-bit short, so only intervals up to 32767 can be set. With Task Scheduler, 2 means
        /// the trigger fires every other day.
        /// </summary>
        [DispId(0x19)]
        short DaysInterval
        {
            [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)]
            [param: In]
            set;
        }

        /// <summary>
        /// Text, not a TimeSpan. Task Scheduler expects an ISO 8601 duration here.
        /// </summary>
        [DispId(20)]
        string RandomDelay
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}

/*
 * COM interface view of an action that runs a program, extending IAction and matched by GUID. An
 * IAction returned by IActionCollection.Create is cast to this interface to set the program, its
 * arguments and working directory. Each property is read/write and marshalled as a BSTR.
 */
namespace TaskScheduler
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("4C3D624D-FD6B-49A3-B9B7-09CB3CD3F047"), ComImport, TypeIdentifier]
    public interface IExecAction : IAction
    {
        [DispId(10)]
        string Path
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Passed as a single command-line string, not as a list of separate arguments.
        /// </summary>
        [DispId(11)]
        string Arguments
        {
            [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(12)]
        string WorkingDirectory
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}

/*
 * Declares the COM class-context flag for an out-of-process local server and the IClassFactory
 * interface, whose PreserveSig methods hand back raw HRESULT values instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Helpers
{
	[Flags]
	public enum ClsCtx : uint
	{
		LocalServer = 0x4
	}

	[ComImport, ComVisible(false)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("00000001-0000-0000-C000-000000000046")]
	public interface IClassFactory
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int CreateInstance(
		   [In] IntPtr pUnkOuter,
		   [In] ref Guid riid,
		   [Out] out IntPtr ppvObject);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int LockServer([In] bool fLock);
	}
}

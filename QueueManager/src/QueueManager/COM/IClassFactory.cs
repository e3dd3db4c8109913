/*
 * Declares the COM class-factory interface; PreserveSig on both methods makes them return the
 * HRESULT as an int instead of throwing on failure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

namespace QueueManager.COM;

[ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface IClassFactory
{
  [MethodImpl(MethodImplOptions.PreserveSig)]
  int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

  [MethodImpl(MethodImplOptions.PreserveSig)]
  int LockServer(bool fLock);
} //-IClassFactory

/*
 * The class factory that Program registers for the add-in CLSID. Each CreateInstance builds a new
 * ClientAddInLoader tied to the shared QuitLock and returns its IClientAddInLoader interface
 * pointer. LockServer ignores its argument, so the process lifetime follows only the QuitLock
 * count.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using IpPbx.Client.Helpers;

namespace IpPbx.Client.Plugin.Outlook
{
    using SWConfigDataSharedLib.Tracing;

    class ClientAddInLoaderClassFactory: IClassFactory
	{
		private static readonly STraceInfo Log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof(ClientAddInLoader), true);

		public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
		{
			Log.TraceInfo("ClientAddInLoaderClassFactory.CreateInstance called");

			ppvObject = IntPtr.Zero;

			if (pUnkOuter != IntPtr.Zero)
			{
				Marshal.ThrowExceptionForHR(ComHelper.CLASS_E_NOAGGREGATION);
			}

			// Accepts the class GUID, IDispatch or IUnknown, and for any of them hands out the
			// IClientAddInLoader interface; any other request throws E_NOINTERFACE.
			if (riid == typeof(ClientAddInLoader).GUID || riid == new Guid("00020400-0000-0000-C000-000000000046") || riid == new Guid("00000000-0000-0000-C000-000000000046"))
			{
				// Create the instance of the .NET object
				ppvObject = Marshal.GetComInterfaceForObject(new ClientAddInLoader(QuitLock.Instance),
					typeof(Interfaces.IClientAddInLoader));
			}
			else
			{
				// The object does not support the requested interface
				Marshal.ThrowExceptionForHR(ComHelper.E_NOINTERFACE);
			}
			Log.TraceInfo("ClientAddInLoaderClassFactory.CreateInstance OK");

			return 0;	// S_OK
		}

		public int LockServer(bool fLock)
		{
			return 0;   // S_OK
		}
	}
}

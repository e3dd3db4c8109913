/*
 * Runs the add-in as an out-of-process COM server on one STA thread. Main records its thread ID in
 * QuitLock, registers the class factory suspended and then resumes it. It then pumps Windows
 * messages until the QuitLock count falls to zero and WM_QUIT arrives. PostMessageLoop then
 * revokes the factory and stops the collection timer. A second concurrent Main call returns at
 * once because of the isRunning flag.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using IpPbx.Client.Helpers;

namespace IpPbx.Client.Plugin.Outlook
{
    using SWConfigDataSharedLib.Tracing;

    static class Program
	{
		private static readonly STraceInfo Log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof(ClientAddInLoader), true);
		private static readonly object SyncRoot = new object();
		private static bool isRunning;
		private static uint cookieLoader;
		private static Timer gcTimer;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			lock (SyncRoot)
			{
				if (isRunning) return;

				isRunning = true;
			}

			try
			{
				// This is set before the factory is registered, because QuitLock.Unlock posts
				// WM_QUIT to this thread ID.
				QuitLock.Instance.MainThreadId = NativeMethods.GetCurrentThreadId();

				if (PreMessageLoop())
				{
					try
					{
						MSG msg;
						while (NativeMethods.GetMessage(out msg, IntPtr.Zero, 0, 0))
						{
							NativeMethods.TranslateMessage(ref msg);
							NativeMethods.DispatchMessage(ref msg);
						}
					}
					finally
					{
						PostMessageLoop();
					}
				}
			}
			finally
			{
				isRunning = false;
			}
		}

		private static bool PreMessageLoop()
		{
			Log.TraceInfo("IpPbxOutlookAccess.PreMessageLoop");

			Assembly outlookAssembly = Assembly.GetExecutingAssembly();
			FileVersionInfo info = FileVersionInfo.GetVersionInfo(outlookAssembly.Location);
			Log.TraceInfo($"ProductVersion: {info.ProductVersion}");

			var clsidLoader = typeof(ClientAddInLoader).GUID;
			IClassFactory classFactory = new ClientAddInLoaderClassFactory();

			// The factory is registered suspended so that no activation happens until
			// CoResumeClassObjects; MultipleUse lets this one factory serve every client request.
			int reason = ComNative.CoRegisterClassObject(ref clsidLoader,
			   classFactory, IpPbx.Client.Helpers.ClsCtx.LocalServer, RegCls.MultipleUse | RegCls.Suspended,
				out cookieLoader);

			if (reason != 0)
			{
				Log.TraceError($"IpPbxOutlookAccess.PreMessageLoop > CoRegisterClassObject failed w / err 0x{reason:X}");
				return false;
			}
			reason = ComNative.CoResumeClassObjects();

			if (reason != 0)
			{
				// If resuming fails, the registration that succeeded above is undone before giving
				// up, so no factory stays registered for a server that never pumps messages.
				if (cookieLoader != 0)
				{
					ComNative.CoRevokeClassObject(cookieLoader);
				}
				Log.TraceError($"IpPbxOutlookAccess.PreMessageLoop > CoResumeClassObjects failed w/err 0x{reason:X}");

				return false;
			}
			Log.TraceInfo("IpPbxOutlookAccess.PreMessageLoop Starting Garbage Collection timer");
			// A forced collection every five seconds lets finalizers of unreachable
			// ClientAddInLoader objects run and give back their QuitLock counts.
			gcTimer = new Timer(obj => GC.Collect(), null, 5000, 5000);

			Log.TraceInfo("IpPbxOutlookAccess.PreMessageLoop OK");
			return true;
		}

		private static void PostMessageLoop()
		{
			Log.TraceInfo("IpPbxOutlookAccess.PostMessageLoop called");
			if (cookieLoader != 0)
			{
				ComNative.CoRevokeClassObject(cookieLoader);
			}
			if (gcTimer != null)
			{
				gcTimer.Dispose();
				gcTimer = null;
			}
			Thread.Sleep(1000); // just hang around to give targets the chance to make up their mind
			Log.TraceInfo("IpPbxOutlookAccess.PostMessageLoop OK");
		}
	}
}

/*
 * A process-wide count of live add-in objects, which Lock and Unlock change atomically; the Unlock
 * that reaches zero posts WM_QUIT to MainThreadId, ending Program's message loop.
 */
using System;
using System.Threading;
using IpPbx.Client.Helpers;

namespace IpPbx.Client.Plugin.Outlook
{
    public class QuitLock: IQuitLock
	{
		private int lockCount;

		public uint MainThreadId { get; set; }
			
		public static QuitLock Instance { get; } = new QuitLock();

		private QuitLock()
		{
		}

		public int Lock()
		{
			return Interlocked.Increment(ref lockCount);
		}

		public int Unlock()
		{
			int lockCount = Interlocked.Decrement(ref this.lockCount);
			if (lockCount == 0)
			{
				NativeMethods.PostThreadMessage(MainThreadId, NativeMethods.WM_QUIT, UIntPtr.Zero, IntPtr.Zero);
			}

			return lockCount;
		}
	}
}

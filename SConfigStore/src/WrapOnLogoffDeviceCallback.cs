/*
 * Implements IDisposable so that the public Dispose calls the virtual overload with true.
 */
using System.Runtime.InteropServices;

internal class WrapOnLogoffDeviceCallback : System.IDisposable
{
	private void ReleaseManaged()
	{
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		this.Dispose(true);
		// Once explicit disposal has run, the finalizer is skipped.
		System.GC.SuppressFinalize(this);
	}
}

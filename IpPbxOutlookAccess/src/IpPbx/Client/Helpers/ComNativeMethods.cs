/*
 * P/Invoke declarations for running a COM local server on one thread. The class factory is
 * registered with CoRegisterClassObject, CoResumeClassObjects makes the registrations live, and
 * GetMessage, TranslateMessage and DispatchMessage pump the thread until WM_QUIT arrives.
 * CoRevokeClassObject then removes the registration, using the cookie it returned.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Helpers
{
    /// <summary>
    /// ole32's class object registration for the local server.
    /// </summary>
    public static class ComNative
    {
        /// <summary>
        /// The cookie written to lpdwRegister is the only handle for CoRevokeClassObject, so the
        /// caller has to keep it until shutdown.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int CoRegisterClassObject([In] ref Guid rclsid,
            [MarshalAs(UnmanagedType.Interface)] IClassFactory pUnk, ClsCtx dwClsContext, RegCls flags,
            out uint lpdwRegister);

        /// <summary>
        /// Classes registered with the suspended flag stay invisible to clients until this call.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int CoResumeClassObjects();

        [DllImport("ole32.dll")]
        public static extern int CoRevokeClassObject(uint dwRegister);
    }

    /// <summary>
    /// The thread message loop of the local server.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Posting this to the loop's thread makes GetMessage return false, which ends the pump.
        /// </summary>
        public const uint WM_QUIT = 0x0012;

        /// <summary>
        /// Its result is the id PostThreadMessage needs to reach the pumping thread.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetMessage(out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool TranslateMessage([In] ref MSG lpMsg);

        [DllImport("user32.dll")]
        public static extern IntPtr DispatchMessage([In] ref MSG lpMsg);

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a post returned false.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostThreadMessage(uint threadId, uint msg, UIntPtr wParam, IntPtr lParam);
    }
}

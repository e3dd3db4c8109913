/*
 * Wraps a handle that is closed with LsaClose, so the runtime releases it on dispose or
 * finalization; zero and minus one count as invalid and are never released.
 */
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;

namespace IpPbxConfigUtility
{
    [SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode = true)]
    internal class LsaSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        #region Constructors
        private LsaSafeHandle()
            : base(true)
        {
        }
        #endregion

        #region Overrides
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        protected override bool ReleaseHandle()
        {
            // LsaClose returns an NTSTATUS where zero means success, so any other status reports a
            // failed release.
            return NativeMethods.LsaClose(this.handle) == 0;
        }
        #endregion
    }
}

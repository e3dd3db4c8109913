/*
 * Carries whether LineMgr is ready to log in, fixed at construction; unlike the CTI argument
 * types, it does not derive from EventArgs.
 */
namespace IpPbx.Client.ClMgr.Login
{
    public class LineMgrReadyToLoginChangedEventArgs
    {
        public LineMgrReadyToLoginChangedEventArgs(bool isLineMgrReadyToLogin)
        {
            IsLineMgrReadyToLogin = isLineMgrReadyToLogin;
        }
        public bool IsLineMgrReadyToLogin { get; private set; }
    }
}

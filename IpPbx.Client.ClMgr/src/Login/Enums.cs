/*
 * Internal login and connection option enums. None sets explicit values, so each first member is 0
 * and the default.
 */
namespace IpPbx.Client.ClMgr.Login
{
    enum CloudConnectorCertificate
    {
        Auto,
        Manual
    }

    enum CloudConnectorConnection
    {
        Auto,
        Always,
        Never
    }

    enum IpPbxLoginState
    {
        LoggedOut,
        LoggingIn,
        LoggedIn,
        ServerDown
    }

    enum AuthenticationMode
    {
        None,
        Password,
        Trusted
    }
}

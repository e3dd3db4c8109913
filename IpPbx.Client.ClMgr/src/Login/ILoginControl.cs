/*
 * Declares the login contract: registering by username and password or by trusted login, reading
 * and saving server settings, logout and takeover, CTI master and pairing flags, and account
 * queries such as the current user, server, voicemail count and hotkeys. Events report line
 * manager login, readiness to log in, and login and logout.
 */
using IpPbx.Client.ViewModel.Interfaces;
using System;
using System.Threading.Tasks;
using NLog;
using IpPbx.Client.ViewModel.POCOs;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.CLMgrLib;

namespace IpPbx.Client.ClMgr.Login
{
    public interface ILoginControl
    {
        event EventHandler LineMgrLoggedIn;

        event EventHandler<LineMgrReadyToLoginChangedEventArgs> LineMgrReadyToLoginChanged;

        event EventHandler LoggedIn;

        event EventHandler LoggedOut;

        bool CancelOrReleasePairing { get; set; }

        bool CtiUseEachTime { get; set; }

        bool IsLoggedInAsCtiMaster { get; }

        bool RunAsCtiMaster { get; set; }

        bool StartedPairing { get; set; }

        string DeviceSessionID { get; }

        bool CheckLineMgrLoggedIn();

        byte[] GetCurrentRestProxyThumbPrint();
        string GetCurrentServer();

        string GetCurrentUser();

        string GetEmailProgram();

        HotKeySettings GetHotKeySettings();

        string GetIpPbxUsernameForWindowsLogin();

        int GetNewVoicemailsCount();

        bool IsIpPbxServerDown();

        bool IsRemoteConnectorInUse();

        void Logout();

        int PasswordPolicyEnabled();

        /// <summary>
        /// Returns the four stored settings through out parameters, mirroring the arguments of
        /// SaveSettings.
        /// </summary>
        void ReadSettings(out string username, out string server, out string backupServer, out bool isTrusted);

        /// <summary>
        /// Both register methods are asynchronous and return a success flag paired with a string.
        /// </summary>
        Task<Tuple<bool, string>> RegisterByTrusted(string server, string backupServer);

        Task<Tuple<bool, string>> RegisterByUsername(string username, string password, string server,
            string backupServer);

        bool RemoteAudioEnabled();

        bool SavePbxPassword(string oldpw, string newpw);

        void SaveSettings(string username, string server, string backupServer, bool isTrusted);

        void SetRestProxyThumbprint(byte[] newThumbprint);

        void SetVoicemailRead();

        void TakeOverPreviousLogin();
    }
}

namespace IpPbx.Client.ClMgr.Login
{
    using IpPbx.CLMgrLib;
    using IpPbx.Client.ViewModel.POCOs;

    /// <summary>
    /// The line manager event wiring and the hot key of the login control.
    /// </summary>
    public partial class LoginControl
    {
        /// <summary>
        /// Windows hot key modifier bits as the client configuration stores them.
        /// </summary>
        private const int ModAlt = 1;
        private const int ModControl = 2;
        private const int ModShift = 4;

        /// <summary>
        /// Reads the dial hot key from the client configuration; without one, no key (0) is returned.
        /// </summary>
        public HotKeySettings GetHotKeySettings()
        {
            if (clientLineManager?.ClientConfig is IClientConfig config)
            {
                int modifiers = config.DialHotKeyModifiers;
                return new HotKeySettings(
                    config.DialHotKey,
                    (modifiers & ModShift) != 0 ? 1 : 0,
                    (modifiers & ModControl) != 0 ? 1 : 0,
                    (modifiers & ModAlt) != 0 ? 1 : 0);
            }

            return new HotKeySettings(0, 0, 0, 0);
        }

        /// <summary>
        /// Subscribes once to the line manager notifications; a second call does nothing.
        /// </summary>
        private void AttachToLineMgrEvents()
        {
            if (this.isAttached)
            {
                return;
            }

            Trace.Info(string.Empty);
            clientLineManager.DispOnLineMgrNotification += this.OnLineMgrNotification;
            this.isAttached = true;
        }

        private void DetachFromLineMgrEvents()
        {
            if (!this.isAttached)
            {
                return;
            }

            Trace.Info(string.Empty);
            clientLineManager.DispOnLineMgrNotification -= this.OnLineMgrNotification;
            this.isAttached = false;
        }
    }
}

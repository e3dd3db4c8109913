/*
 * Maps the current user's name-key state from the line manager to a PresenceStatus and lets
 * callers set a rich presence status on the client config. The state is cached in ownState by
 * GetInitialIpPbxPresence and by name-key notifications for the current user, and CurrentUserState
 * reads only that cache. A SIP registration notification with param 0 arms
 * ignoreFirstPresenceEvent, so the next own-state notification is dropped without refreshing the
 * cache.
 */
namespace IpPbx.Client.ClMgr.Presence
{
    using System;

    using IpPbx.CLMgrLib;
    using IpPbx.Web.Model;

    using NLog;

    public partial class PresenceControl : IPresenceControl
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so all PresenceControl instances share one line manager, replaced by each
        /// constructor call.
        /// </summary>
        private static ClientLineMgrClass clientLineManager;

        /// <summary>
        /// Set by a SIP registration notification with param 0 and cleared by the next own-state
        /// notification, which it causes to be skipped.
        /// </summary>
        private bool ignoreFirstPresenceEvent;
        
        private CLMgrQualifiedEntityID ownEntityId;
        private CLMgrNameKeyStates ownState;

        public PresenceControl()
        {
            Trace.Info(string.Empty);
            clientLineManager = new ClientLineMgrClass();
        }

        public event EventHandler<PresEventArgs> IpPbxBusyStateChanged;
        public event EventHandler ManualIpPbxStateChanged;

        /// <summary>
        /// The getter maps the cached ownState. The setter only sends a status to the client config
        /// and does not touch ownState, so the getter shows the new status only after the next
        /// refresh.
        /// </summary>
        public PresenceStatus CurrentUserState
        {
            get => MapNameKeyState2PresenceState(ownState);

            set
            {
                // Busy sends (1, 0), Away sends (0, 1), and every other value, Available included,
                // sends (0, 0); nothing is sent without an IClientConfig.
                switch (value)
                {
                    default:
                        if (clientLineManager.ClientConfig is IClientConfig clientConfig1)
                            clientConfig1.SetRichPresenceStatus(0, 0, default);
                        break;
                    case PresenceStatus.Busy:
                        if (clientLineManager.ClientConfig is IClientConfig clientConfig2)
                            clientConfig2.SetRichPresenceStatus(1, 0, default);
                        break;
                    case PresenceStatus.Away:
                        if (clientLineManager.ClientConfig is IClientConfig clientConfig3)
                            clientConfig3.SetRichPresenceStatus(0, 1, default);
                        break;
                }
            }
        }

        public void GetInitialIpPbxPresence()
        {
            // Fills the cache directly through the out parameters.
            clientLineManager.GetNamekeyStateEx(-1, out this.ownState, out this.ownEntityId);
        }

        /// <summary>
        /// Name-key BUSY maps to Speaking and DND maps to Busy; UNKNOWN and any state not listed
        /// give NoneIpPbxPresence.
        /// </summary>
        private static PresenceStatus MapNameKeyState2PresenceState(CLMgrNameKeyStates state)
        {
            switch (state)
            {
                case CLMgrNameKeyStates.CLMGR_NK_UNKNOWN:
                    return PresenceStatus.NoneIpPbxPresence;

                case CLMgrNameKeyStates.CLMGR_NK_ABSENT:
                    return PresenceStatus.Offline;

                case CLMgrNameKeyStates.CLMGR_NK_FREE:
                    return PresenceStatus.Available;

                case CLMgrNameKeyStates.CLMGR_NK_BUSY:
                    return PresenceStatus.Speaking;

                case CLMgrNameKeyStates.CLMGR_NK_DND:
                    return PresenceStatus.Busy;

                case CLMgrNameKeyStates.CLMGR_NK_AWAY:
                    return PresenceStatus.Away;

                default:
                    return PresenceStatus.NoneIpPbxPresence;
            }
        }

        private void OnLineMgrNotification(int message, int param)
        {
            const int IpPbxCurrentUserSrcIdEmpty = -2;

            var clMgrNotification = (Message)message;

            switch (clMgrNotification)
            {
                case Message.NameKeyStateChangedMessage:
                    switch (param)
                    {
                        // Only this param value is handled; name-key changes with any other param
                        // are ignored.
                        case IpPbxCurrentUserSrcIdEmpty:
                            // A skipped event returns before the refresh, so ownState keeps its
                            // previous value.
                            if (this.ignoreFirstPresenceEvent)
                            {
                                this.ignoreFirstPresenceEvent = false;
                                return;
                            }

                            clientLineManager.GetNamekeyStateEx(
                                -1,
                                out this.ownState,
                                out this.ownEntityId);

                            Trace.Info(
                                $"namekey state: {ownState} --> "
                                + $"{ownState == CLMgrNameKeyStates.CLMGR_NK_BUSY}");

                            // IsBusy is true only for CLMGR_NK_BUSY, which the mapping reports as
                            // Speaking; DND does not count as busy here.
                            this.IpPbxBusyStateChanged?.Invoke(
                                this,
                                new PresEventArgs(
                                    this.ownState == CLMgrNameKeyStates.CLMGR_NK_BUSY));

                            break;
                    }

                    break;

                case Message.UserDataChangedMessage:
                    // Raises an event that carries no data when this bit is set, so handlers must
                    // query the state themselves.
                    if ((param & 16384) != 0)
                    {
                        this.ManualIpPbxStateChanged?.Invoke(this, new EventArgs());
                    }

                    break;

                case Message.SipRegistrationStateChanged:
                    // A nonzero param leaves the flag unchanged.
                    if (param != 0)
                    {
                        return;
                    }

                    this.ignoreFirstPresenceEvent = true;
                    return;

            }
        }
    }

    /// <summary>
    /// Event data for IpPbxBusyStateChanged holding a single busy flag.
    /// </summary>
    public class PresEventArgs : EventArgs
    {
        public PresEventArgs(bool isBusy) { this.IsBusy = isBusy; }
        public bool IsBusy { get; set; }
    }
}

/*
 * Watches line-manager user-data notifications and turns them into events for configuration
 * changes, redial list changes and incoming call list changes. The constructor creates its own
 * line manager and subscribes to it. InitializeConfiguration takes a snapshot of three config
 * values, and each notification compares the live config against the snapshot, updating it and
 * raising a separate UserConfigurationChanged event for each value that differs. The param bits
 * are tested in a fixed order and only the first matching branch acts.
 */
namespace IpPbx.Client.ClMgr.Notification
{
    using System;

    using IpPbx.CLMgrLib;

    using NLog;

    public class NotificationControl : INotificationControl
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One line manager per instance, created and subscribed in the constructor.
        /// </summary>
        private readonly ClientLineMgrClass clientLineManager;

        /// <summary>
        /// The snapshot keeps the raw int values from the config, and changes are detected with !=
        /// rather than by converting them to bool.
        /// </summary>
        private int isSecondCallEnabled;
        private int isOwnNumberSupressed;
        private int isForwardingEnabled;
        /// <summary>
        /// Not set by InitializeConfiguration, so it starts at 0 and the first qualifying
        /// notification with a nonzero voicemail count raises a voicemail event.
        /// </summary>
        private int newVoicemailsCount;

        public NotificationControl()
        {
            this.clientLineManager = new ClientLineMgrClass();
            this.clientLineManager.DispOnLineMgrNotification += this.OnLineMgrNotification;
        }

        public event EventHandler IncomingCallListChanged;
        public event EventHandler RedialListChanged;
        public event EventHandler<UserConfigurationChangedFromControlEventArgs> UserConfigurationChanged;

        /// <summary>
        /// Call before notifications arrive: until then the snapshot holds zeros and the first
        /// notification reports every nonzero value as changed. Without an IClientConfig the
        /// snapshot stays as it was.
        /// </summary>
        public void InitializeConfiguration()
        {
            if (this.clientLineManager.ClientConfig is IClientConfig config)
            {
                this.isSecondCallEnabled = config.SecondaryCallEnabled;
                this.isOwnNumberSupressed = config.SuppressOwnNumber;
                this.isForwardingEnabled = config.DefaultFwd;
            }
        }

        private void OnLineMgrNotification(int message, int param)
        {
            var clMgrNotification = (Message)message;

            // Only UserDataChangedMessage is handled; every other message is ignored.
            switch (clMgrNotification)
            {
                case Message.UserDataChangedMessage:
                    Trace.Debug("Message UserDataChangedMessage");

                    // Either of these two bits leads to the config comparison. Because the
                    // branches form an else-if chain, a param that also carries bit 2, 16 or 32
                    // raises none of those events; for example, param 17 (1 | 16) compares config
                    // but does not raise RedialListChanged.
                    if ((param & 1) > 0 ||
                        (param & 4194304) > 0)
                    {
                        if (this.clientLineManager.ClientConfig is IClientConfig clientConfig)
                        {
                            // Each differing value raises its own event with only its flag set, so
                            // one notification can raise up to four events, always in this order.
                            if (this.isSecondCallEnabled != clientConfig.SecondaryCallEnabled)
                            {
                                this.isSecondCallEnabled = clientConfig.SecondaryCallEnabled;
                                if (this.UserConfigurationChanged != null)
                                {
                                    this.UserConfigurationChanged(
                                        this,
                                        new UserConfigurationChangedFromControlEventArgs(
                                            true,
                                            false,
                                            false,
                                            false,
                                            null));
                                }
                            }

                            if (this.isOwnNumberSupressed != clientConfig.SuppressOwnNumber)
                            {
                                this.isOwnNumberSupressed = clientConfig.SuppressOwnNumber;
                                if (this.UserConfigurationChanged != null)
                                {
                                    this.UserConfigurationChanged(
                                        this,
                                        new UserConfigurationChangedFromControlEventArgs(
                                            false,
                                            true,
                                            false,
                                            false,
                                            null));
                                }
                            }

                            if (this.isForwardingEnabled != clientConfig.DefaultFwd)
                            {
                                this.isForwardingEnabled = clientConfig.DefaultFwd;
                                if (this.UserConfigurationChanged != null)
                                {
                                    this.UserConfigurationChanged(
                                        this,
                                        new UserConfigurationChangedFromControlEventArgs(
                                            false,
                                            false,
                                            true,
                                            false,
                                            null));
                                }
                            }

                            // The voicemail event has all four flags false and carries the new
                            // count in the last argument.
                            if (this.newVoicemailsCount != clientConfig.NumberOfNewVoicemails)
                            {
                                this.newVoicemailsCount = clientConfig.NumberOfNewVoicemails;
                                if (this.UserConfigurationChanged != null)
                                {
                                    this.UserConfigurationChanged(
                                        this,
                                        new UserConfigurationChangedFromControlEventArgs(
                                            false,
                                            false,
                                            false,
                                            false,
                                            this.newVoicemailsCount));
                                }
                            }
                        }
                    }
                    else if ((param & 2) > 0)
                    {
                        if (this.UserConfigurationChanged != null)
                        {
                            this.UserConfigurationChanged(
                                this,
                                new UserConfigurationChangedFromControlEventArgs(
                                    false,
                                    false,
                                    false,
                                    true,
                                    null));
                        }
                    }
                    else if ((param & 4) > 0)
                    {
                        Trace.Debug("user's phonebook changed");
                    }
                    else if ((param & 16) > 0)
                    {
                        if (this.RedialListChanged != null)
                        {
                            this.RedialListChanged(this, new EventArgs());
                        }
                    }
                    else if ((param & 32) > 0)
                    {
                        if (this.IncomingCallListChanged != null)
                        {
                            this.IncomingCallListChanged(this, new EventArgs());
                        }
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Payload for UserConfigurationChanged; the properties are read-only to subscribers, and
    /// NewVoicemailsCount is null except on a voicemail-count change.
    /// </summary>
    public class UserConfigurationChangedFromControlEventArgs
    {
        public UserConfigurationChangedFromControlEventArgs(
            bool isSecondaryCallEnabledChanged,
            bool isOwnNumberSupressedChanged,
            bool isForwardingEnabledChanged,
            bool isUserRightsChanged,
            int? newVoicemailsCount)
        {
            this.IsSecondaryCallEnabledChanged = isSecondaryCallEnabledChanged;
            this.IsOwnNumberSupressedChanged = isOwnNumberSupressedChanged;
            this.IsForwardingEnabledChanged = isForwardingEnabledChanged;
            this.IsUserRightsChanged = isUserRightsChanged;
            this.NewVoicemailsCount = newVoicemailsCount;
        }

        public bool IsForwardingEnabledChanged { get; private set; }
        public bool IsOwnNumberSupressedChanged { get; private set; }
        public bool IsSecondaryCallEnabledChanged { get; private set; }
        public bool IsUserRightsChanged { get; private set; }
        public int? NewVoicemailsCount { get; private set; }
    }
}

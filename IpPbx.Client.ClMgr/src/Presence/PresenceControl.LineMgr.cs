namespace IpPbx.Client.ClMgr.Presence
{
    /// <summary>
    /// The line manager event wiring of the presence control.
    /// </summary>
    public partial class PresenceControl
    {
        private bool isAttached;

        /// <summary>
        /// Subscribes once to the line manager notifications; a second call does nothing.
        /// </summary>
        public void AttachToLineMgrEvents()
        {
            if (this.isAttached)
            {
                return;
            }

            Trace.Info(string.Empty);
            clientLineManager.DispOnLineMgrNotification += this.OnLineMgrNotification;
            this.isAttached = true;
        }

        public void DetachFromLineMgrEvents()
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

namespace IpPbx.Client.ClMgr.Calls
{
    /// <summary>
    /// The line manager event wiring of the call control.
    /// </summary>
    public partial class CallControl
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

        /// <summary>
        /// Stops the notifications and forgets the tracked calls.
        /// </summary>
        public void Dispose()
        {
            this.DetachFromLineMgrEvents();
            this.ctrlCalls.Clear();
        }
    }
}

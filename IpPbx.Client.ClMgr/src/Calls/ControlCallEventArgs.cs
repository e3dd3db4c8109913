namespace IpPbx.Client.ClMgr.Calls
{
    using System;

    /// <summary>
    /// Control Call event arguments
    /// </summary>
    public class ControlCallEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlCallEventArgs"/> class.
        /// </summary>
        /// <param name="controlCall">The control call.</param>
        /// <param name="voiceCallType">Type of the call.</param>
        public ControlCallEventArgs(IControlCall controlCall, VoiceCallType voiceCallType)
        {
            this.ControlCall = controlCall;
            this.VoiceCallType = voiceCallType;
        }

        /// <summary>
        /// Gets the control call.
        /// </summary>
        /// <value>
        /// The control call.
        /// </value>
        public IControlCall ControlCall { get; private set; }

        /// <summary>
        /// Gets the type of the voice call.
        /// </summary>
        /// <value>
        /// The type of the voice call.
        /// </value>
        public VoiceCallType VoiceCallType { get; private set; }
    }
}

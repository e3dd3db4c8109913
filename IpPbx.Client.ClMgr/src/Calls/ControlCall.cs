namespace IpPbx.Client.ClMgr.Calls
{
    using System;

    using IpPbx.CLMgrLib;
    using IpPbx.Client.ViewModel.Interfaces;

    using NLog;

    using DisconnectReason = IpPbx.Client.ViewModel.Interfaces.DisconnectReason;

    /// <summary>
    /// Call representation
    /// </summary>
    internal class ControlCall : IControlCall
    {
        /// <summary>
        /// The trace
        /// </summary>
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlCall"/> class.
        /// </summary>
        /// <param name="initialState">The initial call state.</param>
        public ControlCall(VoiceCallState initialState)
        {
            // A new call has no start time and an unknown disconnect reason until line details
            // report them.
            this.State = initialState;
            this.ConnectionStartTime = null;
            this.DisconnectReason = DisconnectReason.Unknown;
        }

        /// <summary>
        /// Occurs when the call details changed.
        /// </summary>
        public event EventHandler<ControlCallDetailsEventArgs> CallDetailsChanged;

        /// <summary>
        /// Occurs when the call is removed.
        /// </summary>
        public event EventHandler CallRemoved;

        /// <summary>
        /// Occurs when the voice call state changes.
        /// </summary>
        public event EventHandler<VoiceCallStateEventArgs> CallStateChanged;

        /// <summary>
        /// Gets or sets the connection start time.
        /// </summary>
        public DateTime? ConnectionStartTime { get; set; }

        /// <summary>
        /// Gets or sets the disconnect reason.
        /// </summary>
        public DisconnectReason DisconnectReason { get; set; }

        /// <summary>
        /// Gets the employee identifier.
        /// </summary>
        /// <value>
        /// The employee identifier.
        /// </value>
        public int EmployeeId { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether encryption is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if encryption is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEncryptionEnabled { get; internal set; }

        /// <summary>
        /// Gets the name of the caller.
        /// </summary>
        /// <value>
        /// The name of the caller.
        /// </value>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the number of the caller.
        /// </summary>
        /// <value>
        /// The number of the caller.
        /// </value>
        public string Number { get; internal set; }

        /// <summary>
        /// Site Id
        /// </summary>
        public int SiteId { get; internal set; }

        /// <summary>
        /// Gets the state.
        /// </summary>
        public VoiceCallState State { get; private set; }

        /// <summary>
        /// Gets the uri identifier of the request which resulted in the call.
        /// </summary>
        /// <value>
        /// The uri identifier.
        /// </value>
        public string UriId { get; internal set; }

        /// <summary>
        /// Gets or sets the line object.
        /// </summary>
        /// <value>Line object.</value>
        internal ClientLine Line { get; set; }

        /// <summary>
        /// Gets or sets the line index.
        /// </summary>
        /// <value>Line index.</value>
        internal int LineIndex { get; set; }

        /// <summary>
        /// Gets or sets the unconverted number.
        /// </summary>
        /// <value>
        /// The unconverted number.
        /// </value>
        internal string UnconvertedNumber { get; set; }

        /// <summary>
        /// Activates the call.
        /// </summary>
        /// <returns>Returns true if the request was successful.</returns>
        public bool Activate()
        {
            // Every line action returns false when no line is set or the line throws, and never
            // throws itself.
            try
            {
                if (this.Line != null)
                {
                    this.Line.DispActivate();
                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
            }

            return false;
        }

        /// <summary>
        /// Forwards the call to a specific number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>Returns true if the request was successful.</returns>
        public bool ForwardToNumber(string number)
        {
            try
            {
                if (this.Line == null)
                {
                    return false;
                }

                this.Line.DispForwardCall(number);
                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Forwards the call to voicemail.
        /// </summary>
        /// <returns>Returns true if the request was successful.</returns>
        public bool ForwardToVoicemail()
        {
            try
            {
                if (this.Line == null)
                {
                    return false;
                }

                // The fixed target "voicemail" is passed to the line's forward call in place of a
                // number.
                this.Line.DispForwardCall("voicemail");
                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Holds this instance.
        /// </summary>
        /// <returns>Returns true if the request was successful.</returns>
        public bool Hold()
        {
            try
            {
                if (this.Line != null)
                {
                    this.Line.DispHold();
                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.Warn(e, "Hold failed");
            }

            return false;
        }

        /// <summary>
        /// Hooks the off (make outgoing call).
        /// </summary>
        /// <returns>Returns true if the request was successful.</returns>
        public bool HookOff()
        {
            try
            {
                if (this.Line != null)
                {
                    this.Line.DispHookOff();
                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
            }

            return false;
        }

        /// <summary>
        /// Hooks the on.
        /// </summary>
        /// <returns>Returns true if the request was successful.</returns>
        public bool HookOn()
        {
            try
            {
                if (this.Line == null)
                {
                    return false;
                }

                this.Line.DispHookOn();
                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the dtmf.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <returns>Returns true if the request was successful.</returns>
        public bool SendDtmf(string character)
        {
            try
            {
                if (this.Line == null)
                {
                    return false;
                }

                this.Line.DispDial(character);
                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Transfers the call to the specified call.
        /// </summary>
        /// <param name="controlCall">The control call.</param>
        /// <returns>Returns true if the request was successful.</returns>
        public bool TransferToCall(IControlCall controlCall)
        {
            try
            {
                if (this.Line == null)
                {
                    return false;
                }

                // When this call is on hold, the transfer is started from the other call's line
                // with this line as target; otherwise from this line to the other. The other call
                // must be a ControlCall with a line, or the cast or null line throws and false is
                // returned.
                if (this.State == VoiceCallState.Holding)
                {
                    ((ControlCall)controlCall).Line.DispTransferCall(this.Line);
                }
                else
                {
                    this.Line.DispTransferCall(((ControlCall)controlCall).Line);
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Called when the corresponding line details have changed.
        /// </summary>
        /// <param name="controlCallDetailsEventArgs">The control call details event args.</param>
        internal void OnLineDetailsChanged(ControlCallDetailsEventArgs controlCallDetailsEventArgs)
        {
            this.CallDetailsChanged?.Invoke(this, controlCallDetailsEventArgs);
        }

        /// <summary>
        /// Called when the corresponding line state has changed.
        /// </summary>
        /// <param name="state">The state.</param>
        internal void OnLineStateChanged(LineState state)
        {
            // State is updated before listeners are notified, so handlers read the new state.
            this.State = MapLineState2CallState(state);
            Trace.Info("linestate: " + state + "   forward as callstate: " + this.State);
            this.CallStateChanged?.Invoke(this, new VoiceCallStateEventArgs(this.State));
        }

        /// <summary>
        /// Indicates that the call has been removed.
        /// </summary>
        internal void Removed()
        {
            this.CallRemoved?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Maps a LineState, as returned by crmgrcom, to a CallControlState, which is used by the UI.
        /// </summary>
        /// <param name="s">The line state.</param>
        /// <returns>The call state.</returns>
        private static VoiceCallState MapLineState2CallState(LineState s)
        {
            switch(s)
            {
                case LineState.Ringing:
                case LineState.DirectCall:
                    return VoiceCallState.Ringing;

                case LineState.WaitingForControlledDev:
                case LineState.HookOffInternal:
                case LineState.HookOffExternal:
                case LineState.Dialing:
                    return VoiceCallState.Dialing;

                case LineState.Alerting:
                case LineState.Knocking:
                    return VoiceCallState.Alerting;

                // An active conference is shown to the UI as a primary call on hold, not as
                // talking.
                case LineState.ConferenceActive:
                    return VoiceCallState.PrimaryCallOnHold;

                case LineState.Active:
                    return VoiceCallState.Talking;

                case LineState.OnHold:
                case LineState.Transferring:
                    return VoiceCallState.Holding;

                case LineState.ConferenceOnHold:
                    return VoiceCallState.HeldConference;

                // Busy counts as an ended call, the same as Terminated.
                case LineState.Busy:
                case LineState.Terminated:
                    return VoiceCallState.CallEnded;

                // Any line state not listed, including Inactive and Disabled, is reported as an
                // established connection.
                default:
                    return VoiceCallState.ConnectionEstablished;
            }
        }
    }
}

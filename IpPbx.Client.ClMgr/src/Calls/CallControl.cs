/*
 * Tracks calls on the client line manager's lines and turns its line notifications into
 * ControlCall objects and events for the view model. One manager is held in a static field set by
 * the constructor, and dialing, conferencing, mute and number conversion are direct calls on it.
 * Line notifications carry a packed int parameter. A state change either updates the ControlCall
 * already registered for that line index, or creates one, adds it to ctrlCalls and raises
 * NewCallCreated. A details change is diffed against the stored call and forwarded through that
 * call's CallDetailsChanged event, and a uri id cached by Dial is attached to the next outgoing or
 * conference call created, then cleared.
 */
namespace IpPbx.Client.ClMgr.Calls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;

    using IpPbx.CLMgrLib;
    using IpPbx.Client.ViewModel.Interfaces;

    using NLog;

    using DisconnectReason = IpPbx.Client.ViewModel.Interfaces.DisconnectReason;

    /// <summary>
    /// Provides the functionality to control calls.
    /// </summary>
    public partial class CallControl : ICallControl, IDisposable
    {
        /// <summary>
        /// The trace
        /// </summary>
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// ClientLine Manager reference
        /// </summary>
        private static ClientLineMgrClass clientLineManager;

        /// <summary>
        /// The uri identifier (cache)
        /// </summary>
        private string cachedUriId;

        /// <summary>
        /// The ctrl calls
        /// </summary>
        private readonly Collection<ControlCall> ctrlCalls = new Collection<ControlCall>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CallControl"/> class.
        /// </summary>
        public CallControl()
        {
            // The manager lives in a static field, so each new CallControl replaces the one used
            // by every instance and by ConvertNumberStatic; ConvertNumberStatic therefore needs at
            // least one instance to have been constructed first.
            clientLineManager = new ClientLineMgrClass();
        }

        /// <summary>
        /// Occurs when a new call control is created.
        /// </summary>
        public event EventHandler<ControlCallEventArgs> NewCallCreated;

        /// <summary>
        /// Occurs when [CSTA ON -> hookoff internal detected]
        /// </summary>
        public event EventHandler CstaHookOffInternal;

        /// <summary>
        /// Conferences all calls.
        /// </summary>
        /// <returns>Returns true if the conference could be created.</returns>
        public bool Conference()
        {
            Trace.Info(string.Empty);
            try
            {
                // Success means only that the manager call returned without throwing; any
                // exception is logged as a warning and turns into false rather than reaching the
                // caller.
                clientLineManager.JoinAllToConference(1);
                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e.Message);
            }

            return false;
        }

        /// <summary>
        /// Converts the number.
        /// </summary>
        /// <param name="number">The number that should be converted.</param>
        /// <returns>Returns the converted number.</returns>
        public string ConvertNumber(string number)
        {
            Trace.Info(string.Empty);

            return ConvertNumberStatic(number);
        }

        /// <summary>
        /// Converts the number.
        /// </summary>
        /// <param name="number">The number that should be converted.</param>
        /// <returns>Returns the converted number.</returns>
        public static string ConvertNumberStatic(string number)
        {
            // Null, empty and whitespace-only input returns an empty string without reaching the
            // manager.
            if (string.IsNullOrWhiteSpace(number))
            {
                Trace.Warn("Number is null or empty");
                return string.Empty;
            }

            Trace.Debug("Number: '{0}'", number);

            string convertedNumber;
            // The manager does the actual conversion; the lines below only strip every run of
            // whitespace and both parentheses from its result, so a result like '+1 (555) 01 23'
            // ends up as '+15550123'.
            clientLineManager.ConvertNumber(2, number, out convertedNumber);
            convertedNumber = Regex.Replace(convertedNumber, @"\s+", string.Empty);
            convertedNumber = convertedNumber.Replace("(", string.Empty);
            convertedNumber = convertedNumber.Replace(")", string.Empty);

            Trace.Debug("ConvertedNumber: '{0}'", convertedNumber);

            return convertedNumber;
        }

        /// <summary>
        /// Convert number dependent on national format
        /// </summary>
        /// <param name="number">Number.</param>
        /// <param name="addPlap">if set to <c>true</c> [add plap].</param>
        /// <returns>Returns number</returns>
        public string ConvertNumberNationalFormat(string number, bool addPlap)
        {
            // Unlike ConvertNumberStatic this never calls the manager's conversion; only a leading
            // '+' is rewritten, and any other number comes back unchanged, spaces included.
            if (string.IsNullOrWhiteSpace(number))
            {
                Trace.Error("Number is null or empty");
                return string.Empty;
            }

            Trace.Debug("Number: '{0}' / AddPLAP: {1}", number, addPlap);

            if (number.StartsWith("+"))
            {
                // The leading '+' is replaced with '00', so '+4930123' becomes '004930123'; with
                // addPlap set and a non-blank DispPublicAccessPrefix of '0' the result is
                // '0004930123'.
                number = "00" + number.Substring(1);
                string plap = clientLineManager.DispPublicAccessPrefix;
                if (addPlap && !string.IsNullOrWhiteSpace(plap))
                {
                    number = plap + number;
                }

                Trace.Debug("Converted Number: '{0}'", number);
            }

            return number;
        }

        /// <summary>
        /// Dials the given number.
        /// </summary>
        /// <param name="number">The number that should be dialed.</param>
        /// <param name="uriId">The uri identifier that was used for the request.</param>
        /// <returns>Returns true if the request was successful.</returns>
        public bool Dial(string number, string uriId)
        {
            try
            {
                Trace.Info("Number: '{0}' / UriId: {1}", number, uriId);

                // The uri id is cached before dialing so the call created by the following
                // line-state notification can pick it up; it stays cached even if dialing then
                // fails. A null number throws inside the try and yields false.
                this.cachedUriId = uriId;
                // A number containing '##10' anywhere starts the voicemail remote inquiry instead
                // of being dialed.
                if (number.Contains("##10"))
                {
                    Trace.Debug("Remote inquiry number detected");
                    clientLineManager.VoicemailRemoteInquiry();
                }
                else
                {
                    clientLineManager.SimpleDial(number, -1);
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.Warn(e, "Dial failed");
            }

            return false;
        }

        /// <summary>
        /// Toggles the "Mute Active" mode.
        /// </summary>
        /// <returns>Returns whether the "Mute Active"  mode is enabled or disabled.</returns>
        public bool ToggleMuteActive()
        {
            Trace.Debug(string.Empty);

            // The current mute mode is read and the opposite switched in, keeping the direction
            // states as read: 1 switches to 0, any other value switches to 1. The returned value
            // reflects the mode read before switching, so a starting mode of 1 returns true.
            clientLineManager.GetWaveDevicesStates(out int currentMuteMode, out int directionStates);
            clientLineManager.SwitchWaveDevices(currentMuteMode == 1 ? 0 : 1, directionStates);

            return currentMuteMode != 0;
        }

        /// <summary>
        /// Converts the numbers in the specified control call to the correct format.
        /// </summary>
        /// <param name="ctrlCall">The control call.</param>
        private static void ConvertNumber(ControlCall ctrlCall)
        {
            Trace.Info(string.Empty);
            // Callers set UnconvertedNumber first; this only derives Number from it through the
            // manager-based conversion.
            ctrlCall.Number = ConvertNumberStatic(ctrlCall.UnconvertedNumber);
        }

        /// <summary>
        /// Sets control call properties from line details
        /// </summary>
        /// <param name="lineDetails">line details</param>
        /// <param name="controlCall">Control Call</param>
        /// <param name="clientLine">Client Line</param>
        /// <param name="lineIndex">Index of the line.</param>
        private static void SetCallProperties(PubCLMgrLineDetailsEx2 lineDetails, ControlCall controlCall, ClientLine clientLine, int lineIndex)
        {
            Trace.Info(string.Empty);

            // Internal numbers are shown as delivered; only external numbers go through conversion.
            // Both keep their raw form in UnconvertedNumber, which later details changes compare.
            if (lineDetails.m_bIsInternalCall == 1)
            {
                Trace.Debug("Internal call");
                controlCall.Number = clientLine.DispPeerNumber;
                controlCall.UnconvertedNumber = clientLine.DispPeerNumber;
            }
            else
            {
                controlCall.UnconvertedNumber = clientLine.DispPeerNumber;
                ConvertNumber(controlCall);
            }

            // Line keeps the ClientLine object that the ControlCall actions such as Hold, HookOn
            // and TransferToCall operate on.
            controlCall.Name = clientLine.DispPeerName;
            controlCall.LineIndex = lineIndex;
            controlCall.Line = clientLine;
            controlCall.SiteId = clientLine.DispPeerSiteId;
            controlCall.EmployeeId = clientLine.DispPeerUserId;

            Trace.Debug("Name:             '{0}'", string.IsNullOrWhiteSpace(controlCall.Name) ? string.Empty : controlCall.Name);
            Trace.Debug("LineIndex:        '{0}'", controlCall.LineIndex);
            Trace.Debug("LineObject:       '{0}'", controlCall.Line != null);
            Trace.Debug("SiteId:           '{0}'", controlCall.SiteId);
            Trace.Debug("EmployeeId:       '{0}'", controlCall.EmployeeId);
            Trace.Debug("DispPeerNumber:   '{0}'", string.IsNullOrWhiteSpace(controlCall.Number) ? string.Empty : controlCall.Number);
            Trace.Debug("UCDispPeerNumber: '{0}'", string.IsNullOrWhiteSpace(controlCall.UnconvertedNumber) ? string.Empty : controlCall.UnconvertedNumber);
        }

        /// <summary>
        /// Assigns a uri identifier to a call.
        /// </summary>
        /// <param name="call">The call.</param>
        private void AssignUriIdAndFireCallCreatedEvent(ControlCall call)
        {
            Trace.Info(string.Empty);

            // A null call comes from CreateCall failing to get the line; the cached uri id then
            // stays in place for a later call.
            if (call == null)
            {
                Trace.Warn("Call object is null");
                return;
            }

            // The cached uri id is handed to this call once and cleared, so only the first call
            // created after a Dial carries it; it is null if no Dial preceded.
            call.UriId = this.cachedUriId;
            this.cachedUriId = null;

            Trace.Info("Consume uriId: '{0}'", call.UriId);

            // Calls created through this method are always reported as Outgoing, whichever line
            // state led to them.
            if (this.NewCallCreated != null)
            {
                Trace.Info("Fire NewCallCreated");
                this.NewCallCreated(this, new ControlCallEventArgs(call, VoiceCallType.Outgoing));
            }
        }

        /// <summary>
        /// Creates a control call.
        /// </summary>
        /// <param name="lineIndex">Index of the line.</param>
        /// <param name="initialState">Initial call state</param>
        /// <returns>Returns a new control call.</returns>
        private ControlCall CreateCall(int lineIndex, VoiceCallState initialState)
        {
            Trace.Info("LineIndex: {0} / VoiceCallState: {1}", lineIndex, initialState);

            IClientLinePub clientLinePub;
            // Extended details are read only when the published line also supports
            // IClientLinePub3; otherwise the unfilled details object is passed on and its
            // internal-call flag decides the number handling in SetCallProperties.
            clientLineManager.PubGetLine(lineIndex, out clientLinePub);

            PubCLMgrLineDetailsEx2 lineDetails = new PubCLMgrLineDetailsEx2();
            if (clientLinePub is IClientLinePub3 clientLinePub3)
            {
                clientLinePub3.PubGetDetailsEx2(ref lineDetails);
            }

            // If the dispatch line is not a ClientLine, no call is created or registered and
            // callers get null.
            if (!(clientLineManager.DispGetLine(lineIndex) is ClientLine clientLine))
            {
                Trace.Error("Cannot get line {0}", lineIndex);
                return null;
            }

            var call = new ControlCall(initialState);
            SetCallProperties(lineDetails, call, clientLine, lineIndex);
            // Registering the call in ctrlCalls is what lets later notifications for this line
            // index find it.
            this.ctrlCalls.Add(call);

            Trace.Info("Created new ControlCall -> initial state: {0}", call.State);

            return call;
        }

        /// <summary>
        /// Gets the line details.
        /// </summary>
        /// <param name="lineIndex">Index of the line.</param>
        /// <param name="ctrlCall">The control call.</param>
        /// <returns>Returns a control call details event object.</returns>
        private ControlCallDetailsEventArgs GetLineDetails(int lineIndex, ControlCall ctrlCall)
        {
            Trace.Info("LineIndex: {0} / HasControlCall: {1}", lineIndex, ctrlCall != null);

            // Each local stays null or 0 unless the matching value changed, so the returned
            // arguments carry only differences; if only the peer name changed, Number,
            // DialedNumber, EmployeeId and SiteId come back as null, null, 0 and 0.
            string name = null;
            string number = null;
            string dialedNumber = null;
            int employeeId = 0;
            int siteId = 0;

            // 1899-12-30 is date zero in OLE Automation, the value of an unset COM date; a start
            // time equal to it leaves ConnectionStartTime as it was.
            DateTime oleAutomationZeroDate = new DateTime(1899, 12, 30, 0, 0, 0);

            if (clientLineManager.DispGetLine(lineIndex) is ClientLine clientLine)
            {
                if (clientLine.DispConnectionStartTime != oleAutomationZeroDate)
                {
                    if (ctrlCall.ConnectionStartTime != clientLine.DispConnectionStartTime)
                    {
                        ctrlCall.ConnectionStartTime = clientLine.DispConnectionStartTime;
                    }
                }

                // Disconnect reason and encryption state are refreshed on every details change but
                // are not part of the returned arguments.
                ctrlCall.DisconnectReason = (DisconnectReason)clientLine.DispDiscReason;

                if (ctrlCall.Name != clientLine.DispPeerName)
                {
                    ctrlCall.Name = clientLine.DispPeerName;
                    name = ctrlCall.Name;
                }

                // Comparing the raw peer number avoids running the conversion again when nothing
                // changed.
                if (ctrlCall.UnconvertedNumber != clientLine.DispPeerNumber)
                {
                    ctrlCall.UnconvertedNumber = clientLine.DispPeerNumber;
                    ConvertNumber(ctrlCall);

                    number = ctrlCall.Number;
                }

                // The acknowledged dial string is reported as DialedNumber whenever it is
                // non-empty and differs from the peer number. It also replaces Number when Number
                // is empty or a prefix of it: with Number '0301' and dial string '030123', Number
                // becomes '030123'; with Number '0402' it stays.
                if (!string.IsNullOrEmpty(clientLine.DispAcknowledgedDialstring))
                {
                    if (clientLine.DispAcknowledgedDialstring != clientLine.DispPeerNumber)
                    {
                        if (string.IsNullOrEmpty(ctrlCall.Number) || clientLine.DispAcknowledgedDialstring.StartsWith(ctrlCall.Number))
                        {
                            dialedNumber = clientLine.DispAcknowledgedDialstring;
                            ctrlCall.Number = dialedNumber;
                        }
                        else
                        {
                            dialedNumber = clientLine.DispAcknowledgedDialstring;
                        }
                    }
                }

                if (ctrlCall.EmployeeId != clientLine.DispPeerUserId)
                {
                    ctrlCall.EmployeeId = clientLine.DispPeerUserId;
                    employeeId = ctrlCall.EmployeeId;
                }

                if (ctrlCall.SiteId != clientLine.DispPeerSiteId)
                {
                    ctrlCall.SiteId = clientLine.DispPeerSiteId;
                    siteId = ctrlCall.SiteId;
                }

                // Convert.ToBoolean maps any nonzero encryption mode to true and zero to false.
                ctrlCall.IsEncryptionEnabled = Convert.ToBoolean(clientLine.DispCurrentEncryptionMode);
            }
            else
            {
                Trace.Warn("Cannot get line {0}", lineIndex);
            }

            Trace.Info("LineDetails - Name: {0} / Number: {1} / DialedNumber: {2} / EmployeeId: {3} / SiteId: {4}", name, number, dialedNumber, employeeId, siteId);

            return new ControlCallDetailsEventArgs(name, number, employeeId, siteId, dialedNumber);
        }

        /// <summary>
        /// Notifies the line mgr.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="param">The parameter.</param>
        private void OnLineMgrNotification(int message, int param)
        {
            Trace.Info("Message: {0} / Param: {1}", message, param);

            Message msg = (Message)message;
            switch (msg)
            {
                case Message.LineDetailsChanged:
                    Trace.Debug("Message: LineDetailsChanged");
                    {
                        int lineIndex = param & 0xff;
                        // Only the first call registered for a line index is found; a details
                        // change for a line with no call is only logged.
                        var ctrlCall = this.ctrlCalls.FirstOrDefault(x => x.LineIndex == lineIndex);
                        if (ctrlCall != null)
                        {
                            ctrlCall.OnLineDetailsChanged(this.GetLineDetails(lineIndex, ctrlCall));
                        }
                        else
                        {
                            Trace.Warn("A ControlCall for LineIndex {0} could not be found", lineIndex);
                        }

                        break;
                    }

                case Message.LineStateChangedEx:
                    Trace.Debug("Message: LineStateChangedEx");
                    this.LineStateChangedEx(param);
                    break;
            }
        }

        /// <summary>
        /// Processes a LineStateChangedEx event
        /// </summary>
        /// <param name="param">Param property of the message</param>
        private void LineStateChangedEx(int param)
        {
            int lineIndex = param & 0xff;
            LineState newState = (LineState)(param >> 8);

            Trace.Info("Line: {0} / NewState: {1}", lineIndex, newState);

            // With a call already tracked for the line, the new state goes to that call; without
            // one, some states create a call instead.
            var ctrlCall = this.ctrlCalls.FirstOrDefault(x => x.LineIndex == lineIndex);
            if (ctrlCall != null)
            {
                switch (newState)
                {
                    case LineState.Inactive:
                    case LineState.Disabled:
                        {
                            // With the CSTA monitor running the call is first reported as
                            // Terminated; in either case it is then told it was removed and
                            // dropped from ctrlCalls, so later notifications for this line index
                            // find no call.
                            if (clientLineManager.IsCstaMonitorStarted() == 1)
                            {
                                ctrlCall.OnLineStateChanged(LineState.Terminated);
                            }

                            ctrlCall.Removed();
                            this.ctrlCalls.Remove(ctrlCall);
                        }

                        break;

                    case LineState.HookOffExternal:
                    {
                        ctrlCall.OnLineStateChanged(newState);
                    }

                    break;
                    
                    case LineState.ConferenceActive:
                    case LineState.ConferenceOnHold:
                    {
                        // Under the CSTA monitor a conference state ends the existing call and
                        // registers a fresh call of type Conference on the same line index;
                        // without the monitor the existing call simply takes the new state.
                        if (clientLineManager.IsCstaMonitorStarted() == 1)
                        {
                            ctrlCall.OnLineStateChanged(LineState.Terminated);
                            ctrlCall.Removed();
                            this.ctrlCalls.Remove(ctrlCall);
                            CreateConference(lineIndex);
                        }
                        else
                        {
                            ctrlCall.OnLineStateChanged(newState);
                        }
                    }

                    break;

                    default:
                        ctrlCall.OnLineStateChanged(newState);
                        break;
                }
            }
            else
            {
                Trace.Info("A ControlCall for LineIndex {0} could not be found", lineIndex);

                ControlCall call;
                // States not named in this switch create nothing for a line without a call.
                switch (newState)
                {
                    case LineState.Inactive:
                    case LineState.Disabled:
                        Trace.Warn("Unexpected event for non existent call -> LineState: {0}", newState);
                        break;

                    case LineState.ConferenceActive:
                    case LineState.ConferenceOnHold:
                        CreateConference(lineIndex);
                        break;

                    case LineState.WaitingForControlledDev:
                        // WaitingForControlledDev creates a call already in HookOffInternal state,
                        // and like the other outgoing paths it consumes the cached uri id.
                        call = this.CreateCall(lineIndex, VoiceCallState.HookOffInternal);
                        this.AssignUriIdAndFireCallCreatedEvent(call);
                        break;

                    case LineState.HookOffInternal:
                        // Under the CSTA monitor an internal hook-off creates no call;
                        // CstaHookOffInternal subscribers are notified instead.
                        if (clientLineManager.IsCstaMonitorStarted() == 1)
                        {
                            CstaHookOffInternal?.Invoke(this, EventArgs.Empty);
                        }
                        else
                        {
                            call = this.CreateCall(lineIndex, VoiceCallState.Dialing);
                            this.AssignUriIdAndFireCallCreatedEvent(call);
                        }
  
                        break;

                    case LineState.HookOffExternal:
                    case LineState.Dialing:
                    case LineState.Alerting:
                    case LineState.Knocking:
                        call = this.CreateCall(lineIndex, VoiceCallState.Dialing);
                        this.AssignUriIdAndFireCallCreatedEvent(call);
                        break;

                    case LineState.Ringing:
                        // Incoming calls do not take the cached uri id, so it remains for the next
                        // outgoing call; the event is raised only when the call could be created.
                        call = this.CreateCall(lineIndex, VoiceCallState.Ringing);
                        if (this.NewCallCreated != null && call != null)
                        {
                            Trace.Info("Fire NewCallCreated");
                            this.NewCallCreated(this, new ControlCallEventArgs(call, VoiceCallType.Incoming));
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Creates and registers a call for a conference line and raises NewCallCreated with type
        /// Conference; like the outgoing path it consumes and clears the cached uri id, but leaves
        /// it untouched when the line cannot be obtained.
        /// </summary>
        private void CreateConference(int lineIndex)
        {
            var call = this.CreateCall(lineIndex, VoiceCallState.Dialing);
            if (call == null) return;

            call.UriId = this.cachedUriId;

            Trace.Debug("consume uriId=" + call.UriId);
            this.cachedUriId = null;

            if (this.NewCallCreated == null)
                return;

            Trace.Debug("fire NewCallCreated");
            this.NewCallCreated(this, new ControlCallEventArgs(call, VoiceCallType.Conference));
        }
    }
}

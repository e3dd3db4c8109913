/*
 * Shows and edits the three call-forwarding rules (busy, no reply and unconditional) held in a
 * ForwardingConfiguration that is read from and written to a REST resource.
 * InitializeForwardingConfiguration must run first: it fetches the configuration and maps each
 * rule's state and number onto the bound flags and texts, and every command handler returns
 * without effect while the configuration is null. Each handler changes the configuration object in
 * place, updates the bound properties, then saves the whole object. A RestProxyException is only
 * logged, so the view keeps showing the new values even when the save fails. The literal number
 * "voicemail" marks a voicemail target and is displayed as Resources.Voicemail.
 */
namespace IpPbx.Client.ViewModel
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using IpPbx.Client.ViewModel.Interfaces;
    using IpPbx.Client.ViewModel.Properties;
    using IpPbx.Web.Client;
    using IpPbx.Web.Model;
    using NLog;
    using Point = System.Windows.Point;

    public class ForwardingViewModel : BaseViewModel
    {
        /// <summary>
        /// The same helper is passed to every child dialog this view model opens and is used to
        /// show them.
        /// </summary>
        private readonly INavigationHelper navigationHelper;
        private int? delayIfNoReply;
        /// <summary>
        /// These hold a child dialog only while a handler reads its result; the handlers set them
        /// back to null once the result has been read.
        /// </summary>
        private ForwardDelayViewModel forwardDelayViewModel;
        private string forwardToIfBusy;
        private string forwardToIfNoReply;
        private string forwardToIfUnconditional;
        private ForwardToNumberViewModel forwardToNumberViewModel;
        /// <summary>
        /// These flags offer the switch to voicemail. They are true while the rule is Enabled and
        /// after a number was chosen, false while it forwards to voicemail, and for a Disabled rule
        /// true unless its stored number is "voicemail".
        /// </summary>
        private bool isForwardToVoiceMailBusyVisible;
        private bool isForwardToVoiceMailNoReplyVisible;
        private bool isForwardToVoiceMailUnconditionalVisible;
        private bool isForwardingBusyEnabled;
        private bool isForwardingNoReplyEnabled;
        private bool isForwardingUnconditionalEnabled;
        /// <summary>
        /// The last real number of each rule is used to prefill the number dialog, even while the
        /// rule forwards to voicemail. Initialization skips the "voicemail" marker, and each field
        /// starts empty.
        /// </summary>
        private string lastNumberBusy = string.Empty;
        private string lastNumberNoReply = string.Empty;
        private string lastNumberUnconditional = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardingViewModel"/> class.
        /// </summary>
        /// <param name="callMgr">An instance of the CallMgr with the currently active call.</param>
        /// <param name="restProxy">The proxy used to read and write the forwarding configuration.</param>
        /// <param name="navigationHelper">An interface to the host.</param>
        public ForwardingViewModel(ICallMgr callMgr, IpPbx.Web.Client.IRestProxy restProxy, INavigationHelper navigationHelper) : base(callMgr)
        {
            this.RestProxy = restProxy;
            this.navigationHelper = navigationHelper;
        }

        /// <summary>
        /// Gets or sets the Delay.
        /// </summary>
        public int? DelayIfNoReply
        {
            get
            {
                return this.delayIfNoReply;
            }
            set
            {
                // With int?, null equals null, so assigning null twice raises only one
                // notification.
                if (value == this.delayIfNoReply)
                {
                    return;
                }

                this.delayIfNoReply = value;
                this.OnPropertyChanged("DelayIfNoReply");
            }
        }

        /// <summary>
        /// Gets or sets the forwardToIfBusy.
        /// </summary>
        public string ForwardToIfBusy
        {
            get
            {
                return this.forwardToIfBusy;
            }
            set
            {
                if (value == this.forwardToIfBusy)
                {
                    return;
                }

                this.forwardToIfBusy = value;
                this.OnPropertyChanged("ForwardToIfBusy");
            }
        }

        /// <summary>
        /// Gets or sets the forwardToIfNoReply.
        /// </summary>
        public string ForwardToIfNoReply
        {
            get
            {
                return this.forwardToIfNoReply;
            }
            set
            {
                if (value == this.forwardToIfNoReply)
                {
                    return;
                }

                this.forwardToIfNoReply = value;
                this.OnPropertyChanged("ForwardToIfNoReply");
            }
        }

        /// <summary>
        /// Gets or sets the forwardToIfUnconditional.
        /// </summary>
        public string ForwardToIfUnconditional
        {
            get
            {
                return this.forwardToIfUnconditional;
            }
            set
            {
                if (value == this.forwardToIfUnconditional)
                {
                    return;
                }

                this.forwardToIfUnconditional = value;
                this.OnPropertyChanged("ForwardToIfUnconditional");
            }
        }

        /// <summary>
        /// Gets or sets the IsForwardToVoiceMailBusyVisible.
        /// </summary>
        public bool IsForwardToVoiceMailBusyVisible
        {
            get
            {
                return this.isForwardToVoiceMailBusyVisible;
            }
            set
            {
                // Unlike the other setters, the voicemail-visibility setters have no equality
                // check, so every assignment raises PropertyChanged.
                this.isForwardToVoiceMailBusyVisible = value;
                this.OnPropertyChanged("IsForwardToVoiceMailBusyVisible");
            }
        }

        /// <summary>
        /// Gets or sets the IsForwardToVoiceMailNoReplyVisible.
        /// </summary>
        public bool IsForwardToVoiceMailNoReplyVisible
        {
            get
            {
                return this.isForwardToVoiceMailNoReplyVisible;
            }
            set
            {
                this.isForwardToVoiceMailNoReplyVisible = value;
                this.OnPropertyChanged("IsForwardToVoiceMailNoReplyVisible");
            }
        }

        /// <summary>
        /// Gets or sets the IsForwardToVoiceMailUnconditionalVisible.
        /// </summary>
        public bool IsForwardToVoiceMailUnconditionalVisible
        {
            get
            {
                return this.isForwardToVoiceMailUnconditionalVisible;
            }
            set
            {
                this.isForwardToVoiceMailUnconditionalVisible = value;
                this.OnPropertyChanged("IsForwardToVoiceMailUnconditionalVisible");
            }
        }

        /// <summary>
        /// Gets or sets the IsForwardingBusyEnabled.
        /// </summary>
        public bool IsForwardingBusyEnabled
        {
            get
            {
                return this.isForwardingBusyEnabled;
            }
            set
            {
                if (value == this.isForwardingBusyEnabled)
                {
                    return;
                }

                this.isForwardingBusyEnabled = value;
                this.OnPropertyChanged("IsForwardingBusyEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the IsForwardingNoReplyEnabled.
        /// </summary>
        public bool IsForwardingNoReplyEnabled
        {
            get
            {
                return this.isForwardingNoReplyEnabled;
            }
            set
            {
                if (value == this.isForwardingNoReplyEnabled)
                {
                    return;
                }

                this.isForwardingNoReplyEnabled = value;
                this.OnPropertyChanged("IsForwardingNoReplyEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the IsForwardingUnconditionalEnabled.
        /// </summary>
        public bool IsForwardingUnconditionalEnabled
        {
            get
            {
                return this.isForwardingUnconditionalEnabled;
            }
            set
            {
                if (value == this.isForwardingUnconditionalEnabled)
                {
                    return;
                }

                this.isForwardingUnconditionalEnabled = value;
                this.OnPropertyChanged("IsForwardingUnconditionalEnabled");
            }
        }

        /// <summary>
        /// Gets the OnCloseCommand command.
        /// </summary>
        public System.Windows.Input.ICommand OnCloseCommand
        {
            get
            {
                // Each read builds a new command without a predicate, so every command of this
                // view model stays executable.
                return new RelayCommand<object>(param => this.OnClose());
            }
        }

        /// <summary>
        /// Gets the OnDelayCommand command.
        /// </summary>
        public RelayCommand<object> OnDelayCommand
        {
            get
            {
                return new RelayCommand<object>(
                    param => this.OnDelay());
            }
        }

        /// <summary>
        /// Gets the OnForwardToNumberBusyCommand command.
        /// </summary>
        public RelayCommand<object> OnForwardToNumberBusyCommand
        {
            get
            {
                // The command parameter goes straight to the handler. For the number commands it
                // must be the ContextMenu, which is used to place the dialog.
                return new RelayCommand<object>(this.OnForwardToNumberBusy);
            }
        }

        /// <summary>
        /// Gets the OnForwardToNumberNoReplyCommand command.
        /// </summary>
        public RelayCommand<object> OnForwardToNumberNoReplyCommand
        {
            get
            {
                return new RelayCommand<object>(this.OnForwardToNumberNoReply);
            }
        }

        /// <summary>
        /// Gets the OnForwardToNumberUnconditionalCommand command.
        /// </summary>
        public RelayCommand<object> OnForwardToNumberUnconditionalCommand
        {
            get
            {
                return new RelayCommand<object>(this.OnForwardToNumberUnconditional);
            }
        }

        /// <summary>
        /// Gets the OnForwardToVoiceMailBusyCommand command.
        /// </summary>
        public RelayCommand<object> OnForwardToVoiceMailBusyCommand
        {
            get
            {
                return new RelayCommand<object>(this.OnForwardToVoiceMailBusy);
            }
        }

        /// <summary>
        /// Gets the OnForwardToVoiceMailNoReplyCommand command.
        /// </summary>
        public RelayCommand<object> OnForwardToVoiceMailNoReplyCommand
        {
            get
            {
                return new RelayCommand<object>(this.OnForwardToVoiceMailNoReply);
            }
        }

        /// <summary>
        /// Gets the OnForwardToVoiceMailUnconditionalCommand command.
        /// </summary>
        public RelayCommand<object> OnForwardToVoiceMailUnconditionalCommand
        {
            get
            {
                return new RelayCommand<object>(this.OnForwardToVoiceMailUnconditional);
            }
        }

        /// <summary>
        /// Gets the OnToggleForwardBusyCommand command.
        /// </summary>
        public RelayCommand<object> OnToggleForwardBusyCommand
        {
            get
            {
                return new RelayCommand<object>(
                    param => this.OnToggleForwardBusy());
            }
        }

        /// <summary>
        /// Gets the OnToggleForwardNoReplyCommand command.
        /// </summary>
        public RelayCommand<object> OnToggleForwardNoReplyCommand
        {
            get
            {
                return new RelayCommand<object>(
                    param => this.OnToggleForwardNoReply());
            }
        }

        /// <summary>
        /// Gets the OnToggleForwardUnconditionalCommand command.
        /// </summary>
        public RelayCommand<object> OnToggleForwardUnconditionalCommand
        {
            get
            {
                return new RelayCommand<object>(
                    param => this.OnToggleForwardUnconditional());
            }
        }

        /// <summary>
        /// Every load and save goes through RestProxy.Resource.
        /// </summary>
        public IRestProxy RestProxy { get; set; }

        /// <summary>
        /// Gets or sets the ForwardingConfiguration.
        /// </summary>
        internal ForwardingConfiguration ForwardingConfiguration { get; set; }

        /// <summary>
        /// Called on close.
        /// </summary>
        /// <remarks>
        /// Called when the view is closed.
        /// </remarks>
        public void OnClose()
        {
            Trace.Info("Forwarding dialog closed");
        }

        /// <summary>
        /// Method which should initialize the view model.
        /// </summary>
        public void InitializeForwardingConfiguration()
        {
            Trace.Info(string.Empty);

            // Only RestProxyException is caught and logged; the null check below then ends the
            // setup.
            try
            {
                this.ForwardingConfiguration = this.RestProxy.Resource.GetForwardingConfiguration();
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }

            // Without a configuration, all flags and texts keep their defaults, and the handlers
            // return without a change.
            if (this.ForwardingConfiguration == null)
            {
                Trace.Info("Forwarding Configuration is null --> could not read config");
                return;
            }

            // SetForwardingProperties drives the busy rule's enabled flag, its voicemail option
            // and its display text through the three setters passed in.
            SetForwardingProperties(
                this.ForwardingConfiguration.Busy,
                x => this.IsForwardingBusyEnabled = x,
                x => this.IsForwardToVoiceMailBusyVisible = x,
                x => this.ForwardToIfBusy = x);

            // A "voicemail" target keeps the previous lastNumberBusy, so the dialog still offers
            // the last real number.
            if (this.ForwardingConfiguration.Busy.Number != "voicemail" && this.lastNumberBusy != this.ForwardingConfiguration.Busy.Number)
            {
                this.lastNumberBusy = this.ForwardingConfiguration.Busy.Number;
            }

            SetForwardingProperties(
                this.ForwardingConfiguration.NoReply,
                x => this.IsForwardingNoReplyEnabled = x,
                x => this.IsForwardToVoiceMailNoReplyVisible = x,
                x => this.ForwardToIfNoReply = x);

            if (this.ForwardingConfiguration.NoReply.Number != "voicemail" && this.lastNumberNoReply != this.ForwardingConfiguration.NoReply.Number)
            {
                this.lastNumberNoReply = this.ForwardingConfiguration.NoReply.Number;
            }

            // A null timeout is copied as null; OnDelay then shows 15 instead.
            this.DelayIfNoReply = this.ForwardingConfiguration.NoReply.Timeout;

            SetForwardingProperties(
                this.ForwardingConfiguration.Unconditional,
                x => this.IsForwardingUnconditionalEnabled = x,
                x => this.IsForwardToVoiceMailUnconditionalVisible = x,
                x => this.ForwardToIfUnconditional = x);

            // The same rule as for busy: only a real number replaces lastNumberUnconditional.
            if (this.ForwardingConfiguration.Unconditional.Number != "voicemail" && this.lastNumberUnconditional != this.ForwardingConfiguration.Unconditional.Number)
            {
                this.lastNumberUnconditional = this.ForwardingConfiguration.Unconditional.Number;
            }
        }

        /// <summary>
        /// A static convenience method for setting the forward properties.
        /// </summary>
        /// <param name="forwarding">The current forwarding object.</param>
        /// <param name="setIsForwardingEnabled">An action for setting the IsForwardingEnabled property.</param>
        /// <param name="setIsForwardingToVoiceMailVisible">An action for setting the IsForwardingToVoicemailVisible property.</param>
        /// <param name="setForwardTo">An action for setting the boundNumber the call should be forwarded to.</param>
        private static void SetForwardingProperties(Forwarding forwarding, Action<bool> setIsForwardingEnabled, Action<bool> setIsForwardingToVoiceMailVisible, Action<string> setForwardTo)
        {
            // Enabled gives an enabled rule with the voicemail option shown. ToVoiceMail gives an
            // enabled rule with the option hidden. Disabled gives a disabled rule with the option
            // shown unless the number is "voicemail". Any other state leaves both flags unchanged.
            switch (forwarding.State)
            {
                case ForwardingState.Enabled:
                    setIsForwardingEnabled(true);
                    setIsForwardingToVoiceMailVisible(true);
                    break;
                case ForwardingState.ToVoiceMail:
                    setIsForwardingEnabled(true);
                    setIsForwardingToVoiceMailVisible(false);
                    break;
                case ForwardingState.Disabled:
                    setIsForwardingEnabled(false);
                    setIsForwardingToVoiceMailVisible(forwarding.Number != "voicemail");
                    break;
            }

            // The text is set for every state, with the "voicemail" marker replaced by the
            // localized text.
            setForwardTo(forwarding.Number == "voicemail" ? Resources.Voicemail : forwarding.Number);
        }

        /// <summary>
        /// Called when user wants to set the forward to a certain number.
        /// </summary>
        /// <param name="param">The position of the corresponding UI element.</param>
        public void OnForwardToNumberBusy(object param)
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // The dialog is prefilled with lastNumberBusy. If the dialog is cancelled or the
            // parameter is not a ContextMenu, nothing in the configuration changes.
            if (!this.HandleForwardToNumberViewModel(param, this.lastNumberBusy))
            {
                this.forwardToNumberViewModel = null;
                return;
            }

            // Choosing a number always enables the rule, even if it was disabled, and offers
            // voicemail again.
            this.ForwardingConfiguration.Busy.State = ForwardingState.Enabled;
            this.ForwardingConfiguration.Busy.Number = this.forwardToNumberViewModel.Number;
            this.lastNumberBusy = this.forwardToNumberViewModel.Number;
            this.IsForwardToVoiceMailBusyVisible = true;
            this.ForwardToIfBusy = this.ForwardingConfiguration.Busy.Number;
            try
            {
                // A failed save is only logged, and the local configuration and bound values keep
                // the new number.
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }

            this.forwardToNumberViewModel = null;
        }

        /// <summary>
        /// Called when user wants to set the forward to a certain number.
        /// </summary>
        /// <param name="param">The position of the corresponding UI element.</param>
        public void OnForwardToNumberNoReply(object param)
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // This follows the same flow as the busy rule, with lastNumberNoReply as the prefill.
            if (!this.HandleForwardToNumberViewModel(param, this.lastNumberNoReply))
            {
                this.forwardToNumberViewModel = null;
                return;
            }

            this.ForwardingConfiguration.NoReply.State = ForwardingState.Enabled;
            this.ForwardingConfiguration.NoReply.Number = this.forwardToNumberViewModel.Number;
            this.lastNumberNoReply = this.forwardToNumberViewModel.Number;
            this.IsForwardToVoiceMailNoReplyVisible = true;
            this.ForwardToIfNoReply = this.ForwardingConfiguration.NoReply.Number;
            // Here the dialog is released before the save, because its number has already been
            // copied.
            this.forwardToNumberViewModel = null;

            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when user wants to set the forward to a certain number.
        /// </summary>
        /// <param name="param">The position of the corresponding UI element.</param>
        public void OnForwardToNumberUnconditional(object param)
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // This follows the same flow for the unconditional rule, prefilled with
            // lastNumberUnconditional.
            if (!this.HandleForwardToNumberViewModel(param, this.lastNumberUnconditional))
            {
                this.forwardToNumberViewModel = null;
                return;
            }

            this.ForwardingConfiguration.Unconditional.State = ForwardingState.Enabled;
            this.ForwardingConfiguration.Unconditional.Number = this.forwardToNumberViewModel.Number;
            this.lastNumberUnconditional = this.forwardToNumberViewModel.Number;
            this.IsForwardToVoiceMailUnconditionalVisible = true;
            this.ForwardToIfUnconditional = this.ForwardingConfiguration.Unconditional.Number;
            this.forwardToNumberViewModel = null;

            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when the user wants to forward his calls to the voicemail.
        /// </summary>
        /// <param name="param">The position of the corresponding UI element.</param>
        public void OnForwardToVoiceMailBusy(object param)
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // The rule stores the "voicemail" marker as its number and ToVoiceMail as its state.
            // lastNumberBusy is not touched, so a later number dialog still offers the previous
            // number.
            this.ForwardingConfiguration.Busy.State = ForwardingState.ToVoiceMail;
            this.ForwardingConfiguration.Busy.Number = "voicemail";
            this.IsForwardToVoiceMailBusyVisible = false;
            this.ForwardToIfBusy = Resources.Voicemail;

            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when the user wants to forward his calls to the voicemail.
        /// </summary>
        /// <param name="param">The position of the corresponding UI element.</param>
        public void OnForwardToVoiceMailNoReply(object param)
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // As for busy, the stored number becomes the marker and lastNumberNoReply keeps the
            // last real number.
            this.ForwardingConfiguration.NoReply.State = ForwardingState.ToVoiceMail;
            this.ForwardingConfiguration.NoReply.Number = "voicemail";
            this.IsForwardToVoiceMailNoReplyVisible = false;
            this.ForwardToIfNoReply = Resources.Voicemail;

            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when the user wants to forward his calls to the voicemail.
        /// </summary>
        /// <param name="param">The position of the corresponding UI element.</param>
        public void OnForwardToVoiceMailUnconditional(object param)
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // As for busy, the stored number becomes the marker and lastNumberUnconditional keeps
            // the last real number.
            this.ForwardingConfiguration.Unconditional.State = ForwardingState.ToVoiceMail;
            this.ForwardingConfiguration.Unconditional.Number = "voicemail";
            this.IsForwardToVoiceMailUnconditionalVisible = false;
            this.ForwardToIfUnconditional = Resources.Voicemail;

            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when the user wants to enable/disable the call forwarding for busy calls.
        /// </summary>
        public void OnToggleForwardBusy()
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // An empty number cannot be forwarded to, so the toggle becomes a switch to voicemail.
            // That handler already saves, which is why this branch returns before the save below.
            if (this.ForwardingConfiguration.Busy.Number == string.Empty)
            {
                Trace.Info("Empty number --> forward to VoiceMail");
                this.OnForwardToVoiceMailBusy(null);
                this.IsForwardingBusyEnabled = !this.IsForwardingBusyEnabled;
                return;
            }

            // Both active states switch off. A disabled rule comes back as ToVoiceMail when its
            // number is "voicemail" and as Enabled otherwise; for example, Disabled with "0301234"
            // becomes Enabled.
            if (this.ForwardingConfiguration.Busy.State == ForwardingState.Enabled || this.ForwardingConfiguration.Busy.State == ForwardingState.ToVoiceMail)
            {
                this.ForwardingConfiguration.Busy.State = ForwardingState.Disabled;
            }
            else
            {
                this.ForwardingConfiguration.Busy.State = this.ForwardingConfiguration.Busy.Number == "voicemail" ? ForwardingState.ToVoiceMail : ForwardingState.Enabled;
            }

            // The flag is inverted rather than derived from the new state, so it relies on having
            // matched the state before the toggle, as initialization sets it.
            this.IsForwardingBusyEnabled = !this.IsForwardingBusyEnabled;
            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when the user wants to enable/disable the call forwarding for unanswered calls.
        /// </summary>
        public void OnToggleForwardNoReply()
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // With an empty number the toggle becomes a switch to voicemail, which saves on its
            // own.
            if (this.ForwardingConfiguration.NoReply.Number == string.Empty)
            {
                Trace.Info("Empty number --> forward to VoiceMail");
                this.OnForwardToVoiceMailNoReply(null);
                this.IsForwardingNoReplyEnabled = !this.IsForwardingNoReplyEnabled;
                return;
            }

            // This uses the same state cycle as busy: active becomes Disabled, and Disabled
            // becomes ToVoiceMail or Enabled depending on the number.
            if (this.ForwardingConfiguration.NoReply.State == ForwardingState.Enabled || this.ForwardingConfiguration.NoReply.State == ForwardingState.ToVoiceMail)
            {
                this.ForwardingConfiguration.NoReply.State = ForwardingState.Disabled;
            }
            else
            {
                this.ForwardingConfiguration.NoReply.State = this.ForwardingConfiguration.NoReply.Number == "voicemail" ? ForwardingState.ToVoiceMail : ForwardingState.Enabled;
            }

            this.IsForwardingNoReplyEnabled = !this.IsForwardingNoReplyEnabled;
            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Called when the user wants to enable/disable the unconditional call forwarding.
        /// </summary>
        public void OnToggleForwardUnconditional()
        {
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // With an empty number the toggle becomes a switch to voicemail, which saves on its
            // own.
            if (this.ForwardingConfiguration.Unconditional.Number == string.Empty)
            {
                Trace.Info("Empty number --> forward to VoiceMail");
                this.OnForwardToVoiceMailUnconditional(null);
                this.IsForwardingUnconditionalEnabled = !this.IsForwardingUnconditionalEnabled;
                return;
            }

            // This uses the same state cycle as busy for the unconditional rule.
            if (this.ForwardingConfiguration.Unconditional.State == ForwardingState.Enabled || this.ForwardingConfiguration.Unconditional.State == ForwardingState.ToVoiceMail)
            {
                this.ForwardingConfiguration.Unconditional.State = ForwardingState.Disabled;
            }
            else
            {
                this.ForwardingConfiguration.Unconditional.State = this.ForwardingConfiguration.Unconditional.Number == "voicemail" ? ForwardingState.ToVoiceMail : ForwardingState.Enabled;
            }

            this.IsForwardingUnconditionalEnabled = !this.IsForwardingUnconditionalEnabled;
            try
            {
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// A convenience method to handle the case that the buttons are clicked.
        /// </summary>
        /// <param name="param">The Ui element that should be handled.</param>
        /// <param name="number">The number to put in to the edit field of the ForwardToNumberViewModel.</param>
        /// <returns>True if the element can be handled, false otherwise.</returns>
        private bool HandleForwardToNumberViewModel(object param, string number)
        {
            Trace.Info(string.Empty);
            // Without a ContextMenu there is nothing to place the dialog against, so false is
            // returned before anything is opened.
            if (param == null)
            {
                Trace.Error("Expected Button Ui Element but received nothing.");
                return false;
            }

            if (!(param is System.Windows.Controls.ContextMenu))
            {
                Trace.Error("Expected Button Ui Element but received:" + param.GetType());
                return false;
            }

            // A new dialog is created on each call, prefilled with the given number.
            this.forwardToNumberViewModel = new ForwardToNumberViewModel(
                CallMgr,
                this.navigationHelper,
                number);

            // PointToScreen of (0,0) gives the menu's top-left corner in screen pixels, and
            // multiplying by PixelToWpfUnitsFactor turns it into the dialog's Top and Left.
            var menuPosition = ((System.Windows.Controls.ContextMenu)param).PointToScreen(new Point());
            this.forwardToNumberViewModel.Top = menuPosition.Y * PixelToWpfUnitsFactor;
            this.forwardToNumberViewModel.Left = menuPosition.X * PixelToWpfUnitsFactor;
            this.navigationHelper.Show<ForwardToNumberViewModel>(this.forwardToNumberViewModel, true, this);

            // ValidNumber is read right after Show returns. It starts false, the dialog's OK
            // command sets it to true and its close command sets it back to false.
            if (this.forwardToNumberViewModel.ValidNumber)
            {
                return true;
            }

            Trace.Info("No valid number --> return false");
            return false;
        }

        /// <summary>
        /// Called when the user wants to set the delay of a forwarded call.
        /// </summary>
        private void OnDelay()
        {
            Trace.Info(string.Empty);
            if (this.ForwardingConfiguration == null)
            {
                return;
            }

            // The delay dialog is placed at the mouse pointer, read in screen pixels and scaled
            // like the number dialog.
            var mousePosition = System.Windows.Forms.Control.MousePosition;

            // A missing timeout is shown as 15. It is formatted with the invariant culture because
            // the dialog edits the delay as text.
            var currentDelay = this.ForwardingConfiguration.NoReply.Timeout.HasValue ? this.ForwardingConfiguration.NoReply.Timeout.Value : 15;
            // The dialog is created only when none is held, and both exits below release it.
            if (this.forwardDelayViewModel == null)
            {
                this.forwardDelayViewModel = new ForwardDelayViewModel(
                    CallMgr,
                    this.navigationHelper,
                    currentDelay.ToString(CultureInfo.InvariantCulture));
            }

            this.forwardDelayViewModel.Top = mousePosition.Y * PixelToWpfUnitsFactor;
            this.forwardDelayViewModel.Left = mousePosition.X * PixelToWpfUnitsFactor;
            this.navigationHelper.Show<ForwardDelayViewModel>(this.forwardDelayViewModel, true, this);

            if (!this.forwardDelayViewModel.ValidDelay)
            {
                Trace.Info("No valid delay --> return");
                this.forwardDelayViewModel = null;
                return;
            }

            // The text is parsed with int.Parse, so ValidDelay must be true only for integer text;
            // otherwise a FormatException is thrown here.
            this.ForwardingConfiguration.NoReply.Timeout = int.Parse(this.forwardDelayViewModel.Delay);
            // Copying from the configuration keeps the bound delay and the saved timeout equal.
            this.DelayIfNoReply = this.ForwardingConfiguration.NoReply.Timeout;
            this.forwardDelayViewModel = null;

            try
            {
                // As in the other handlers, a failed save is only logged and the new delay stays
                // on screen.
                this.RestProxy.Resource.SetForwardingConfiguration(this.ForwardingConfiguration);
            }
            catch (RestProxyException ex)
            {
                Trace.Error(ex);
            }
        }

        /// <summary>
        /// Gets the NLog logger.
        /// </summary>
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
    }
}

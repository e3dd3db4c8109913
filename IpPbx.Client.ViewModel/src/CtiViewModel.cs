/*
 * Backs the CTI pairing dialog. Construction loads the device list, stored CTI settings and login
 * state from the managers, and the bindable properties and commands then write the user's choices
 * back through ICtiMgr and start, cancel or release pairing. GatheredState and EnableCti drive
 * each other: a state of Init switches CTI off, switching CTI off cancels an in-process pairing or
 * releases a successful one, and a finished pairing reloads the controlled number from settings.
 * After initialisation, pairing-state, device-list and login events from the managers keep the
 * view in step. Devices must be loaded before EnableCti is set, because its setter reads
 * Devices.Count.
 */
namespace IpPbx.Client.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Interfaces;
    using Enums;
    using NLog;
    using Properties;

    public class CtiViewModel : BaseViewModel
    {
        #region private fields

        /// <summary>
        /// Whether the start-pairing action is offered; the EnableCti setter recomputes it each
        /// time CTI is switched on or off.
        /// </summary>
        private bool allowStartPairing;
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Starts true, so closing the dialog does not roll CTI back; StartPairing clears it, after
        /// which CloseCtiDialog switches CTI off if pairing has not reached Success.
        /// </summary>
        private bool ignoreRollbackOnClosing = true;
        private bool deliverCallsInClosedState;
        private ObservableCollection<Device> devices;
        private bool enableCti;
        private string externalPhoneNumber;
        private CtiGatheredState gatheredState;
        private bool isRadioButtonDeviceEnabled = true;
        private bool isLoggedIn;
        private bool isPopupOpen;
        private bool isCtiUsable = true;
        private ILoginMgr loginMgr;
        private bool permissionCtiPlus;
        private string popupButtonContent;
        private string popupInputPhoneNumber;
        private Device selectedDevice;
        /// <summary>
        /// Device ID of the last device assigned through SelectedDevice; it survives device-list
        /// refreshes so the same device can be reselected.
        /// </summary>
        private string lastSelectedDeviceId;
        private string stateText;
        private bool isRadioButtonDeviceSelected;
        private bool isRadioButtonNumberSelected;
        /// <summary>
        /// Set true by StartPairing and whenever switching CTI off cancels or releases a pairing;
        /// read back only through RelogonPairing.
        /// </summary>
        private bool relogonPairing;
        private readonly ICtiMgr ctiMgr;
        /// <summary>
        /// Device ID of the saved CSTA pairing, read from ctiMgr during initialisation or set by
        /// StartPairing; empty until then.
        /// </summary>
        private string cstaPairing = "";

        #endregion

        #region ctor

        /// <summary>
        ///     Ctor
        /// </summary>
        public CtiViewModel(ICallMgr callMgr,
                            ICtiMgr ctiMgr,
                            ILoginMgr loginMgr)
            : base(callMgr)
        {
            Trace.Info(string.Empty);
            this.ctiMgr = ctiMgr;
            this.loginMgr = loginMgr;
            // Runs after both managers are stored, because initialisation reads from them and
            // subscribes to their events.
            InitializeCtiConfiguration();
        }

        #endregion

        #region properties

        public bool AllowStartPairing
        {
            get { return allowStartPairing; }
            set
            {
                allowStartPairing = value;
                OnPropertyChanged("AllowStartPairing");
            }
        }

        public bool IsRadioButtonDeviceEnabled
        {
            get { return isRadioButtonDeviceEnabled; }
            set
            {
                isRadioButtonDeviceEnabled = value;
                OnPropertyChanged("IsRadioButtonDeviceEnabled");
            }
        }

        public bool IsRadioButtonDeviceSelected
        {
            get { return isRadioButtonDeviceSelected; }
            set
            {
                isRadioButtonDeviceSelected = value;
                OnPropertyChanged("IsRadioButtonDeviceSelected");
            }
        }

        public bool IsRadioButtonNumberSelected
        {
            get { return isRadioButtonNumberSelected; }
            set
            {
                isRadioButtonNumberSelected = value;
                OnPropertyChanged("IsRadioButtonNumberSelected");
            }
        }

        public bool PermissionCtiPlus
        {
            get { return permissionCtiPlus; }
            set
            {
                // Unlike several setters here, an unchanged value returns early and raises no
                // notification.
                if (permissionCtiPlus == value)
                {
                    return;
                }

                permissionCtiPlus = value;
                OnPropertyChanged("PermissionCtiPlus");
            }
        }

        public ObservableCollection<Device> Devices
        {
            get { return devices; }
            set
            {
                devices = value;
                OnPropertyChanged("Devices");
            }
        }

        public bool EnableCti
        {
            get { return enableCti; }
            set
            {
                enableCti = value;

                // Enabling offers pairing only when CTI-plus permission exists or at least one
                // device is listed. For example, no permission and an empty list give
                // AllowStartPairing false, while either condition alone gives true.
                if (value)
                {
                    if (!PermissionCtiPlus &&
                        Devices.Count == 0)
                    {
                        AllowStartPairing = false;
                    }
                    else
                    {
                        AllowStartPairing = true;
                    }
                }
                else
                {
                    // Disabling stops the CSTA monitor and turns off the use-each-time flag before
                    // undoing pairing; the setter has no equality check, so this runs again on
                    // every false assignment.
                    ctiMgr.StopCstaMonitor();
                    UseCtiEachTime = false;

                    // An in-process pairing is cancelled and a successful one released, while any
                    // other state needs no undo. When the GatheredState setter itself switches CTI
                    // off on Init, neither branch runs.
                    if (GatheredState == CtiGatheredState.InProcess)
                    {
                        RelogonPairing = true;
                        ctiMgr.CancelCtiPairing();
                    }
                    else if (GatheredState == CtiGatheredState.Success)
                    {
                        RelogonPairing = true;
                        ctiMgr.ReleaseCtiPairing();
                    }

                    AllowStartPairing = false;
                }

                OnPropertyChanged("EnableCti");
            }
        }

        public bool EnableDeliverCallsInClosedState
        {
            // Derived, so the ExternalPhoneNumber setter announces its change; the toggle is
            // available only with a non-empty number and CTI on.
            get { return !string.IsNullOrEmpty(ExternalPhoneNumber) && EnableCti; }
        }

        public string ExternalPhoneNumber
        {
            get { return externalPhoneNumber; }
            set
            {
                if (externalPhoneNumber == value)
                {
                    return;
                }

                externalPhoneNumber = value;
                OnPropertyChanged("ExternalPhoneNumber");
                OnPropertyChanged("EnableDeliverCallsInClosedState");
            }
        }

        public bool IsLoggedIn
        {
            get { return isLoggedIn; }
            set
            {
                if (isLoggedIn == value)
                {
                    return;
                }

                isLoggedIn = value;
                OnPropertyChanged("IsLoggedIn");
            }
        }

        public string PopupInputPhoneNumber
        {
            get { return popupInputPhoneNumber; }
            set
            {
                if (popupInputPhoneNumber == value)
                {
                    return;
                }

                popupInputPhoneNumber = value;
                OnPropertyChanged("PopupInputPhoneNumber");
                // PopupButtonContent is computed from the popup number, so its change is raised
                // here as well.
                OnPropertyChanged("PopupButtonContent");
            }
        }

        public Device SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                selectedDevice = value;
                // Records the ID for later device-list refreshes; value must not be null, because
                // its DeviceID is read.
                lastSelectedDeviceId = value.DeviceID;
                OnPropertyChanged("SelectedDevice");
            }
        }

        #endregion

        #region public properties

        public string PopupButtonContent
        {
            get
            {
                // The getter ignores the backing field: it returns the start-pairing text only
                // when the popup number has non-whitespace content, and otherwise the
                // no-external-number text.
                return !string.IsNullOrWhiteSpace(popupInputPhoneNumber) ? Resources.StartCtiPairing : Resources.NoExternalNumberForCti;
            }
            set
            {
                if (popupButtonContent == value)
                {
                    return;
                }

                popupButtonContent = value;
                OnPropertyChanged("PopupButtonContent");
            }
        }

        public bool DeliverCallsInClosedState
        {
            get { return deliverCallsInClosedState; }
            set
            {
                if (deliverCallsInClosedState == value)
                {
                    return;
                }

                deliverCallsInClosedState = value;
                // Each change is written straight through to the stored CTI settings, not only
                // held in this view model.
                SetDeliverCallsInClosedState(value);
                OnPropertyChanged("DeliverCallsInClosedState");
            }
        }

        public bool UseCtiEachTime
        {
            // The value lives on ctiMgr rather than in a field here, so the manager and this view
            // model share it.
            get { return ctiMgr.CtiUseEachTime; }
            set
            {
                if (UseCtiEachTime == value)
                {
                    return;
                }

                ctiMgr.CtiUseEachTime = value;
                OnPropertyChanged("UseCtiEachTime");
            }
        }

        public string StateText
        {
            get { return stateText; }
            set
            {
                if (stateText == value)
                {
                    return;
                }

                stateText = value;
                OnPropertyChanged("StateText");
            }
        }

        public CtiGatheredState GatheredState
        {
            get { return gatheredState; }
            set
            {
                if (gatheredState == value)
                {
                    return;
                }

                gatheredState = value;
                OnPropertyChanged("GatheredState");
                // Raising a change for the command property makes the view fetch a new command,
                // whose can-execute test (Success only) then reflects the new state.
                OnPropertyChanged("OnTogglUseCtiEachTimeCommand");

                // Init means no pairing exists, so CTI is switched off; that call's disable path
                // then finds Init and skips both cancel and release.
                if (value == CtiGatheredState.Init &&
                    EnableCti)
                {
                    EnableCti = false;
                }

                // Only the finished states Success and NoSuccess reload the controlled number from
                // stored settings; other states stop here.
                if (value != CtiGatheredState.Success && value != CtiGatheredState.NoSuccess)
                {
                    return;
                }

                var ctiSettings = ctiMgr.GetCtiSettings();
                ExternalPhoneNumber = ctiSettings.ControlledNumber;
            }
        }

        /// <summary>
        /// Each command getter builds a new RelayCommand on every read.
        /// </summary>
        public ICommand StartPairingCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        StartPairing();
                    });
            }
        }

        public ICommand OnToggleCtiEnableCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        ToggleEnableCti();
                    });
            }
        }

        public ICommand OnToggleDeliverCallsInClosedStateCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        ToggleDeliverCallsInClosedState();
                    });
            }
        }

        public ICommand OnTogglUseCtiEachTimeCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        ToggleUseCtiEachTime();
                    },
                    (param) =>
                    {
                        return GatheredState == CtiGatheredState.Success;
                    });
            }
        }

        public ICommand CloseCtiDialogCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        CloseCtiDialog();
                    });
            }
        }

        /// <summary>
        /// Plain flag without change notification; EnableCti and StartPairing set it.
        /// </summary>
        public bool RelogonPairing
        {
            get { return relogonPairing; }
            set { relogonPairing = value; }
        }

        public bool IsPopupOpen
        {
            get
            {
                return isPopupOpen;
            }
            set
            {
                if (isPopupOpen == value)
                {
                    return;
                }

                isPopupOpen = value;
                OnPropertyChanged("IsPopupOpen");
            }
        }

        public bool IsCtiUsable
        {
            get { return isCtiUsable; }
            set
            {
                isCtiUsable = value;
                OnPropertyChanged("IsCtiUsable");
            }
        }
        #endregion

        #region public commands

        public ICommand PopupCloseCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        PopupClose();
                    });
            }
        }

        public ICommand OnInputNumberCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        InputNumber();
                    });
            }
        }

        public ICommand SubmitNumberCommand
        {
            get
            {
                return new RelayCommand<object>(
                    (param) =>
                    {
                        SubmitNumber();
                    });
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Loads everything in a fixed order: login flag, device list, stored settings, permission
        /// and CTI flag, number and delivery flag, radio-button choice, event subscriptions, and
        /// finally the current pairing state. The method is public, and each call adds another set
        /// of event subscriptions.
        /// </summary>
        public void InitializeCtiConfiguration()
        {
            Trace.Info(string.Empty);
            // Only ever sets true here; a state other than logged in leaves IsLoggedIn at its
            // current value.
            if ((loginMgr.State == LoginMgrState.LoggedIn))
            {
                IsLoggedIn = true;
            }

            // If the device list cannot be read, CTI is marked unusable, device selection is
            // disabled, and initialisation stops before any event is subscribed.
            if (!InitializeDeviceList())
            {
                IsCtiUsable = false;
                IsRadioButtonDeviceEnabled = false;
                return;
            }

            IpPbx.Client.ViewModel.Model.CtiSettings ctiSettings;
            try
            {
                ctiSettings = ctiMgr.GetCtiSettings();
            }
            catch (Exception ex)
            {
                // A failed settings read is logged and ends initialisation with the device list
                // loaded, but with no settings, subscriptions or pairing state applied.
                Trace.Error(ex.Message);
                return;
            }

            // CTI plus requires both the feature and permission for third-party call control.
            PermissionCtiPlus = ctiSettings.HasFeatureCtiPlus && ctiSettings.Use3PccAllowed;
            // Goes through the EnableCti setter, so a false value also stops the CSTA monitor and
            // recomputes AllowStartPairing; Devices is already loaded at this point.
            EnableCti = ctiMgr.RunAsCtiMaster;

            ExternalPhoneNumber = ctiSettings.ControlledNumber;
            // Uses the setter, so a true value is written back to stored settings through
            // SetDeliverCallsInClosedState.
            DeliverCallsInClosedState = ctiSettings.EnableDeliveryTo3Pcc;

            // Assigns the field directly so lastSelectedDeviceId is not overwritten by the
            // default; stays null if the device list is empty.
            selectedDevice = Devices.FirstOrDefault();

            var externalNumberSettings = !string.IsNullOrEmpty(ctiSettings.ControlledNumber);
            var deviceSettings = !string.IsNullOrEmpty(ctiSettings.PhoneDeviceName);

            // Number mode is selected whenever a controlled number is stored. Device mode is
            // selected when a device name is stored and device selection is enabled, or when a
            // CSTA monitor is already running. Both can end up selected: for example, a stored
            // number together with a running monitor selects both.
            var neitherenabled = !deviceSettings && !externalNumberSettings;
            if (externalNumberSettings)
            {
                IsRadioButtonNumberSelected = true;
            }

            if ((deviceSettings && IsRadioButtonDeviceEnabled) || ctiMgr.IsCstaMonitorStarted)
            {
                IsRadioButtonDeviceSelected = true;
                cstaPairing = ctiMgr.GetCstaPairing();
                var savedDevice = Devices.FirstOrDefault(d => d.DeviceID.Equals(cstaPairing)) ?? Devices.FirstOrDefault();
                // Falls back to the first device when the saved pairing ID is no longer listed, and
                // keeps none when the list is empty.
                if (savedDevice != null)
                {
                    SelectedDevice = savedDevice;
                }
            }

            // With nothing stored, device mode is preferred when it is enabled, else number mode;
            // the device branch sets the field directly, so no change notification is raised for
            // it.
            if (neitherenabled)
            {
                if (IsRadioButtonDeviceEnabled)
                {
                    isRadioButtonDeviceSelected = true;
                }
                else
                {
                    IsRadioButtonNumberSelected = true;
                }
            }

            // Subscribed only after the initial values are set, so the handlers react only to
            // later changes.
            ctiMgr.CtiPairingStateChanged += OnCtiPairingStateChanged;
            ctiMgr.CtiDeviceListChanged += OnCtiDeviceListChanged;
            loginMgr.LoginStateChanged += OnLoginStateChanged;

            // Set last so its setter runs against the loaded values: Init switches CTI off, and
            // Success or NoSuccess reloads the controlled number.
            GatheredState = ctiMgr.CurrentCtiGatheredState;
        }

        #endregion

        #region private handled events

        /// <summary>
        /// Logs the exception and returns false instead of throwing when reading ctiMgr.DeviceList
        /// fails; Devices then keeps its previous value.
        /// </summary>
        private bool InitializeDeviceList()
        {
            try
            {
                Devices = new ObservableCollection<Device>(ctiMgr.DeviceList);
                return true;
            }
            catch (Exception e)
            {
                Trace.Error(e);
            }

            return false;
        }

        private void OnCtiPairingStateChanged(object sender, CtiPairingStateChangedFromMgrEventArgs e)
        {
            Trace.Info("Gathered state: " + e.CtiGatheredState);
            // EnableCti is set before GatheredState, so when IsLoggedInAsCtiMaster is false the
            // disable path still sees the previous state. Starting from InProcess, this cancels
            // the pairing before the state becomes Success.
            if (e.CtiGatheredState == CtiGatheredState.Success)
            {
                EnableCti = ctiMgr.IsLoggedInAsCtiMaster;
            }

            GatheredState = e.CtiGatheredState;
        }

        private void OnCtiDeviceListChanged(object sender, CtiDeviceListChangedFromMgrEventArgs e)
        {
            Trace.Info("OnCtiDeviceListChanged");
            // A new collection replaces the old one, so bindings see the refreshed list.
            Devices = new ObservableCollection<Device>(ctiMgr.DeviceList);
            // The user's last choice wins over the saved pairing when they differ; with no match
            // the first device is taken, or none on an empty list.
            var deviceId = cstaPairing;
            if (lastSelectedDeviceId != deviceId)
            {
                deviceId = lastSelectedDeviceId;
            }

            var savedDevice = Devices.FirstOrDefault(d => d.DeviceID.Equals(deviceId)) ?? Devices.FirstOrDefault();
            if (savedDevice != null)
            {
                SelectedDevice = savedDevice;
            }
            else
            {
                // The field is cleared directly because the SelectedDevice setter reads DeviceID
                // from its value; lastSelectedDeviceId is kept for the next refresh.
                selectedDevice = null;
                OnPropertyChanged("SelectedDevice");
            }
        }

        private void OnLoginStateChanged(object sender, LoginStateArgs e)
        {
            // Follows the login manager in both directions, unlike initialisation, which only sets
            // true.
            IsLoggedIn = (e.State == LoginMgrState.LoggedIn);
        }

        #endregion

        #region private methods

        /// <summary>
        /// A read-modify-write of the whole settings object, in which only EnableDeliveryTo3Pcc
        /// changes.
        /// </summary>
        private void SetDeliverCallsInClosedState(bool value)
        {
            Trace.Info(string.Empty);
            var ctiSettings = ctiMgr.GetCtiSettings();
            ctiSettings.EnableDeliveryTo3Pcc = value;
            ctiMgr.SetCtiSettings(ctiSettings);
        }

        private void ToggleEnableCti()
        {
            EnableCti = !EnableCti;
        }

        private void ToggleDeliverCallsInClosedState()
        {
            DeliverCallsInClosedState = !DeliverCallsInClosedState;
        }

        private void ToggleUseCtiEachTime()
        {
            UseCtiEachTime = !UseCtiEachTime;
        }

        private void StartPairing()
        {
            Trace.Info("StartPairing");
            // After a pairing attempt, closing the dialog without Success switches CTI off.
            ignoreRollbackOnClosing = false;
            // Set before the request, so the use-each-time command is disabled while pairing runs.
            GatheredState = CtiGatheredState.InProcess;
            var ctiSettings = ctiMgr.GetCtiSettings();
            // Settings are cleared and then refilled only from the selected modes, so a mode left
            // unselected is dropped from the stored settings.
            ctiSettings.Clear();

            // Device mode needs SelectedDevice to be non-null; its ID becomes the saved CSTA
            // pairing used by later initialisation and device-list refreshes.
            if (IsRadioButtonDeviceSelected)
            {
                Trace.Info("RadioButtonDeviceSelected - deviceName: " +
                           SelectedDevice.DeviceName +
                           " deviceType: " +
                           SelectedDevice.DeviceType +
                           " deviceID: " +
                           SelectedDevice.DeviceID);
                ctiSettings.PhoneDeviceName = SelectedDevice.DeviceName;
                ctiSettings.PhoneDeviceType = SelectedDevice.DeviceType;
                ctiSettings.PhoneDeviceId = SelectedDevice.DeviceID;
                cstaPairing = SelectedDevice.DeviceID;
                ctiMgr.SaveCstaPairing(SelectedDevice.DeviceID);
            }
            // Both modes apply in one request when both radio buttons are selected.
            if (IsRadioButtonNumberSelected)
            {
                Trace.Info("RadioButtonNumberSelected - externalNumber: " + ExternalPhoneNumber);
                ctiSettings.ControlledNumber = ExternalPhoneNumber;
            }

            ctiSettings.EnableDeliveryTo3Pcc = deliverCallsInClosedState;
            // Settings are saved before StartCtiPairing receives the same object.
            ctiMgr.SetCtiSettings(ctiSettings);
            relogonPairing = true;
            // Blocks the calling thread for two seconds between saving settings and starting
            // pairing.
            System.Threading.Thread.Sleep(2000);
            ctiMgr.StartCtiPairing(ctiSettings);
        }

        private void CloseCtiDialog()
        {
            Trace.Info(string.Empty);
            // Reloads the stored number, so an unsaved edit is discarded when the dialog closes.
            var ctiSettings = ctiMgr.GetCtiSettings();
            ExternalPhoneNumber = ctiSettings.ControlledNumber;

            // Rolls CTI back only after a pairing attempt from this view model that did not reach
            // Success.
            if ((GatheredState != CtiGatheredState.Success) &&
                !ignoreRollbackOnClosing)
            {
                EnableCti = false;
            }
            // Ends the CSTA session only when no monitor is running and the manager is not in the
            // middle of pairing.
            if (ctiMgr.IsCstaMonitorStarted == false &&
                ctiMgr.CurrentCtiGatheredState != CtiGatheredState.InProcess)
            {
                ctiMgr.StopCstaSession();
            }
        }

        private void PopupClose()
        {
            IsPopupOpen = false;
        }

        private void InputNumber()
        {
            // Seeds the popup with the current number, so the user edits it rather than retyping
            // it.
            PopupInputPhoneNumber = ExternalPhoneNumber;
            IsPopupOpen = true;
        }

        private void SubmitNumber()
        {
            Trace.Info(string.Empty);
            // Assigning through the setter also re-announces EnableDeliverCallsInClosedState.
            ExternalPhoneNumber = PopupInputPhoneNumber;
            IsPopupOpen = false;

            // A non-empty number starts pairing at once; an empty one only stores the cleared
            // number and the delivery flag, without pairing.
            if (!string.IsNullOrEmpty(ExternalPhoneNumber))
            {
                StartPairing();
            }
            else
            {
                var ctiSettings = ctiMgr.GetCtiSettings();
                ctiSettings.ControlledNumber = externalPhoneNumber;
                ctiSettings.EnableDeliveryTo3Pcc = deliverCallsInClosedState;
                ctiMgr.SetCtiSettings(ctiSettings);
            }
        }

        #endregion
    }
}

/*
 * Drives CtiViewModel through Managers, passed as all three dependencies, which collects the calls
 * it receives in Log and lets tests raise pairing state and device list changes. The tests cover
 * starting a pairing with the saved device, switching CTI off in each pairing state, the popup for
 * the external number, a missing or empty device list, and closing after a failed pairing.
 * WithDevices gives each test the same starting point.
 */
using System.Collections.Generic;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;
using Xunit;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>
    /// The Host fixture provides the X display the view model needs.
    /// </summary>
    [Collection("Host")]
    public class CtiTests
    {
        private static Managers WithDevices()
        {
            // The saved pairing "dev-b" and PhoneDeviceName "Desk B" both name the second device;
            // pairing starts not active.
            var managers = new Managers { RunAsCtiMaster = true, CstaPairing = "dev-b", CurrentCtiGatheredState = CtiGatheredState.NotActive };
            managers.DeviceList = new List<Device> { new Device { DeviceID = "dev-a", DeviceName = "Desk A", DeviceType = 1 }, new Device { DeviceID = "dev-b", DeviceName = "Desk B", DeviceType = 2 } };
            managers.Settings.PhoneDeviceName = "Desk B";
            return managers;
        }

        [Fact]
        public void StartPairing_WithTheSavedDevice_ThenSuccessKeepsCtiOn()
        {
            var managers = WithDevices();
            var cti = new CtiViewModel(managers, managers, managers);

            Assert.True(cti.IsLoggedIn && cti.EnableCti && cti.AllowStartPairing && cti.IsRadioButtonDeviceSelected);
            // The saved pairing decides the selected device.
            Assert.Equal("dev-b", cti.SelectedDevice.DeviceID);

            cti.StartPairingCommand.Execute(null);

            Assert.Equal(CtiGatheredState.InProcess, cti.GatheredState);
            // Starting saves the pairing, writes the CTI settings and then starts pairing, in that
            // order; the state stays InProcess until the manager reports back.
            Assert.Equal(new[] { "SaveCstaPairing dev-b", "SetCtiSettings dev-b//False", "StartCtiPairing" }, managers.Log);

            // Set before Success is raised, because the view model reads the login and controlled
            // number when it handles that state.
            managers.IsLoggedInAsCtiMaster = true;
            managers.Settings.ControlledNumber = "0301234";
            managers.RaiseCtiPairingStateChanged(CtiGatheredState.Success);

            Assert.Equal(CtiGatheredState.Success, cti.GatheredState);
            Assert.True(cti.EnableCti);
            Assert.Equal("0301234", cti.ExternalPhoneNumber);
            Assert.True(cti.OnTogglUseCtiEachTimeCommand.CanExecute(null));
        }

        /// <summary>
        /// Switching off stops the monitor first; an InProcess pairing is then cancelled, a Success
        /// pairing is released, and NoSuccess ends nothing. RelogonPairing is set only when a
        /// pairing was ended, and UseCtiEachTime is cleared in the manager too.
        /// </summary>
        [Theory]
        [InlineData(CtiGatheredState.InProcess, "CancelCtiPairing")]
        [InlineData(CtiGatheredState.Success, "ReleaseCtiPairing")]
        [InlineData(CtiGatheredState.NoSuccess, null)]
        public void SwitchingCtiOff_StopsMonitorAndEndsAPairing(CtiGatheredState state, string ending)
        {
            var managers = WithDevices();
            var cti = new CtiViewModel(managers, managers, managers) { GatheredState = state, UseCtiEachTime = true };

            cti.OnToggleCtiEnableCommand.Execute(null);

            Assert.False(cti.EnableCti || cti.AllowStartPairing || managers.CtiUseEachTime);
            Assert.Equal(ending == null ? new[] { "StopCstaMonitor" } : new[] { "StopCstaMonitor", ending }, managers.Log);
            Assert.Equal(ending != null, cti.RelogonPairing);
        }

        [Fact]
        public void InitState_SwitchesCtiOff()
        {
            var managers = WithDevices();
            var cti = new CtiViewModel(managers, managers, managers);

            // Init reported by the manager switches CTI off, the same as the toggle.
            managers.RaiseCtiPairingStateChanged(CtiGatheredState.Init);

            Assert.False(cti.EnableCti);
            Assert.Contains("StopCstaMonitor", managers.Log);
        }

        [Fact]
        public void NumberPopup_EmptyNumberIsStoredWithoutPairing()
        {
            var managers = WithDevices();
            managers.Settings.ControlledNumber = "0301234";
            var cti = new CtiViewModel(managers, managers, managers);

            // Opening the popup fills in the controlled number, and the button offers to start
            // pairing.
            cti.OnInputNumberCommand.Execute(null);
            Assert.True(cti.IsPopupOpen);
            Assert.Equal("0301234", cti.PopupInputPhoneNumber);
            Assert.Equal("Start Cti Pairing", cti.PopupButtonContent);

            cti.PopupInputPhoneNumber = "";
            Assert.Equal("No external number available", cti.PopupButtonContent);
            // With an empty number, submitting closes the popup and stores "" through
            // SetCtiSettings alone, without any pairing call.
            cti.SubmitNumberCommand.Execute(null);

            Assert.False(cti.IsPopupOpen);
            Assert.Equal(new[] { "SetCtiSettings //False" }, managers.Log);
            Assert.Equal("", managers.Settings.ControlledNumber);
        }

        [Fact]
        public void WithoutDeviceList_TheDialogIsNotUsable()
        {
            var managers = WithDevices();
            // A null list leaves the dialog unusable, and device selection is disabled too.
            managers.DeviceList = null;

            var cti = new CtiViewModel(managers, managers, managers);

            Assert.False(cti.IsCtiUsable || cti.IsRadioButtonDeviceEnabled);
        }

        [Fact]
        public void EmptyDeviceList_SelectsNoDevice_UntilAListArrives()
        {
            var managers = WithDevices();
            // An empty list keeps the dialog usable with no device selected, and selection follows
            // each later list change.
            managers.DeviceList = new List<Device>();

            var cti = new CtiViewModel(managers, managers, managers);

            Assert.True(cti.IsCtiUsable && cti.IsRadioButtonDeviceSelected);
            Assert.Null(cti.SelectedDevice);

            managers.DeviceList = WithDevices().DeviceList;
            managers.RaiseCtiDeviceListChanged();
            Assert.NotNull(cti.SelectedDevice);

            managers.DeviceList = new List<Device>();
            managers.RaiseCtiDeviceListChanged();
            Assert.Null(cti.SelectedDevice);
        }

        [Fact]
        public void Closing_AfterAFailedPairing_SwitchesCtiOffAndEndsTheSession()
        {
            var managers = WithDevices();
            var cti = new CtiViewModel(managers, managers, managers);
            cti.StartPairingCommand.Execute(null);
            managers.RaiseCtiPairingStateChanged(CtiGatheredState.NoSuccess);
            // Cleared so only the calls made by closing are compared.
            managers.Log.Clear();

            cti.CloseCtiDialogCommand.Execute(null);

            Assert.False(cti.EnableCti);
            // Closing after NoSuccess stops the monitor, then the session, and switches CTI off.
            Assert.Equal(new[] { "StopCstaMonitor", "StopCstaSession" }, managers.Log);
        }
    }
}

/*
 * Backs a popup that forwards one call to a typed number: the transfer command is enabled only
 * when Number looks like a phone number, and both commands close the popup.
 */
using IpPbx.Client.ViewModel.Interfaces;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace IpPbx.Client.ViewModel
{
    public class TransferToNumberViewModel : BaseViewModel
    {
        private readonly IVoiceCall voiceCall;
        private string number;
        private bool isTransferToNumberOpen;

        public TransferToNumberViewModel(ICallMgr callMgr, IVoiceCall voiceCall) : base(callMgr)
        {
            this.voiceCall = voiceCall;

            // Starts empty so the regex check in CanExecuteOnTransfer never gets null.
            Number = string.Empty;

            Visibility = Visibility.Hidden;
        }

        public bool IsTransferToNumberOpen
        {
            get => isTransferToNumberOpen;
            set
            {
                isTransferToNumberOpen = value;
                OnPropertyChanged("IsTransferToNumberOpen");
            }
        }

        public string Number
        {
            get => number;
            set
            {
                number = value;
                OnPropertyChanged("Number");
            }
        }

        /// <summary>
        /// A new RelayCommand is built on each read of the property.
        /// </summary>
        public ICommand OnTransferCommand =>
            new RelayCommand<object>((param) => OnTransfer(), (param) => CanExecuteOnTransfer());

        public ICommand OnClosePopupCommand =>
            new RelayCommand<object>((param) => OnClosePopup());

        private void OnClosePopup() => IsTransferToNumberOpen = false;

        /// <summary>
        /// Accepts a leading + or . followed by digits, or plain digits, with spaces or tabs
        /// allowed after the first digit: "+49 30 123" and " 0301" pass, while "49-30" and "" fail.
        /// </summary>
        private bool CanExecuteOnTransfer() =>
            (Regex.IsMatch(Number, @"^[\+.][\s]*[\d]+[\d\t\s]*$") || Regex.IsMatch(Number, @"^[\s]*[\d][\d\t\s]*$"));

        /// <summary>
        /// The popup closes whatever ForwardToNumber returns.
        /// </summary>
        private void OnTransfer()
        {
            voiceCall.ForwardToNumber(Number);

            IsTransferToNumberOpen = false;
        }
    }
}

/*
 * Edits a call-forward delay held as text. OK is enabled only for a whole number from 5 to 180;
 * confirming sets ValidDelay and closes the view through the navigation helper, while OnClose only
 * clears ValidDelay.
 */
namespace IpPbx.Client.ViewModel
{
    using System.Text.RegularExpressions;
    using System.Windows.Input;
    using Interfaces;

    /// <summary>Forward delay view model</summary>
    public class ForwardDelayViewModel : BaseViewModel
    {
        private readonly INavigationHelper navigationHelper;
        private string delay;

        /// <summary>Ctor</summary>
        public ForwardDelayViewModel(ICallMgr callMgr, INavigationHelper navigationHelper, string delay) :
            base(callMgr)
        {
            this.navigationHelper = navigationHelper;
            Delay = delay;
        }

        /// <summary>Forward delay</summary>
        public string Delay
        {
            get { return delay; }
            set
            {
                delay = value;
                OnPropertyChanged("Delay");
            }
        }

        /// <summary>height</summary>
        public double Height { get; set; }

        /// <summary>Close command</summary>
        public ICommand OnCloseCommand
        {
            get
            {
                return new RelayCommand<object>(param =>
                                                    {
                                                        OnClose();
                                                    });
            }
        }

        /// <summary>Ok command</summary>
        public ICommand OnOkCommand
        {
            get
            {
                return new RelayCommand<object>(param => OnOk(), param => CanExecuteOk());
            }
        }

        /// <summary>Whether the entered delay was confirmed</summary>
        public bool ValidDelay { get; set; }

        /// <summary>width</summary>
        public double Width { get; set; }

        public void OnClose()
        {
            ValidDelay = false;
        }

        private bool CanExecuteOk()
        {
            // Requires optional leading whitespace, a digit, then only digits and whitespace; "1
            // 5" passes this test but fails parsing below. Delay must be non-null, as
            // Regex.IsMatch throws on null input.
            if (!Regex.IsMatch(Delay, "^[\\s]*[\\d][\\d\\t\\s]*$"))
            {
                return false;
            }

            int delayValue;
            // int.TryParse accepts the surrounding whitespace the pattern allows, so " 30 " parses
            // to 30.
            if (!int.TryParse(Delay, out delayValue))
            {
                return false;
            }

            // The range is inclusive: 5 and 180 pass, while 4 and 181 fail.
            if ((delayValue < 5) || (delayValue > 180))
            {
                return false;
            }

            return true;
        }

        private void OnOk()
        {
            // Set before Close, so ValidDelay already holds true when the view is closed.
            ValidDelay = true;
            navigationHelper.Close(this);
        }
    }
}

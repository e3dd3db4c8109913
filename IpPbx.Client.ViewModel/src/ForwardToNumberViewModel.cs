namespace IpPbx.Client.ViewModel
{
    using System;
    using System.Text.RegularExpressions;
    using IpPbx.Client.ViewModel.Interfaces;
    using NLog;

    /// <summary>
    /// View model of the number entry dialog. The caller reads ValidNumber and Number after the
    /// dialog closes.
    /// </summary>
    public class ForwardToNumberViewModel : BaseViewModel
    {
        private readonly INavigationHelper navigationHelper;
        private string number;

        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardToNumberViewModel"/> class.
        /// </summary>
        /// <param name="callMgr">A reference to the call manager containing the current call.</param>
        /// <param name="navigationHelper">An interface to the host.</param>
        /// <param name="number">The number to configure forwarding for.</param>
        public ForwardToNumberViewModel(ICallMgr callMgr, INavigationHelper navigationHelper, string number) : base(callMgr)
        {
            this.navigationHelper = navigationHelper;
            // Prefilled with the caller's last number, which can be an empty string.
            this.Number = number;
        }

        /// <summary>
        /// Gets or sets the Height.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets the Number.
        /// </summary>
        public string Number
        {
            get
            {
                return this.number;
            }

            set
            {
                this.number = value;
                this.OnPropertyChanged("Number");
            }
        }

        /// <summary>
        /// Gets the OnCloseCommand command.
        /// </summary>
        public System.Windows.Input.ICommand OnCloseCommand
        {
            get
            {
                return new RelayCommand<object>(
                    param => this.OnClose());
            }
        }

        /// <summary>
        /// Gets the OnOkCommand command.
        /// </summary>
        public System.Windows.Input.ICommand OnOkCommand
        {
            get
            {
                return new RelayCommand<object>(
                    param => this.OnOk(),
                    param => this.CanExecuteOk());
            }
        }

        /// <summary>
        /// Gets a value indicating whether the provided number is considered to be valid.
        /// </summary>
        public bool ValidNumber { get; private set; }

        /// <summary>
        /// Gets or sets the Width.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Called when the user clicks the close button or cancels the dialog.
        /// </summary>
        public void OnClose()
        {
            // Only marks the dialog as cancelled. The caller reads ValidNumber after the dialog
            // closes.
            this.ValidNumber = false;
        }

        /// <summary>
        /// Method which determines if the user should be able to keep his changes.
        /// </summary>
        /// <returns>True if allowd, false otherwise.</returns>
        private bool CanExecuteOk()
        {
            // Two accepted forms. An external number is a leading '+' or '.', optional whitespace,
            // at least one digit, then digits and whitespace, e.g. "+41 44 123 45 67". An internal
            // number is optional leading whitespace followed by digits and whitespace, e.g. "
            // 200". Empty text or any other character, such as '-', disables OK, and a null Number
            // makes Regex.IsMatch throw.
            var match = Regex.IsMatch(this.Number, @"^[\+.][\s]*[\d]+[\d\t\s]*$");
            var matchInternal = Regex.IsMatch(this.Number, @"^[\s]*[\d][\d\t\s]*$");
            // The limit counts every character, spaces included, so at most 30 characters are
            // accepted.
            var tooLong = this.Number.Length > 30;
            return (match || matchInternal) && !tooLong;
        }

        /// <summary>
        /// Called when the ok button gets clicked.
        /// </summary>
        private void OnOk()
        {
            // Set before Close, so the value is in place when the caller's Show returns.
            this.ValidNumber = true;
            this.navigationHelper.Close(this);
        }
    }

    /// <summary>
    /// Parameters are cast to T; a parameter of another type throws InvalidCastException in
    /// CanExecute and Execute.
    /// </summary>
    public class RelayCommand<T> : System.Windows.Input.ICommand
    {
        private readonly Predicate<T> canExecute;
        private readonly Action<T> execute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">The action which should be executed when the command is invoked.</param>
        public RelayCommand(Action<T> execute) : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">The action which should be executed when the command is invoked.</param>
        /// <param name="canExecute">The predicate is needed when the command can be executed.</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute) : this(execute, canExecute, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">The action which should be executed when the command is invoked.</param>
        /// <param name="canExecute">The predicate is needed when the command can be executed.</param>
        /// <param name="label">A label is used to identify the commando when binding it to a context menu.</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute, string label)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            this.Label = label;
        }

        /// <summary>
        /// Implementation of the CanExecuteChanged event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Without a predicate the command is always executable, so it does not need to
                // listen to WPF's requery events.
                if (this.canExecute != null)
                {
                    System.Windows.Input.CommandManager.RequerySuggested += value;
                }
            }

            remove
            {
                if (this.canExecute != null)
                {
                    System.Windows.Input.CommandManager.RequerySuggested -= value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// A wrapper method executing the predicate if needed.
        /// </summary>
        /// <param name="parameter">The parameter the Predicate should be executed with.</param>
        /// <returns>The result of the execution of the preducate.</returns>
        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute((T)parameter);
        }

        /// <summary>
        /// A wrapper method to execute the action of the Command.
        /// </summary>
        /// <param name="parameter">The parameter the action of the command should be executed with.</param>
        public void Execute(object parameter)
        {
            this.execute((T)parameter);
        }
    }
}

using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace NorvoLor
{
    /// <summary>
    /// Interaction logic for CredentialView.xaml
    /// </summary>
    public partial class CredentialView : Window
    {
        /// <summary>
        /// Gets or sets the username input from the user.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password input from the user.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CredentialView" /> class.
        /// </summary>
        /// <param name="message">A message to display to the user.</param>
        public CredentialView(string message)
        {
            InitializeComponent();

            // check if infoShortcutUrl is well-formed
            if (!string.IsNullOrWhiteSpace(ConfigMgr.Configuration.InfoShortcutUrl) && Uri.IsWellFormedUriString(ConfigMgr.Configuration.InfoShortcutUrl, UriKind.Absolute))
            {
                this.meetingLink.NavigateUri = new Uri(ConfigMgr.Configuration.InfoShortcutUrl);
            }
            else
            {
                Trace.TraceWarning($"Info shortcut uri \"{ConfigMgr.Configuration.InfoShortcutUrl}\" was null or not well-formed.");
            }

            // An empty message, the caller's default, leaves the info line blank.
            this.lblInfo.Text = message;
        }

        /// <summary>
        /// Event handler method called upon clicking the login button.
        /// </summary>
        /// <param name="sender">The sender triggering the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void onLoginClicked(object sender, RoutedEventArgs e)
        {
            // Both values are stored even when one of them is empty. If the window is then closed,
            // the caller's empty check turns that state into a cancel.
            this.Username = this.tbUser.Text;
            this.Password = this.pbPassword.Password;

            if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password))
            {
                this.lblInfo.Text = CollaborationTool.GetStringRes("enter_credentials");
                return;
            }

            // credential view ready, close dialog
            this.Close();
        }

        /// <summary>
        /// Hyperlink request event handler method, open the link in default browser.
        /// </summary>
        /// <param name="sender">The sender triggering the event.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link through the shell's default handler. Setting Handled stops the
            // Hyperlink from navigating by itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}

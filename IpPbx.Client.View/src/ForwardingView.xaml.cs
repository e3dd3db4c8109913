/*
 * Opens one of three forwarding context menus (busy, no reply, unconditional) beside the button
 * that was clicked. The menu is chosen by the button's Name.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using IpPbx.Client.ViewModel;
using NLog;
using Button = System.Windows.Controls.Button;

namespace IpPbx.Client.View
{
    public partial class ForwardingView
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        public ForwardingView()
        {
            this.InitializeComponent();
        }

        private void ButtonForwardTo_OnClick(object sender, RoutedEventArgs e)
        {
            // Clicks raised by anything other than a Button are ignored.
            if (!(sender is Button))
            {
                return;
            }

            var button = (Button) sender;

            // A name outside these three cases opens nothing, so button names in the markup must
            // match these strings exactly.
            switch (button.Name)
            {
                case "ButtonForwardToIfBusy":
                    // The placement target is set before IsOpen so the menu pops up at the clicked
                    // button rather than at a default position.
                    this.ContextMenuBusy.PlacementTarget = button;
                    this.ContextMenuBusy.IsOpen = true;
                    break;
                case "ButtonForwardToIfNoReply":
                    this.ContextMenuNoReply.PlacementTarget = button;
                    this.ContextMenuNoReply.IsOpen = true;
                    break;
                case "ButtonForwardToIfUnconditional":
                    this.ContextMenuUnconditional.PlacementTarget = button;
                    this.ContextMenuUnconditional.IsOpen = true;
                    break;
            }
        }
    }
}

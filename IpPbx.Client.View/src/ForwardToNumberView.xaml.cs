/*
 * Shows the forward-to-number view and, once its content is rendered, selects all text in
 * PART_ForwardNumberTextBox so typing replaces the current number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IpPbx.Client.View.Controls;
using IpPbx.Client.ViewModel;

namespace IpPbx.Client.View
{
    public partial class ForwardToNumberView
    {
        public ForwardToNumberView()
        {
            this.InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            var textBox = this.FindName("PART_ForwardNumberTextBox") as TextBox;

            // If the markup has no box by that name, the selection is simply skipped.
            if (textBox == null)
            {
                return;
            }

            textBox.SelectAll();
        }
    }
}

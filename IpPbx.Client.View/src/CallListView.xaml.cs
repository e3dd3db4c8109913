/*
 * Code-behind for CallListView that only builds its XAML-defined content.
 */
using IpPbx.Client.View.Controls;

namespace IpPbx.Client.View
{
    public partial class CallListView
    {
        public CallListView()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for CtiView; the constructor only loads the XAML-defined component tree.
 */
using System.Windows.Controls;
using IpPbx.Client.ViewModel;

namespace IpPbx.Client.View
{
    public partial class CtiView
    {
        public CtiView()
        {
            this.InitializeComponent();
        }
    }
}

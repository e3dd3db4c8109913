/*
 * Code-behind for CertificateView; the constructor only loads the component tree declared in its
 * XAML.
 */
using System.Windows;
using IpPbx.Client.View.Controls;
using IpPbx.Client.ViewModel;

namespace IpPbx.Client.View
{
    public partial class CertificateView
    {
        public CertificateView()
        {
            this.InitializeComponent();
        }
    }
}

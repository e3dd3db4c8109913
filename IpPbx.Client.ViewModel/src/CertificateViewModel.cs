/*
 * Backs a dialog that shows an X509 certificate and asks how to treat it, with Selection starting
 * at Always. The view button opens the system certificate viewer, and the OK and view commands are
 * enabled only while CanViewCertificate is true. OK closes the dialog through the navigation
 * helper, while the close command only sets Selection to No.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Input;

using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;

using NLog;

namespace IpPbx.Client.ViewModel
{
    public class CertificateViewModel : BaseViewModel
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();

        private readonly X509Certificate2 certificate;
        private readonly INavigationHelper navigationHelper;
        private bool canViewCertificate;
        private CertificateChoiceResult selection;

        /// <summary>
        /// No call manager is passed, so CallMgr is null for this view model.
        /// </summary>
        public CertificateViewModel(X509Certificate2 certificate, INavigationHelper navigationHelper) : base(null)
        {
            this.certificate = certificate;
            this.navigationHelper = navigationHelper;

            Selection = CertificateChoiceResult.Always;
            CanViewCertificate = true;
        }

        public bool CanViewCertificate
        {
            get
            {
                return canViewCertificate;
            }
            set
            {
                if (canViewCertificate == value)
                {
                    return;
                }

                canViewCertificate = value;
                OnPropertyChanged(nameof(CanViewCertificate));
            }
        }

        /// <summary>
        /// Each command is created anew on every get. Both the OK and view commands read
        /// CanViewCertificate as their CanExecute.
        /// </summary>
        public ICommand CloseCommand => new RelayCommand<object>(param => Close());
        public ICommand OkButtonClickedCommand => new RelayCommand<object>(param => OkClicked(), param => CanViewCertificate);

        public CertificateChoiceResult Selection
        {
            get
            {
                return selection;
            }
            set
            {
                if (selection == value)
                {
                    return;
                }

                selection = value;
                OnPropertyChanged(nameof(Selection));
            }
        }

        public ICommand ViewCertificateCommand => new RelayCommand<object>(param => ViewCertificate(), param => CanViewCertificate);

        private void Close()
        {
            // The backing field is written directly, so Selection changes to No without a
            // PropertyChanged notification.
            selection = CertificateChoiceResult.No;
        }

        private void OkClicked()
        {
            navigationHelper.Close(this);
        }

        private void ViewCertificate()
        {
            try
            {
                // Cleared while the viewer is open, which disables both the OK and view commands
                // through their CanExecute. It is set back once DisplayCertificate returns.
                CanViewCertificate = false;
                X509Certificate2UI.DisplayCertificate(certificate);
                CanViewCertificate = true;
            }
            catch (Exception e)
            {
                Trace.Error(e);
            }
        }
    }
}

/*
 * Install-time description of the service, found by installer tools through RunInstaller: one
 * automatically started service named from the ProductName setting.
 */
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;


namespace QueueManager 
{
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller QueueMgrSrvProcessInstaller;
        private ServiceInstaller QueueMgrSrvInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            QueueMgrSrvProcessInstaller = new ServiceProcessInstaller();
            QueueMgrSrvInstaller = new ServiceInstaller();

            QueueMgrSrvProcessInstaller.Password = null;
            QueueMgrSrvProcessInstaller.Username = null;

            Properties.Settings settings = new Properties.Settings();
            QueueMgrSrvInstaller.DisplayName = settings.ProductName;
            QueueMgrSrvInstaller.ServiceName = settings.ProductName;
            QueueMgrSrvInstaller.StartType = ServiceStartMode.Automatic;

            Installers.AddRange(new Installer[] { QueueMgrSrvProcessInstaller, QueueMgrSrvInstaller });
        }
    }
}

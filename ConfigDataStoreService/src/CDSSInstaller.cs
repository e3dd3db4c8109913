/*
 * Installs two Windows services that run under one shared process account. The constructor
 * configures the account and both services, then adds all three installers to the Installers
 * collection. If adding throws, it clears the collection, switches the account to LocalService and
 * adds them again.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ConfigDataStoreService
{
	/// <summary>
	/// RunInstaller(true) lets installation tools such as InstallUtil create this installer when
	/// the assembly is installed.
	/// </summary>
	[RunInstaller(true)]
	public class CDSSInstaller : Installer
	{
		private ServiceProcessInstaller processInstaller;
		private ServiceInstaller serviceInstaller;
		/// <summary>
		/// StartType is never set for this service, so it keeps the ServiceInstaller default of
		/// Manual.
		/// </summary>
		private ServiceInstaller serviceInstallerReport;

		private IContainer components;

		public CDSSInstaller()
		{
            this.InitializeComponent();

			processInstaller = new ServiceProcessInstaller();
			serviceInstaller = new ServiceInstaller();
			serviceInstallerReport = new ServiceInstaller();

			// First try if LocalSystem works, which is the preferred service account
			// If that fails, use LocalService instead.
			processInstaller.Account = ServiceAccount.NetworkService;
			// The later assignment wins, so the account stays LocalSystem unless the catch block
			// runs.
			processInstaller.Account = ServiceAccount.LocalSystem;
			
			serviceInstaller.StartType = ServiceStartMode.Automatic;
			serviceInstaller.ServiceName = "IpPbxCDS";
			serviceInstaller.DisplayName = "IpPbx ConfigDataStorage";
			serviceInstaller.Description = "Configuration System";

            serviceInstallerReport.ServiceName = "IpPbxReport";
            serviceInstallerReport.DisplayName = "IpPbx Reporting and Licensing";
            serviceInstallerReport.Description = "VelvodexWare";

            try
			{
				Installers.Add(serviceInstaller);
				Installers.Add(processInstaller);
                Installers.Add(serviceInstallerReport);

            }
			catch (Exception)
			{
				// Clearing drops any installers added before the exception, so the retry does not
				// add duplicates.
				Installers.Clear();
				processInstaller.Account = ServiceAccount.LocalService;

				Installers.Add(serviceInstaller);
				Installers.Add(processInstaller);
                Installers.Add(serviceInstallerReport);
            }
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}

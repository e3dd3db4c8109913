/*
 * Starts, stops and reports the status of the Windows service named in InitializeComponent, which
 * both constructors call so the controllers exist before any other member runs. StartService and
 * StopService act only from states that allow the change. They then block for up to one minute
 * until the target state is reached, writing progress to Trace. Instead of throwing, they return
 * false when the state does not allow the change, the controller rejects the call or the wait
 * times out.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Diagnostics;


namespace ZenmeDor.CDSManager
{
	public class CDSManager : System.ComponentModel.Component
	{
		#region Private Variables

		private System.ComponentModel.IContainer components = null;

		private ServiceController serviceControllerCDSService;
		private ServiceController serviceControllerIppbxSrv;

		#endregion

		#region Constructors and Destructor

		public CDSManager()
		{
			InitializeComponent();
        }

		/// <summary>
		/// Adding the component to the container lets the container dispose it together with its
		/// other components.
		/// </summary>
		public CDSManager(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

        /// <summary>
        /// Returns true only after the service reports Running. With SetupModus true, the service
        /// gets the single start argument "Setup". A service that is already Running or in a
        /// pending state is left alone and yields false.
        /// </summary>
        public bool StartService(bool SetupModus)
        {
            if (serviceControllerCDSService.Status == ServiceControllerStatus.Stopped
                || serviceControllerCDSService.Status == ServiceControllerStatus.Paused)
            {
                Trace.WriteLine("Starting the ConfigDataStore service...");
                try
                {         
                    if (SetupModus)
                    {
                        serviceControllerCDSService.Start(new string[] { "Setup" });
                    }
                    else
                    {
                        serviceControllerCDSService.Start();
                    }

                    // TimeSpan(0, 1, 0) is one minute. If the wait runs out, the TimeoutException
                    // caught below makes the method return false, even though the service may
                    // still finish starting later.
                    serviceControllerCDSService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                    Trace.WriteLine(String.Format("The ConfigDataStore service status is now set to {0}.",
                        serviceControllerCDSService.Status.ToString()));

                    return true;
                }
                catch (InvalidOperationException)
                {
                    // InvalidOperationException is what ServiceController raises when the service
                    // cannot be reached or refuses the command.
                    Trace.WriteLine("Could not start the ConfigDataStore service.");
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    Trace.WriteLine("Could not start the ConfigDataStore service. Timeout occured.");
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors StartService: returns true only once the service reports Stopped, and returns
        /// false without acting when it is already stopped or pending.
        /// </summary>
        public bool StopService()
        {
            if (serviceControllerCDSService.Status == ServiceControllerStatus.Running
                || serviceControllerCDSService.Status == ServiceControllerStatus.Paused)
            {
                Trace.WriteLine("Stopping the ConfigDataStore service...");
                try
                {
                    serviceControllerCDSService.Stop();

                    // Uses the same one-minute limit as starting, so a slow shutdown also ends in
                    // false through the timeout handler.
                    serviceControllerCDSService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                    Trace.WriteLine(String.Format("The ConfigDataStore service status is now set to {0}.",
                        serviceControllerCDSService.Status.ToString()));

                    return true;
                }
                catch (InvalidOperationException)
                {
                    Trace.WriteLine("Could not stop the ConfigDataStore service.");
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    Trace.WriteLine("Could not stop the ConfigDataStore service. Timeout occured.");
                }
            }
            return false;
        }

        /// <summary>
        /// The property shares its name with its enum type and reads the status straight from the
        /// controller.
        /// </summary>
        public ServiceControllerStatus ServiceControllerStatus
        {
            get { return serviceControllerCDSService.Status; }
        }
        #endregion

        #region Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Component Designer
        // It can be modified using the Component Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.serviceControllerCDSService = new System.ServiceProcess.ServiceController();
            this.serviceControllerIppbxSrv = new System.ServiceProcess.ServiceController();
            this.serviceControllerCDSService.ServiceName = "IpPbxCDS";
            this.serviceControllerIppbxSrv.ServiceName = "IpPbxCDS";
        }

        #endregion
    }
}

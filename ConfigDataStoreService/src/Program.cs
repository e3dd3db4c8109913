/*
 * Hosts the ConfigDataStore and LicensingAndReporting Windows services in one process.
 * ServiceBase.Run hands both to the Service Control Manager and blocks until they stop. Because
 * they share one process, static state such as LoadSettingsSync's settings is shared between them.
 */
using System.Collections.Concurrent;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceProcess;

namespace ConfigDataStoreService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ConfigDataStore(),
                new LicensingAndReporting()
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}

/*
 * Entry point of the Windows service process: it hands one QueueMgrSrv instance to the service
 * control manager.
 */
using System.ServiceProcess;

namespace QueueManager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            { 
                ServiceBase[] aServicesToRun; 
                aServicesToRun = new ServiceBase[] 
                { 
                    new QueueMgrSrv() 
                }; 
                // Blocks here until the service stops.
                ServiceBase.Run(aServicesToRun); 
            }

            
        }
    }
}

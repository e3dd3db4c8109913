using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IpPbxCDSSharedServiceLib.Services;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using Xunit;
using ZenmeDor.UpdateDACFx;

namespace ZenmeDor.Tests
{
    // The setup asks the configuration store (ConfigDataStoreService) on its port whether it runs in setup mode.
    public class StoreProbeTests
    {
        [Fact]
        public void SetupModeProbeAnswersTrueFromTheStoresSetupFacadeAndFalseWhereNothingListens()
        {
            var listener = new TcpListener(IPAddress.Any, 0);
            listener.Start();
            ushort port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The setup facade as ConfigDataStoreService hosts it in setup mode (ConfigDataStore.OnStart "setup"), on a free port
            // instead of 9094; opened without a synchronization context, as the service control manager does.
            // Under Mono the host listens on the address its machine name resolves to (not on all addresses
            // as on .NET), so the probe asks by that name.
            var setup = new WCFHosting.ServiceBindConfig(typeof(CSetupFacadeImpl), typeof(ISetupFacade), false, true, false, WCFHosting.tTcpReceiveTimeout)
                { AuthentificationType = WCFHosting.AuthentificationType.None };
            var hosting = new WCFHosting(new[] { setup }, "ConfigDatastore", port, 0);
            CSetupFacadeImpl.SetupModusEnabled = true;
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                hosting.Start(false);
                Assert.True(setup.IsOpened);
                Assert.True(Setup.IsCDSSetupModusEnabled(Environment.MachineName, port));
                Assert.True(Setup.IsCDSRunning(Environment.MachineName, port));
            }
            finally
            {
                hosting.Stop();
                CSetupFacadeImpl.SetupModusEnabled = false;
                SynchronizationContext.SetSynchronizationContext(context);
            }

            Assert.False(Setup.IsCDSSetupModusEnabled(Environment.MachineName, port));
            Assert.False(Setup.IsCDSRunning(Environment.MachineName, port));
        }
    }
}

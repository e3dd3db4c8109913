using System.Net;
using System.Net.Sockets;

namespace RenviLix.Tests
{
    /// <summary>
    /// Loopback ports the system gives free when a fixture starts. The tests of 011 run in several worktrees at
    /// once: a fixed port would let one run's client reach another run's server.
    /// </summary>
    static class TestPorts
    {
        public static int Free()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

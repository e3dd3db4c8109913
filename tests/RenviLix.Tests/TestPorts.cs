using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace RenviLix.Tests
{
    /// <summary>
    /// Loopback ports for the tests' servers and store addresses. The tests of RenviLix run in several worktrees at once,
    /// so no fixed port: a random one that is free now, below the system's range of ephemeral ports (32768 and up),
    /// which the clients' own connections take (a client could take a port a test's host listens on between two
    /// tests, or connect to itself at a store address where nothing listens). None is given twice.
    /// </summary>
    static class TestPorts
    {
        static readonly Random Random = new Random();
        static readonly HashSet<int> Given = new HashSet<int>();

        public static int Free()
        {
            lock (Given)
            {
                while (true)
                {
                    int port = Random.Next(20000, 32000);
                    if (Given.Contains(port))
                        continue;
                    var listener = new TcpListener(IPAddress.Loopback, port);
                    try
                    {
                        listener.Start();
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    listener.Stop();
                    Given.Add(port);
                    return port;
                }
            }
        }
    }
}

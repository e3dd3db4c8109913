using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;

namespace SWConfigDataSharedLib.Win32
{
    /// <summary>The address this machine is reached at.</summary>
    public static class IpAddressHelper
    {
        /// <summary>Value of the configured local IP address (written by the configuration tasks).</summary>
        public const string LocalIpAddressValueName = "LocalIpAddress";

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.MODULE_SHAREDFILES, typeof(IpAddressHelper));

        /// <summary>The product's general options key below HKEY_LOCAL_MACHINE.</summary>
        public static string GeneralOptionsRegistryPath
        {
            get { return @"SOFTWARE\" + SResourceManager.Localize(SStringResources.RegistryIpPbx) + @"\General\CurrentVersion\Options"; }
        }

        /// <summary>The local IP address configured for the product's services; null when none is.</summary>
        public static string GetLocalIpAddressFromRegistry()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(GeneralOptionsRegistryPath, false))
                {
                    string value = key == null ? null : key.GetValue(LocalIpAddressValueName) as string;
                    return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceWarning("GetLocalIpAddressFromRegistry", "Failed with {0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// The local address this machine uses to reach <paramref name="remoteHost"/> (a name or
        /// an address); the loopback address when it has no route there.
        /// </summary>
        public static IPAddress GetLocalIpAddress(string remoteHost)
        {
            try
            {
                IPAddress remote;
                if (!IPAddress.TryParse(remoteHost, out remote))
                {
                    IPAddress[] addresses = Dns.GetHostAddresses(remoteHost);
                    remote = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
                }
                // Connecting a datagram socket sends nothing; it only selects the route and so
                // the local address.
                using (var socket = new Socket(remote.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.Connect(remote, 9);
                    return ((IPEndPoint)socket.LocalEndPoint).Address;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceWarning("GetLocalIpAddress", "({0}) failed with {1}", remoteHost, e.Message);
                return IPAddress.Loopback;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Mono.Unix;
using System.Security;
using System.Threading;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Model;
using IpPbx.Web.Client;
using IpPbx.Web.Client.Tests;
using Xunit;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>
    /// What every test here needs: an X display for the view models' Windows Forms DPI and mouse reads (DISPLAY,
    /// else an Xvfb of its own), and, on first use, the loopback REST responder of IpPbx.Web.Client with a logged-in RestProxy.
    /// </summary>
    public sealed class Host : IDisposable
    {
        private Process xvfb;
        private RestResponder server;
        private RestProxy proxy;

        public Host()
        {
            var current = Environment.GetEnvironmentVariable("DISPLAY") ?? "";
            if (!current.StartsWith(":") || !Answers(current.Substring(1).Split('.')[0])) StartXvfb();
            // The view models' first use makes a Windows Forms control, which puts a Windows Forms context (that
            // only a message loop runs) on that thread; the tests have no loop, so their awaits go to the pool.
            var context = SynchronizationContext.Current;
            Factor = ReadFactor();
            SynchronizationContext.SetSynchronizationContext(context);
        }

        // Mono runs the view models' type initializer when it compiles a method that reads their static field,
        // so that read must not be in the constructor, which sets DISPLAY first.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static float ReadFactor() => BaseViewModel.PixelToWpfUnitsFactor;

        public float Factor { get; }

        private void StartXvfb()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => StopXvfb();
            for (var display = 150 + Process.GetCurrentProcess().Id % 50; ; display++)
            {
                if (File.Exists("/tmp/.X11-unix/X" + display) || File.Exists("/tmp/.X" + display + "-lock")) continue;
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + display + " -nolisten tcp -screen 0 1024x768x24") { UseShellExecute = false, RedirectStandardError = true });
                for (var i = 0; i < 100 && !xvfb.HasExited && !Answers(display.ToString()); i++) Thread.Sleep(50);
                if (Answers(display.ToString())) { Environment.SetEnvironmentVariable("DISPLAY", ":" + display); return; }
                if (!xvfb.HasExited) xvfb.Kill(); // another server took the number meanwhile
            }
        }

        private static bool Answers(string display)
        {
            using (var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified))
            {
                try { socket.Connect(new UnixEndPoint("/tmp/.X11-unix/X" + display)); return true; }
                catch (SocketException) { return false; }
            }
        }

        public RestResponder Server
        {
            get
            {
                // IpPbx.Web.Client's tests hold the same port while they run; the responder waits 10 s for it, this up to 3 times.
                for (var attempt = 0; server == null; attempt++)
                {
                    try { server = new RestResponder(); }
                    catch (InvalidOperationException) when (attempt < 2) { }
                }
                return server;
            }
        }

        public RestProxy Proxy
        {
            get
            {
                Server.Reset();
                if (proxy != null) return proxy;
                var password = new SecureString();
                foreach (var c in RestResponder.Password) password.AppendChar(c);
                proxy = new RestProxy(new Version(1, 0), Platform.IpPbx, ApiType.Client);
                Assert.True(proxy.LogIn("127.0.0.1:9100", "bob", password, "", false));
                return proxy;
            }
        }

        public void Dispose()
        {
            proxy?.LogOut();
            server?.Dispose();
            StopXvfb();
        }

        private void StopXvfb()
        {
            if (xvfb == null || xvfb.HasExited) return;
            // SIGTERM lets Xvfb remove its socket and lock file.
            using (var kill = Process.Start(new ProcessStartInfo("kill", xvfb.Id.ToString()) { UseShellExecute = false })) kill.WaitForExit();
        }

        /// <summary>Waits for work the view models start without handing back a task (async void).</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++) Thread.Sleep(25);
            Assert.True(condition());
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}

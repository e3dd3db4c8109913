using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace IpPbxOutlookAddin.Tests
{
    /// <summary>
    /// One UI thread for all tests, on an X display: the one in DISPLAY, else an Xvfb started here (and ended
    /// when the test process, its last client, disconnects). Without either the tests fail.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        private static Process xvfb;

        static Ui()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                StartXvfb();
            var thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); }) { IsBackground = true, Name = "UI" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private static void StartXvfb()
        {
            for (int display = 90 + Process.GetCurrentProcess().Id % 50; ; display++)
            {
                if (File.Exists("/tmp/.X11-unix/X" + display) || File.Exists("/tmp/.X" + display + "-lock")) continue;
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + display + " -nolisten tcp -terminate -screen 0 1280x1024x24") { UseShellExecute = false, RedirectStandardError = true });
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { xvfb.Kill(); } catch (InvalidOperationException) { } };
                for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + display); i++) Thread.Sleep(50);
                if (!File.Exists("/tmp/.X11-unix/X" + display)) throw new InvalidOperationException("Xvfb did not start");
                Environment.SetEnvironmentVariable("DISPLAY", ":" + display);
                return;
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it; its exception is thrown here.</summary>
        public static void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                if (!done.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("UI action timed out");
            }
            error?.Throw();
        }
    }
}

// Test helper: Windows Forms under Mono needs an X display: DISPLAY when set, else an Xvfb of its own.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace DirectoryHelper.Tests
{
    public sealed class Display : IDisposable
    {
        private readonly Process m_Xvfb;

        public Display()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            int display = 135;
            while (File.Exists("/tmp/.X11-unix/X" + display) || File.Exists("/tmp/.X" + display + "-lock")) display++;
            m_Xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + display + " -screen 0 1024x768x24 -nolisten tcp") { UseShellExecute = false, RedirectStandardError = true });
            for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + display); i++) Thread.Sleep(50);
            Environment.SetEnvironmentVariable("DISPLAY", ":" + display);
        }

        public void Dispose()
        {
            if (m_Xvfb == null || m_Xvfb.HasExited) return;
            // SIGTERM lets Xvfb remove its socket and lock file
            using (Process kill = Process.Start(new ProcessStartInfo("kill", m_Xvfb.Id.ToString()) { UseShellExecute = false }))
                kill.WaitForExit();
            if (!m_Xvfb.WaitForExit(5000)) m_Xvfb.Kill();
        }
    }

    [CollectionDefinition("Display")]
    public class DisplayCollection : ICollectionFixture<Display>
    {
    }
}

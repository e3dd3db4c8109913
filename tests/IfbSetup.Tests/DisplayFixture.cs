using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace IfbSetup.Tests
{
    /// <summary>
    /// Windows Forms under Mono needs an X display: uses DISPLAY when set, else starts an Xvfb
    /// server of its own (local socket only) for the tests of this collection.
    /// </summary>
    public sealed class DisplayFixture : IDisposable
    {
        private readonly Process m_cXvfb;

        public DisplayFixture()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            int iDisplay = 134;
            while (File.Exists("/tmp/.X11-unix/X" + iDisplay) || File.Exists("/tmp/.X" + iDisplay + "-lock")) iDisplay++;
            m_cXvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + iDisplay + " -screen 0 1024x768x24 -nolisten tcp")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + iDisplay); i++) Thread.Sleep(50);
            Environment.SetEnvironmentVariable("DISPLAY", ":" + iDisplay);
        }

        public void Dispose()
        {
            if (m_cXvfb == null || m_cXvfb.HasExited) return;
            // SIGTERM lets Xvfb remove its socket and lock file
            using (Process cKill = Process.Start(new ProcessStartInfo("kill", m_cXvfb.Id.ToString()) { UseShellExecute = false }))
                cKill.WaitForExit();
            if (!m_cXvfb.WaitForExit(5000)) m_cXvfb.Kill();
        }
    }

    [CollectionDefinition("Wizard")]
    public class WizardCollection : ICollectionFixture<DisplayFixture>
    {
    }
}

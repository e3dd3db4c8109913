using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace IfbSetup.Tests
{
    [Collection("Wizard")]
    public class StartupTests
    {
        /// <summary>
        /// A configured database that does not answer: the 64-bit program hands over to
        /// IfbSetup32.exe with the LANG= culture of its arguments and does not show its wizard.
        /// </summary>
        [Fact]
        public void UnreachableDatabase_RestartsAs32BitWithArgumentCulture()
        {
            Assert.Equal(8, IntPtr.Size);
            string sDir = Path.Combine(Path.GetTempPath(), "ifbsetup_start_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "oem.resources"), Path.Combine(sDir, "oem.resources"));
            string sFake = Path.Combine(sDir, "IfbSetup32.exe");
            File.WriteAllText(sFake, "#!/bin/sh\necho \"$@\" > started.txt\n");
            using (Process cChmod = Process.Start(new ProcessStartInfo("chmod", "+x " + sFake) { UseShellExecute = false }))
                cChmod.WaitForExit();

            string sOldDir = Environment.CurrentDirectory;
            RegistryKey cKey = Registry.LocalMachine.CreateSubKey(SWConfigDataSharedLib.Config.Config.ConfigDataStoreRegistryPath);
            try
            {
                cKey.SetValue(SWConfigDataSharedLib.Config.Config.DBInstanceValueName, "127.0.0.1,1");
                cKey.SetValue(SWConfigDataSharedLib.Config.Config.DBNameValueName, "IpPbx");
                Environment.CurrentDirectory = sDir;
                IfbSetupMain.ms_bDoNotStart = false;

                using (IfbSetupMain cMain = new IfbSetupMain(new[] { "LANG=de-DE" }))
                {
                    Assert.True(IfbSetupMain.ms_bDoNotStart);
                    Assert.Equal("IpPbx", IfbSetupMain.ms_sDbName);
                }
                string sStarted = Path.Combine(sDir, "started.txt");
                for (int i = 0; i < 50 && !File.Exists(sStarted); i++) Thread.Sleep(100);
                Assert.Equal("LANG=de-DE", File.ReadAllText(sStarted).Trim());
            }
            finally
            {
                Environment.CurrentDirectory = sOldDir;
                cKey.DeleteValue(SWConfigDataSharedLib.Config.Config.DBInstanceValueName, false);
                cKey.DeleteValue(SWConfigDataSharedLib.Config.Config.DBNameValueName, false);
                cKey.Close();
                Directory.Delete(sDir, true);
            }
        }
    }
}

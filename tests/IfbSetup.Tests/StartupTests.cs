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
        /// Starts the program in a working directory of its own against a configured database that does not
        /// answer; a stand-in IfbSetup32.exe there writes its arguments to started.txt.
        /// </summary>
        private static void WithUnreachableDatabase(string[] args, Action<IfbSetupMain, string> check)
        {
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

                using (IfbSetupMain cMain = new IfbSetupMain(args))
                {
                    check(cMain, Path.Combine(sDir, "started.txt"));
                }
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

        /// <summary>
        /// A configured database that does not answer: the 64-bit program hands over to
        /// IfbSetup32.exe with the LANG= culture of its arguments and does not show its wizard.
        /// </summary>
        [Fact]
        public void UnreachableDatabase_RestartsAs32BitWithArgumentCulture()
        {
            Assert.Equal(8, IntPtr.Size);
            WithUnreachableDatabase(new[] { "LANG=de-DE" }, (cMain, sStarted) =>
            {
                Assert.True(IfbSetupMain.ms_bDoNotStart);
                Assert.Equal("IpPbx", IfbSetupMain.ms_sDbName);
                for (int i = 0; i < 50 && !File.Exists(sStarted); i++) Thread.Sleep(100);
                Assert.Equal("LANG=de-DE", File.ReadAllText(sStarted).Trim());
            });
        }

        /// <summary>
        /// Next on the start page runs the domain-admin check; this machine is in no domain, so the wizard
        /// goes on to the account page (the wizard is shown as if the database had answered).
        /// </summary>
        [Fact]
        public void StartPage_Next_SendsAUserWhoIsNoDomainAdminToTheAccountPage()
        {
            WithUnreachableDatabase(new string[0], (cMain, sStarted) =>
            {
                IfbSetupMain.ms_bDoNotStart = false;
                IfbSetupMain.ms_bIsDomainAdminAccount = true;
                cMain.Show();
                Assert.Equal("step_start", cMain.CurrentStepName);
                cMain.Next();
                Assert.Equal("step_new_account", cMain.CurrentStepName);
                Assert.False(IfbSetupMain.ms_bIsDomainAdminAccount);
            });
        }
    }
}

/*
 * Builds the environment every link test runs in. It points XDG_DATA_HOME at a temporary folder,
 * resets the add-in options in the registry, adds one contact and one directory user to the e-mail
 * client object, and registers that object and the line manager for COM lookup. Start creates
 * DialerCore and blocks until its contact cache resolves Ann. Dispose disposes the core, revokes
 * the client and clears the options again. Tests run one at a time because all of this state is
 * process-wide.
 */
using System;
using System.IO;
using System.Threading;
using IpPbx.CLMgrLib.StandIn;
using IpPbx.Client.Helpers;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Microsoft.Win32;
using OutlookAccessLib;
using OutlookAccessLib.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookAccessLib.Tests
{
    /// <summary>
    /// The e-mail client stand-in with a contact and a directory user, known to the link as COM would make it
    /// known, and the link's core over it; the cache file and the options live in places of the test's own.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly StandInApplication Outlook = new StandInApplication();
        public readonly StandInClientLineManager LineManager = new StandInClientLineManager(2);
        public readonly StandInContactItem Ann;
        public readonly StandInAddressEntry Bob;
        public DialerCore Core;
        /// <summary>
        /// The GUID gives each test run its own folder, so cache files from earlier runs are never
        /// read.
        /// </summary>
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "038tests-" + Guid.NewGuid().ToString("N"));

        public Host(Action<OutlookAddinOptions> options = null)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            // Cleared before saving, so options from an earlier test cannot carry over.
            ClearOptions();
            if (options != null)
            {
                var o = new OutlookAddinOptions();
                options(o);
                AddinOptionsProvider.SaveSettings(o, null);
            }
            Ann = Outlook.StandInSession.AddContact(c => { c.FullName = "Ann Smith"; c.FileAs = "Smith, Ann"; c.BusinessTelephoneNumber = "+49 30 1234-56"; c.CompanyMainTelephoneNumber = "+49 30 1234-0"; c.Email1Address = "ann@example.org"; });
            Bob = Outlook.StandInSession.AddExchangeUser("Bob Mueller", "bob@example.org", e => { e.Alias = "bobm"; e.BusinessTelephoneNumber = "+49 30 999-20"; });
            ComHelper.RegisterActiveObject("Outlook.Application", Outlook);
            ComHelper.RegisterClassObject(StandInClientLineManager.Clsid, () => LineManager);
            ComHelper.RegisterClassObject(StandInGlobalInterfaceTable.Clsid, () => new StandInGlobalInterfaceTable());
        }

        /// <summary>Starts the core and waits until its contact cache knows Ann's number.</summary>
        public Host Start()
        {
            Core = new DialerCore();
            // This is Ann's business number with different spacing. A result of 0 means it
            // resolved, which shows the cache has been built.
            WaitFor(() => Core.ResolveNumber("+49301234 56", out _) == 0);
            return this;
        }

        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // The deadline is checked only after the condition fails, so a condition that is
                // already true returns at once.
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public StandInFolder Folder(OlDefaultFolders id) => Outlook.StandInSession.DefaultFolder(id);

        public static void ClearOptions()
        {
            using (RegistryKey hive = RegistryKey.OpenBaseKey(AddinOptionsProvider.RegHive, RegistryView.Default))
                hive.DeleteSubKeyTree(AddinOptionsProvider.GetRegKeyPathAddInOptions(), false);
        }

        public void Dispose()
        {
            Core?.Dispose();
            ComHelper.RevokeActiveObject("Outlook.Application");
            ClearOptions();
        }
    }
}

/*
 * Starts the licence manager against a store whose SQL step fails, and checks that it stays
 * unlicensed in every case. The cases are before activation, after the license.dat watcher
 * triggers a reinitialisation, and when a registration has expired, has its tenant disabled or has
 * no document. It also covers a licence document that carries no valid signature and a signing
 * certificate the activation does not name. Each test gets a fresh manager from StartManager.
 * Dispose stops it again so the next test in the shared collection starts without a running
 * manager.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using IpPbx.Certificate;
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller;
using LanvaNex.File;
using RenviLix.Server;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// Licensing, behind its check: nothing here passes it. The manager starts, watches license.dat and
    /// applies IsRegistrationStillValid; every way a registration can fail leaves every feature unlicensed.
    /// </summary>
    [Collection(ServerJobs.Collection)]
    public class LicensingTests : IDisposable
    {
        /// <summary>The licence manager as ConfigDataStoreService starts it; here it stops where it reads its server type (SQL).</summary>
        static LicenseManager StartManager()
        {
            StoreDatabase.AtThisMachine();
            // Stopping before Initialize keeps a manager left running by an earlier test from
            // carrying its state into this one.
            LicenseManager.Stop();
            StoreDatabase.StopsAtSql(LicenseManager.Initialize);
            return LicenseManager.Get();
        }

        public void Dispose()
        {
            LicenseManager.Stop();
        }

        [Fact]
        public void ManagerWatchesLicenseDatAndStaysUnlicensedWhenItReinitialises()
        {
            LicenseManager manager = StartManager();
            Assert.False(LicenseManager.Licensed);
            // Every feature in the list must be unlicensed, not just the overall flag.
            Assert.All(LicenseManager.LicensedFeatureList.Values, feature => Assert.False(feature.Licensed));
            // Not activated: the licence server is not asked for a document.
            Assert.Null(LicenseManager.ReloadLicenseDocument());

            // as _Initialize does for a standalone server once it has read its server type
            Private.Call(manager, "_InitializeLiceneDatFileWatcher");
            // The watcher is fetched only so the finally block can dispose it; otherwise it would
            // keep reacting to license.dat after the test.
            var watcher = Private.Get<FileSystemWatcher>(manager, "fileSystemWatcherLicenseDat");
            string licenseDat = Path.Combine(DirectoryHelper.GetStdDocumentAndSettingsPath(), "license.dat");
            // Records whether the test creates license.dat itself, so the finally block deletes
            // only a file the test wrote and merely touches the timestamp of an existing one.
            bool created = !File.Exists(licenseDat);
            // The count before the change; the wait below expects it to rise by exactly one.
            int initializations = Private.Get<int>(manager, "_initializeCount");
            try
            {
                // the PBX server writes a new licence file
                if (created)
                    File.WriteAllText(licenseDat, "licence of the PBX server");
                else
                    File.SetLastWriteTimeUtc(licenseDat, DateTime.UtcNow);

                // The trace line must appear within 10 s, and it announces a 5 second delay, so
                // the poll below allows 15 s for the reinitialisation itself.
                Assert.True(TraceLines.Wait(TimeSpan.FromSeconds(10), "The file license.dat has been changed. The LicenseManager will reinitialized in 5 seconds"));
                var until = DateTime.UtcNow.AddSeconds(15);
                // Polls every 100 ms until the count moves or 15 s pass; a timeout is caught by
                // the equality assert after the loop, not by the loop.
                while (Private.Get<int>(manager, "_initializeCount") == initializations && DateTime.UtcNow < until)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(initializations + 1, Private.Get<int>(manager, "_initializeCount"));
                Assert.False(LicenseManager.Licensed);
            }
            finally
            {
                watcher.Dispose();
                if (created)
                    File.Delete(licenseDat);
            }
        }

        [Theory]
        [InlineData("expired")]
        [InlineData("tenant disabled")]
        [InlineData("no document")]
        public void RegistrationThatExpiredIsDisabledOrMissingLeavesEveryFeatureUnlicensed(string kind)
        {
            LicenseManager manager = StartManager();
            // Every feature is set licensed first, so the final asserts show that
            // IsRegistrationStillValid cleared them rather than that they were never set.
            foreach (var feature in LicenseManager.LicensedFeatureList.Values)
                feature.Licensed = true;
            // "expired" gives yesterday's date and the other kinds 30 days ahead; only "tenant
            // disabled" clears TenantEnabled; "no document" passes null.
            LicenseDocument document = kind == "no document" ? null : new LicenseDocument
            {
                LicensedUntil = kind == "expired" ? DateTime.Today.AddDays(-1) : DateTime.Today.AddDays(30),
                TenantEnabled = kind != "tenant disabled",
            };

            Assert.False((bool)Private.Call(manager, "IsRegistrationStillValid", document));
            Assert.False(LicenseManager.Licensed);
            Assert.All(LicenseManager.LicensedFeatureList.Values, feature => Assert.False(feature.Licensed));
        }

        [Fact]
        public void LicenceDocumentsNotSignedByTheLicenceServerOfTheActivationAreRefusedBeforeTheyAreStored()
        {
            LicenseManager manager = StartManager();
            var generator = new X509CertGenerator();
            generator.SetDistinguishedNames("licence server", "", "", "", "test", "");
            X509Certificate2 other = generator.CreateRootCert(X509KeyStorageFlags.Exportable);
            // The fixed thumbprint is not that of the freshly generated certificate, so the
            // activation names a different licence server.
            var activation = new ActivationDocument { Mode = ActivationMode.Enterprise, ServerCertificateThumbprint = "00FF00FF00FF00FF00FF00FF00FF00FF00FF00FF" };
            // Serialised with a null argument, so the document carries no valid signature.
            string unsigned = new LicenseDocument { LicensedUntil = DateTime.Today.AddDays(30), TenantEnabled = true, Changed = true }.SerializeToString(null);

            // The unsigned document is refused with an ArgumentException before anything is stored
            // in the adapter.
            var e = Assert.Throws<ArgumentException>(() => Private.Call(manager, "SaveToAndMergeWithDatabase", new LicenseDataAdapter(), unsigned, activation));
            Assert.Equal("Invalid Xml Signature", e.Message);
            // A certificate whose thumbprint differs from the activation's is refused with the
            // InvalidLicenseSignature error code.
            var refused = Assert.Throws<CloudLicenseException>(() => Private.Call(manager, "ValidateSigningCertificate", activation, other));
            Assert.Equal(CloudLicenseException.ErrCode.InvalidLicenseSignature, refused.ErrorCode);
        }
    }
}

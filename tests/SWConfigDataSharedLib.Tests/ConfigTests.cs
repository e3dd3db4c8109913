/*
 * Checks the library's configuration readers against a private Mono registry store and a few live
 * conditions: the local address and PBX server values read from HKLM, the culture taken from
 * App.config, the feature lists and their data-contract form, and the failure of the setup-mode
 * query when nothing listens. The static constructor runs before any test of the class, so every
 * test sees the store it emptied. The registry tests first assert that a value is absent and then
 * write it, which holds only in a fresh store.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Win32;
using Xunit;

namespace SWConfigDataSharedLib.Tests
{
    public class ConfigTests
    {
        static ConfigTests()
        {
            // Mono keeps HKLM in files; the tests get their own store, emptied at each start.
            string store = Path.Combine(Path.GetTempPath(), "SWConfigDataSharedLib.Tests-registry");
            // Deleting the folder is what makes the opening Null assertions hold on a second run;
            // without it, values written by an earlier run would still be there.
            if (Directory.Exists(store)) Directory.Delete(store, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
        }

        [Fact]
        public void TheLocalAddressIsTheOneTheConfigurationTaskWrote()
        {
            Assert.Null(IpAddressHelper.GetLocalIpAddressFromRegistry());
            // where the services' configuration task keeps it: SOFTWARE\<OEM>\General\CurrentVersion\Options
            string path = @"SOFTWARE\" + SResourceManager.Localize(SStringResources.RegistryIpPbx) + @"\General\CurrentVersion\Options";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                // The value has spaces on both sides, so the Equal below requires the reader to
                // trim them.
                key.SetValue("LocalIpAddress", " 192.0.2.7 ");
            }
            Assert.Equal("192.0.2.7", IpAddressHelper.GetLocalIpAddressFromRegistry());
        }

        [Fact]
        public void ThePbxServerIsThisMachineUnlessTheStoreNamesOne()
        {
            Assert.Null(Config.Config.IpPbxServerAddress);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Config.Config.ConfigDataStoreRegistryPath))
            {
                // A dot names this machine, and the property must answer null for it just as when
                // no value is set.
                key.SetValue("IpPbxServer", ".");
            }
            Assert.Null(Config.Config.IpPbxServerAddress);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Config.Config.ConfigDataStoreRegistryPath))
            {
                key.SetValue("IpPbxServer", "pbx1");
            }
            Assert.Equal("pbx1", Config.Config.IpPbxServerAddress);
        }

        [Fact]
        public void TheCultureIsTheOneOfTheLibrarysSettingsSection()
        {
            // App.config sets it where the setup and configuration programs do
            Assert.Equal("de-DE", SResourceManager.Culture().Name);
        }

        [Fact]
        public void AServerEditionIsListedOnlyWhenALicenceAddsIt()
        {
            var editions = new[] { FeatureListBase.SClFeatureVelvodexWareClassic, FeatureListBase.SClFeatureVelvodexWareCompact, FeatureListBase.SClFeatureVelvodexWareEssential };
            var list = new FeatureListBase(FeatureListBase.AllFeatureIDs);
            // A list built from every known ID holds none of the server editions and marks every
            // feature unlicensed, so an edition can appear only through a licence.
            Assert.DoesNotContain(editions, list.ContainsKey);
            Assert.All(list.Values, f => Assert.False(f.Licensed));
            // The voice-channel feature belongs to tenants alone; the last two checks require
            // obsolete user IDs to be disjoint from the current ones and the full ID list to hold
            // no duplicate.
            Assert.Contains(FeatureListBase.SClTenantFeatureVoiceChannels, FeatureListBase.GetTenantFeatureList().Keys);
            Assert.DoesNotContain(FeatureListBase.SClTenantFeatureVoiceChannels, FeatureListBase.GetUserFeatureList().Keys);
            Assert.Empty(FeatureListBase.ObsoleteUserFeatureIDs.Intersect(FeatureListBase.AllUserFeatureIDs));
            Assert.Equal(FeatureListBase.AllFeatureIDs.Length, FeatureListBase.AllFeatureIDs.Distinct().Count());
        }

        [Fact]
        public void FeaturesReachClientsWithIdAndState()
        {
            // the user facade's add-on feature lists travel as data contracts
            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(System.Collections.Generic.List<Feature>));
            var stream = new MemoryStream();
            // The constructor's second and third arguments come back as Enabled and Licensed,
            // which is how the asserts below tell them apart.
            serializer.WriteObject(stream, new System.Collections.Generic.List<Feature> { new Feature(FeatureListBase.SClFeatureVelvodexCTI, true, false) });
            stream.Position = 0;
            Feature back = ((System.Collections.Generic.List<Feature>)serializer.ReadObject(stream)).Single();
            Assert.Equal(FeatureListBase.SClFeatureVelvodexCTI, back.FeatureID);
            Assert.True(back.Enabled);
            Assert.False(back.Licensed);
        }

        [Fact]
        public void NoStoreAnsweringMeansTheSetupModeQueryFails()
        {
            // how the database setup tells that no configuration store runs on a host
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Exception e = Assert.ThrowsAny<Exception>(() => Config.Config.GetSetupModusEnabled("127.0.0.1", port));
            // Either the service-model wrapper or the raw socket error is accepted, and the
            // exception text becomes the failure message.
            Assert.True(e is System.ServiceModel.CommunicationException || e is System.Net.Sockets.SocketException, e.ToString());
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Text;
using IpPbx.Configuration.Model.Entities;
using IpPbx.DCF.Provisioning.Model;
using RenviLix.RestServices;
using RenviLix.RestServices.DeviceProvisioningTypes;
using RenviLix.Server.SystemPhones;
using SWConfigDataSharedLib.Tracing;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// Phone provisioning: the vendor plug-ins loaded with MEF from their folder below
    /// PackageHandler.DllBaseFolder (IpPbx.DCF.Provisioning.Yealink, the Yealink builder, is one) and a phone's file built by the one
    /// that recognises the phone.
    /// </summary>
    [Collection(ServerJobs.Collection)]
    public class ProvisioningTests
    {
        const string UserAgent = "Yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5";

        [Fact]
        public void VendorPluginLoadedFromItsFolderRecognisesThePhoneAndBuildsItsConfigurationFile()
        {
            StoreDatabase.AtThisMachine();
            // At the service's start the plug-in folder is emptied; the enabled packages are listed from SQL, where it stops here.
            Provisioning.OnServiceStart();
            Assert.True(TraceLines.Wait(TimeSpan.FromSeconds(5), "Initializing the device connection framework failed"));

            // what PackageHandler.Activate does with a package it unpacked from the store: the builder
            // assembly into its folder, the folder into the catalog
            string folder = Path.Combine(PackageHandler.DllBaseFolder, "IpPbx.DCF.Provisioning.Yealink", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vendors", "IpPbx.DCF.Provisioning.Yealink.dll"),
                Path.Combine(folder, "IpPbx.DCF.Provisioning.Yealink.dll"));
            Provisioning.AddFolderCompositionContainer(folder, true);
            try
            {
                Assert.True(TraceLines.Wait(TimeSpan.FromSeconds(5), "YeaLinkVendor (Assembly:IpPbx.DCF.Provisioning.Yealink"));
                Assert.Contains("SIP-T46S", Provisioning.GetAllGenericVendorDeviceInfos().Select(info => info.DeviceTypeId));
                Assert.NotNull(Provisioning.GetVendorImpl("sip-t46s", out _));

                // the phone asks for its common file (ProvisioningService.GetProvisioningFile)
                var logger = new VendorLogger(new STraceInfo(TraceModules.Phones, typeof(ProvisioningTests)));
                DeviceContext context = Provisioning.GetVendorDeviceContext(logger, UserAgent, "common", "cfg");
                Assert.Equal(("Yealink", "SIP-T46S", "28:16:2E:1B:89:D5", "common.cfg"), (context.Vendor, context.DeviceTypeId, context.MacAddress, context.TemplateFileName));

                // the configuration YealinkProvisioning gives a user's phone, as far as it needs no store
                string url = Provisioning.CreateProvisioningUrl("127.0.0.1");
                var configuration = new DeviceConfiguration { Language = ProvisioningLanguage.German, TimeZone = TimeZoneInfo.Utc, HotdeskingConfiguration = { LoggedIn = true } };
                var yealink = new YealinkProvisioning(context, null);
                Private.Call(yealink, "SetProvisioningConfiguration", configuration, new UserDcfDevice { Pin = "4711" }, url);
                Private.Call(yealink, "SetCallJournalConfiguration", configuration, url);

                // ProvisioningBase.GetFileStream hands the template from the store to the builder
                string file;
                using (var template = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("#!version:1.0.0.1\nlang.gui = English\n"))))
                using (var stream = (MemoryStream)context.Builder.GetProvisioning(template, configuration, context))
                    file = Encoding.UTF8.GetString(stream.ToArray());
                var lines = file.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Contains("lang.gui = German", lines);
                Assert.Contains("static.auto_provision.server.url = http://127.0.0.1:9200/ippbx/client/v1.0/deviceprovisioning/", lines);
                Assert.Contains("static.auto_provision.server.username = 28162E1B89D5", lines);
                Assert.Contains("features.local_network_history.delete_entry_url = http://127.0.0.1:9200/ippbx/client/v1.0/deviceprovisioning/28162E1B89D5/call/$callLogId", lines);
            }
            finally
            {
                Provisioning.RemoveFolderFromCompositionContainer(folder, true);
                Directory.Delete(Path.GetDirectoryName(folder), true);
            }
            Assert.Null(Provisioning.GetVendorDeviceContext(new VendorLogger(new STraceInfo(TraceModules.Phones, typeof(ProvisioningTests))), UserAgent));
        }

        [Fact]
        public void ProvisioningFilesAreStillWrittenAfterOneThatCannotBe()
        {
            // VendorLogger hands each file built to ProvisioningFileLogger, which writes them in the background
            string folder = Path.Combine(Path.GetTempPath(), "provisioning-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "taken"), "");
            try
            {
                ProvisioningFileLogger.Instance.Enqueue(new LoggerItem { m_filePath = Path.Combine(folder, "taken") + Path.DirectorySeparatorChar, m_fileName = "a.cfg", m_memoryStream = new MemoryStream(new byte[] { 1 }) });
                ProvisioningFileLogger.Instance.Enqueue(new LoggerItem { m_filePath = folder + Path.DirectorySeparatorChar, m_fileName = "b.cfg", m_memoryStream = new MemoryStream(new byte[] { 1 }) });
                for (int i = 0; i < 100 && !File.Exists(Path.Combine(folder, "b.cfg")); i++)
                    System.Threading.Thread.Sleep(50);
                Assert.True(File.Exists(Path.Combine(folder, "b.cfg")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

/*
 * Tests the Yealink provisioning plug-in, loaded the way the host loads it. PluginHost composes it
 * with MEF from the test folder, and RecordingLog captures the log lines and the copy of each
 * built file. The tests cover user-agent recognition, how a requested file name maps to a
 * template, the supported device list, building files from a template plus a DeviceConfiguration,
 * the choice of firmware URL, and the call journal XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using IpPbx.DCF.Provisioning.Model;
using Xunit;

namespace IpPbx.DCF.Provisioning.Model.Tests {
    /// <summary>Records what the plug-in logs, as the host's ILog does.</summary>
    public class RecordingLog : ILog {
        /// <summary>
        /// Only the format string of each trace is kept; its arguments are dropped.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        public string File;
        public void Trace(TraceLevel level, string method, string line, params object[] args) => Lines.Add(line);
        /// <summary>
        /// Holds the last file handed to the log, decoded as UTF-8, which is where the masked
        /// secrets can be checked.
        /// </summary>
        public void Trace(MemoryStream stream, DeviceContext deviceContext) => File = Encoding.UTF8.GetString(stream.ToArray());
    }

    /// <summary>Finds the vendor plug-ins the way the host does: MEF over the folder holding them.</summary>
    public class PluginHost {
        /// <summary>
        /// Filled by ComposeParts with every builder the catalog exports.
        /// </summary>
        [ImportMany] public IEnumerable<IProvisioningFileBuilder> Builders { get; set; }
        public PluginHost() {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            // The catalog is limited to the Yealink assembly, so the test constructor expects
            // exactly one builder.
            using (var container = new CompositionContainer(new DirectoryCatalog(folder, "IpPbx.DCF.Provisioning.Yealink.dll")))
                container.ComposeParts(this);
        }
    }

    /// <summary>
    /// One PluginHost is shared by all tests here. xUnit makes a new test instance for each test,
    /// so _log starts empty each time.
    /// </summary>
    public class YeaLinkVendorTests : IClassFixture<PluginHost> {
        /// <summary>
        /// The user agent is made of vendor, model, firmware version and MAC address, separated by
        /// spaces.
        /// </summary>
        private const string UserAgent = "Yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5";
        private readonly IProvisioningFileBuilder _vendor;
        private readonly RecordingLog _log = new RecordingLog();

        public YeaLinkVendorTests(PluginHost host) { _vendor = host.Builders.Single(); }

        [Fact]
        public void UserAgent_IsRecognised() {
            var context = _vendor.GetDeviceContext(_log, UserAgent);
            // A request without a file name is recognised in Group scope.
            Assert.Equal(("Yealink", "SIP-T46S", "66.85.0.35", "28:16:2E:1B:89:D5", Scope.Group),
                (context.Vendor, context.DeviceTypeId, context.FirmwareVersion, context.MacAddress, context.Scope));
            Assert.Equal(string.Empty, _vendor.GetDeviceTypeInfo().GetMacAddressFromSipUserAgentString(UserAgent));
        }

        /// <summary>
        /// A lower-case vendor, an unsupported model, a missing MAC or an empty string are all
        /// refused, with or without a file name.
        /// </summary>
        [Theory]
        [InlineData("yealink SIP-T46S 66.85.0.35 28:16:2E:1B:89:D5")]
        [InlineData("Yealink SIP-T19P 66.85.0.35 28:16:2E:1B:89:D5")]
        [InlineData("Yealink SIP-T46S 66.85.0.35")]
        [InlineData("")]
        public void OtherUserAgents_AreNotRecognised(string userAgent) {
            Assert.Null(_vendor.GetDeviceContext(_log, userAgent));
            Assert.Null(_vendor.GetDeviceContext(_log, userAgent, "common", "cfg"));
        }

        /// <summary>
        /// A name of 12 hex digits with boot maps to the global static mac.boot. common.cfg is
        /// group scope, and mac.cfg is device scope.
        /// </summary>
        [Theory]
        [InlineData("28162E1B89D5", "boot", "mac.boot", Scope.Global, FileType.StaticConfiguration)]
        [InlineData("common", "cfg", "common.cfg", Scope.Group, FileType.Configuration)]
        [InlineData("mac", "cfg", "mac.cfg", Scope.Device, FileType.Configuration)]
        [InlineData("super_search", "xml", "super_search.xml", Scope.Group, FileType.Log)]
        [InlineData("YealinkWallpaper", "jpg", "YealinkWallpaper.jpg", Scope.Group, FileType.Image)]
        public void FileRequest_MapsToTemplate(string name, string ext, string template, Scope scope, FileType type) {
            var context = _vendor.GetDeviceContext(_log, UserAgent, name, ext);
            Assert.Equal((template, scope, type), (context.TemplateFileName, context.Scope, context.FileType));
        }

        [Fact]
        public void UnknownFile_IsLoggedAndRefused() {
            // A MAC name with cfg matches no template. It is refused and gives exactly one log
            // line.
            Assert.Null(_vendor.GetDeviceContext(_log, UserAgent, "28162E1B89D5", "cfg"));
            Assert.Contains("Unknown Yealink request", _log.Lines.Single());
        }

        [Fact]
        public void SupportedDevices_AreTheRecognisedOnes() {
            var infos = _vendor.GetDeviceTypeInfo().GetSupportedDeviceInfos();
            // The order is the plug-in's list order. Each entry must be recognised from a user
            // agent built from its own vendor and model.
            Assert.Equal(new[] { "SIP-T48S", "SIP-T46S", "SIP-T42S", "SIP-T41S", "SIP-CP920", "SIP-CP960" }, infos.Select(i => i.DeviceTypeId));
            foreach (var info in infos) {
                var context = _vendor.GetDeviceContext(_log, $"{info.VendorName} {info.DeviceTypeId} 1.2.3.4 00:15:65:00:00:01");
                Assert.Equal(info.DeviceTypeId, context.DeviceTypeId);
                // A device has programmable keys exactly when it offers the single call appearance
                // key function.
                Assert.Equal(info.ProgrammableKeysCount > 0, info.SupportedKeyFunctions.Contains(DeviceKeyFunction.SingleCallAppearanceFeature));
            }
        }

        private static DeviceConfiguration Config(string targetFirmware) {
            // German language, a custom CET zone with daylight saving rules, passwords and local
            // URLs. The tests look for these values in the built files.
            var config = new DeviceConfiguration {
                Language = ProvisioningLanguage.German,
                TimeZone = TimeZoneInfo.CreateCustomTimeZone("CET", TimeSpan.FromHours(1), "CET", "CET", "CEST",
                    new[] { TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(DateTime.MinValue.Date, DateTime.MaxValue.Date, TimeSpan.FromHours(1),
                        TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 5, DayOfWeek.Sunday),
                        TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 3, 0, 0), 10, 5, DayOfWeek.Sunday)) }),
                DlstStart = new DateTime(2026, 3, 29, 2, 0, 0), DlstEnd = new DateTime(2026, 10, 25, 15, 0, 0), DlstOffset = 60,
                SntpServer = "ntp.test", LocalWebAccessPassword = "webpw",
                HotdeskingConfiguration = { LoggedIn = true, GetLogoffUrl = "http://127.0.0.1/logoff" },
                CallJournalConfiguration = { GetUrl = "http://127.0.0.1/j", DeleteUrl = "http://127.0.0.1/jd", DeleteEntryUrl = "http://127.0.0.1/jd/{id}", EntryIdPlaceholder = "{id}" },
                AutoProvisioning = { ProvisioningUrl = "http://127.0.0.1/prov/", Password = "provpw" },
                DeviceTargetFirmwareVersion = targetFirmware, DeviceFirmwareDownloadUrl = "http://127.0.0.1/fw/T46S-" + targetFirmware + ".rom",
            };
            // Account 0 is the VoIP account with credentials; account 1 is a UaCsta account over
            // TCP.
            config.SipConfigurations.Add(new SipConfiguration { Account = 0, Type = SipConfigurationType.Voip, DisplayName = "Ann", SipUserId = "ann", SipUserName = "ann", SipPassword = "sippw", SipServerAddress = "127.0.0.1" });
            config.SipConfigurations.Add(new SipConfiguration { Account = 1, Type = SipConfigurationType.UaCsta, SipServerAddress = "127.0.0.1", SipTransportMode = "TCP" });
            config.ExtensionConfigurations.Add(new ExtensionConfiguration { Extension = "201", DisplayName = "Team" });
            // Three keys: a BLF key to 202, a line key on extension 201, and a logoff key on
            // expansion module 1.
            config.KeyConfiguration.Add(new DeviceKey { KeyIndex = 1, Function = DeviceKeyFunction.SingleCallAppearanceFeature, BlfNumber = true, DialNumber = "202", Label = "Bob" });
            config.KeyConfiguration.Add(new DeviceKey { KeyIndex = 2, Function = DeviceKeyFunction.LineAuxiliary, InternalNumber = "201", Label = "x" });
            config.KeyConfiguration.Add(new DeviceKey { KeyModule = 1, KeyIndex = 3, Function = DeviceKeyFunction.HotelingLogoff, Label = "Out" });
            return config;
        }

        /// <summary>
        /// The current firmware goes into the user agent, and the target firmware goes into the
        /// configuration and its download URL.
        /// </summary>
        private string Build(string name, string ext, string template, string firmware = "66.85.0.35", string target = "66.86.0.15") {
            var context = _vendor.GetDeviceContext(_log, $"Yealink SIP-T46S {firmware} 28:16:2E:1B:89:D5", name, ext);
            using (var reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(template))))
            using (var stream = (MemoryStream)context.Builder.GetProvisioning(reader, Config(target), context))
                return Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
        }

        [Fact]
        public void CommonFile_IsBuiltFromTemplate() {
            var file = Build("common", "cfg", "#!version:1.0.0.1\nlang.gui = English\nscreensaver.wait_time = 600\n");
            var lines = file.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The template's first line is kept. The language becomes German, and the screensaver
            // wait is rewritten from 600 to 300.
            Assert.Equal(new[] { "#!version:1.0.0.1", "lang.gui = German", "screensaver.wait_time = 300" }, lines.Take(3));
            Assert.Contains("linekey.1.type = 16", lines);
            Assert.Contains("linekey.1.value = 202", lines);
            Assert.Contains("linekey.2.line = 2", lines);
            Assert.Contains("linekey.2.label = 201", lines);
            Assert.Contains("expansion_module.1.key.3.value = !edk_logoff", lines);
            Assert.Contains("expansion_module.1.key.3.type = 73", lines);
            // The daylight saving start and end are written as month/day/hour, taken from
            // DlstStart and DlstEnd.
            Assert.Contains("local_time.start_time = 03/29/02", lines);
            Assert.Contains("local_time.end_time = 10/25/15", lines);
            // The configured placeholder is replaced by the phone's own $callLogId variable.
            Assert.Contains("features.local_network_history.delete_entry_url = http://127.0.0.1/jd/$callLogId", lines);
            Assert.Contains("static.security.user_password = admin:webpw", lines);
            // The transfer workaround keeps the held tone on; only the hold tone is off.
            Assert.Contains("features.play_held_tone.enable = 1", lines);
            // The host's log copy has the secrets masked.
            Assert.Contains("static.auto_provision.server.password = ******", _log.File);
            Assert.DoesNotContain("webpw", _log.File);
        }

        [Fact]
        public void MacFile_HasAccounts() {
            // The template's disabled account 1 comes out enabled and first. Account 2 carries the
            // extension 201 as a URI parameter.
            var lines = Build("mac", "cfg", "account.1.enable = 0\n").Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("account.1.enable = 1", lines[0]);
            Assert.Contains("account.1.password = sippw", lines);
            Assert.Contains("account.1.sip_server.2.port = 65012", lines);
            Assert.Contains("account.1.sip_server.2.transport_type = 1", lines);
            Assert.Contains("account.2.ext_req_uri_param = x-ippbx-ext=201", lines);
            Assert.Contains("hoteling.http_request_server = http://127.0.0.1/logoff", lines);
            // The copy handed to the log has the SIP password masked.
            Assert.Contains("account.1.password = ******", _log.File);
        }

        // Phones below a bridge firmware are sent the bridge image first.
        [Theory]
        [InlineData("66.80.0.1", "66.84.133.5", "T46S(T48S,T42S,T41S)-66.84.133.1.rom")]
        [InlineData("66.80.0.1", "66.86.0.15", "T46S(T48S,T42S,T41S)-66.84.133.1.rom")]
        [InlineData("66.84.133.5", "66.86.0.15", "T46S(T48S,T42S,T41S)-66.84.133.11.rom")]
        [InlineData("66.85.0.35", "66.86.0.15", "T46S-66.86.0.15.rom")]
        public void FirmwareUrl_BridgesOldFirmware(string firmware, string target, string file) {
            Assert.Contains("static.firmware.url = http://127.0.0.1/fw/" + file + Environment.NewLine, Build("common", "cfg", "", firmware, target));
        }

        [Fact]
        public void CallJournal_IsFormatted() {
            var start = new DateTime(2026, 1, 2, 3, 4, 5);
            // Inbound accepted calls land in received and inbound calls that were not accepted in
            // missed. Outbound calls land in placed, and the Unknown call appears in no list.
            var xml = _vendor.FormatCallJournal(new[] {
                new Call { CallId = 1, Direction = CallDirection.Inbound, State = CallState.Accepted, CallingNumber = "301", CallingName = "Carl", CalledNumber = "201", StartTime = start },
                new Call { CallId = 2, Direction = CallDirection.Inbound, State = CallState.NotAccepted, CallingNumber = "302", CalledNumber = "201", StartTime = start },
                new Call { CallId = 3, Direction = CallDirection.Outbound, CallingNumber = "201", CalledNumber = "303", CalledName = "Dora", StartTime = start },
                new Call { CallId = 4, Direction = CallDirection.Unknown, StartTime = start },
            });
            XNamespace ns = "http://velvodex.com";
            var root = XDocument.Parse(xml).Root;
            Assert.Equal(ns + "CallLogs", root.Name);
            string Ids(string list) => string.Join(",", root.Element(ns + list).Elements(ns + "callLogsEntry").Select(e => e.Element(ns + "callLogId").Value));
            Assert.Equal(("1", "2", "3"), (Ids("received"), Ids("missed"), Ids("placed")));
            var placed = root.Element(ns + "placed").Element(ns + "callLogsEntry");
            // A placed entry shows the called number and name. Its userId is the calling extension
            // as an x-ippbx-ext parameter.
            Assert.Equal(("303", "Dora", "x-ippbx-ext=201"), (placed.Element(ns + "phoneNumber").Value, placed.Element(ns + "name").Value, placed.Element(ns + "userId").Value));
        }
    }
}

/*
 * Saves and reloads the static ConfigMgr configuration in the test home set by TestHome.Use. xUnit
 * runs that setup before each test because it creates the class anew for every test.
 */
using System.IO;
using Newtonsoft.Json;
using Xunit;

namespace NorvoLor.Tests
{
    public class ConfigTests
    {
        public ConfigTests() => TestHome.Use();

        [Fact]
        public void SaveAndReload_KeepsDeviceId()
        {
            ConfigMgr.Configuration.DeviceId = "device-7";
            Assert.True(ConfigMgr.Save());
            // Replacing the configuration with a fresh one ensures the value can only come back
            // from the file.
            ConfigMgr.Configuration = new Configuration();

            Assert.True(ConfigMgr.Reload());
            Assert.Equal("device-7", ConfigMgr.Configuration.DeviceId);
        }

        [Fact]
        public void Reload_AbsentMembersKeepDefaults_MissingFileFails_BadJsonThrows()
        {
            ConfigMgr.Save();
            File.WriteAllText(TestHome.ConfigFile, "{\"LoginUrl\":\"ws://127.0.0.1:9/\"}");
            Assert.True(ConfigMgr.Reload());
            Assert.Equal("ws://127.0.0.1:9/", ConfigMgr.Configuration.LoginUrl);
            // Members missing from the JSON keep their defaults instead of becoming null.
            Assert.Equal("https://meeting.example/", ConfigMgr.Configuration.MeetingUrl);

            File.WriteAllText(TestHome.ConfigFile, "{\"LoginUrl\":");
            // Broken JSON throws instead of returning false.
            Assert.ThrowsAny<JsonException>(() => ConfigMgr.Reload());

            File.Delete(TestHome.ConfigFile);
            // A missing file makes Reload return false, and Save writes the file again.
            Assert.False(ConfigMgr.Reload());
            Assert.True(ConfigMgr.Save());
        }
    }
}

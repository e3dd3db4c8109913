/*
 * Checks how CollaborationTool starts up. Initialize reads the friendly name and culture from an
 * HKLM key and falls back to defaults when the key is absent. VersionCheck accepts one exact
 * version string. Each test first touches TestHome, so registry and config go to the temporary
 * store.
 */
using System.Globalization;
using CollaborationToolPluginInterface;
using Microsoft.Win32;
using Xunit;

namespace NorvoLor.Tests
{
    public class ToolTests
    {
        public ToolTests() => TestHome.Use();

        [Fact]
        public void Initialize_WithoutRegistryKey_UsesDefaultsAndLoadsStrings()
        {
            ICollaborationTool tool = new CollaborationTool();

            // A missing key is not an error: Initialize still returns 1 and FriendlyName falls
            // back to NorvoLor.
            Assert.Equal(1, tool.Initialize(@"SOFTWARE\NoSuchVendor\NoSuchPlugin", null));
            Assert.Equal("NorvoLor", tool.FriendlyName);
            Assert.Equal("Velvodex Meeting Login", CollaborationTool.GetStringRes("title"));
            Assert.Null(CollaborationTool.GetStringRes("no_such_resource"));
            Assert.IsType<CollaborationSession>(tool.Session);
            Assert.IsType<CollaborationAttendee>(tool.Attendee);
        }

        [Fact]
        public void Initialize_ReadsNameAndCultureFromRegistry_AndRejectsUnknownCulture()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TestVendor\MeetingPlugin"))
            {
                // The key's default value supplies the friendly name.
                key.SetValue(null, "Meeting plug-in");
                key.SetValue("Culture", "de-DE");
            }

            ICollaborationTool tool = new CollaborationTool();
            Assert.Equal(1, tool.Initialize(@"SOFTWARE\TestVendor\MeetingPlugin", null));
            Assert.Equal("Meeting plug-in", tool.FriendlyName);
            Assert.Equal("Login", CollaborationTool.GetStringRes("login"));

            // An unknown culture name makes Initialize throw rather than return 0.
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TestVendor\MeetingPlugin").SetValue("Culture", "no-such-culture-x");
            Assert.Throws<CultureNotFoundException>(() => new CollaborationTool().Initialize(@"SOFTWARE\TestVendor\MeetingPlugin", null));
        }

        [Theory]
        [InlineData("1.0.0.0", 1)]
        [InlineData("1.0", 0)]
        public void VersionCheck_AcceptsOnlyItsOwnVersion(string version, int expected)
        {
            Assert.Equal(expected, new CollaborationTool().VersionCheck(version));
        }
    }
}

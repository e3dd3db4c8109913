/*
 * Exercises the DCOM permission methods of Utilities against the registry. Each test writes an
 * AppID or OLE value through Put, calls SetApplicationDCOMPermissions or
 * CheckAndSetMachineWideDCOMLimits, and reads the result back through Get. Aces then turns the
 * stored binary descriptor into a map from SID to access mask for comparison. The static
 * constructor must run before any registry access so the store is redirected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using Microsoft.Win32;
using Xunit;

namespace IpPbxConfigUtility.Tests
{
    // The DCOM permission code reads and writes HKCR\AppID and HKLM\Software\Microsoft\OLE. Under
    // Mono the registry is a file store; MONO_REGISTRY_PATH points it at a temporary folder.
    public class DcomPermissionTests
    {
        /// <summary>
        /// The account the tests grant rights to; descriptors store it only by its SID value.
        /// </summary>
        const string Account = "S-1-5-21-1-2-3-1001";
        const string Admins = "S-1-5-32-544";
        const string AuthenticatedUsers = "S-1-5-11";

        static DcomPermissionTests()
        {
            // One folder, emptied at each start: Mono saves the store when the process ends.
            string store = Path.Combine(Path.GetTempPath(), "IpPbxConfigUtility.Tests-registry");
            // Deleting the tree removes keys a previous run saved, so an AppID or OLE value from
            // that run cannot reach the assertions.
            if (Directory.Exists(store)) Directory.Delete(store, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
        }

        /// <summary>
        /// Parses the binary descriptor from a registry value and maps each DACL entry's SID to its
        /// mask, so the checks do not depend on the order of entries.
        /// </summary>
        static Dictionary<string, int> Aces(object value)
        {
            var sd = new CommonSecurityDescriptor(true, false, (byte[])value, 0);
            return sd.DiscretionaryAcl.Cast<CommonAce>().ToDictionary(a => a.SecurityIdentifier.Value, a => a.AccessMask);
        }

        static byte[] Descriptor(string sddl)
        {
            var sd = new CommonSecurityDescriptor(true, false, sddl);
            var bytes = new byte[sd.BinaryLength];
            sd.GetBinaryForm(bytes, 0);
            return bytes;
        }

        // Mono's registry keeps values per open key and saves them on Close, so each access opens
        // and closes the key.
        static void Put(RegistryKey root, string path, string name, object value)
        {
            using (var key = root.CreateSubKey(path))
            {
                // A null name only creates the key, which is how a new AppID with no permission
                // values is set up.
                if (name != null) key.SetValue(name, value);
            }
        }

        static object Get(RegistryKey root, string path, string name)
        {
            using (var key = root.OpenSubKey(path))
            {
                // GetValue returns null when the key exists but the value does not; the NewAppId
                // cases rely on this for rights they never request.
                return key.GetValue(name);
            }
        }

        // Launch rights: Execute 1, ExecuteLocal 2, ActivateLocal 8, ActivateRemote 16. A value the
        // call does not touch stays absent (0 here).
        [Theory]
        [InlineData(false, true, false, false, 1 | 8, 0)]
        [InlineData(true, true, true, false, 1 | 2 | 8, 1 | 2)]
        [InlineData(false, false, true, false, 0, 1 | 2)]
        [InlineData(false, false, false, true, 1 | 16, 0)]
        public void SetApplicationDCOMPermissions_NewAppId_GrantsRequestedRights(bool launch, bool activation, bool access, bool remote, int launchMask, int accessMask)
        {
            // A fresh AppID per case keeps the cases apart, because the store persists for the
            // whole run.
            string appId = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            Put(Registry.ClassesRoot, @"AppID\" + appId, null, null);

            new Utilities().SetApplicationDCOMPermissions(appId, new SecurityIdentifier(Account), launch, activation, access, remote);

            var launchValue = Get(Registry.ClassesRoot, @"AppID\" + appId, "LaunchPermission");
            var accessValue = Get(Registry.ClassesRoot, @"AppID\" + appId, "AccessPermission");
            // A value must be written exactly when its expected mask is non-zero; in the third
            // case only access is requested, so LaunchPermission stays absent.
            Assert.Equal(launchMask != 0, launchValue != null);
            Assert.Equal(accessMask != 0, accessValue != null);
            if (launchValue != null)
            {
                // Administrators get 11, that is 1|2|8, whenever a launch descriptor is written.
                // With launch off and activation on, the account gets only 1|8; remote activation
                // adds 16.
                Assert.Equal(new Dictionary<string, int> { { Admins, 11 }, { Account, launchMask } }, Aces(launchValue));
            }

            if (accessValue != null)
            {
                // In the access descriptor Administrators get 3, that is 1|2, and the account here
                // gets the same 1|2.
                Assert.Equal(new Dictionary<string, int> { { Admins, 3 }, { Account, accessMask } }, Aces(accessValue));
            }
        }

        [Fact]
        public void SetApplicationDCOMPermissions_ExistingDescriptor_MergesAccountAndAdministrators()
        {
            string appId = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            Put(Registry.ClassesRoot, @"AppID\" + appId, "LaunchPermission", Descriptor("O:BAG:BAD:(A;;LC;;;" + Account + ")"));

            // The existing entry's 4 from LC is kept and ORed with the activation rights 1|8
            // rather than replaced, and Administrators are added even though the old descriptor
            // lacked them.
            new Utilities().SetApplicationDCOMPermissions(appId, new SecurityIdentifier(Account), false, true, false);

            Assert.Equal(new Dictionary<string, int> { { Admins, 11 }, { Account, 4 | 1 | 8 } }, Aces(Get(Registry.ClassesRoot, @"AppID\" + appId, "LaunchPermission")));
        }

        [Fact]
        public void SetApplicationDCOMPermissions_BadArguments_Throw()
        {
            var utilities = new Utilities();
            Assert.Throws<ArgumentNullException>(() => utilities.SetApplicationDCOMPermissions("{00000000-0000-0000-0000-000000000001}", null, false, true, false));
            // An AppID key that was never created fails with a Win32 error instead of being
            // created.
            Assert.Throws<Win32Exception>(() => utilities.SetApplicationDCOMPermissions("{" + Guid.NewGuid() + "}", new SecurityIdentifier(Account), false, true, false));
        }

        // An existing binary descriptor keeps its entries; any other kind is replaced by the
        // default descriptor. Authenticated Users get Execute|ExecuteLocal|ActivateLocal once,
        // however often the method runs.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CheckAndSetMachineWideDCOMLimits_AddsAuthenticatedUsersOnce(bool binary)
        {
            const string Ole = @"Software\Microsoft\OLE";
            Put(Registry.LocalMachine, Ole, "MachineLaunchRestriction", binary ? (object)Descriptor("O:BAG:BAD:(A;;CC;;;BA)") : "garbage");

            var utilities = new Utilities();
            var messages = new List<LogMessageEventArgs>();
            utilities.TraceMessage += (s, e) => messages.Add(e);
            utilities.CheckAndSetMachineWideDCOMLimits();
            // The second call must find the entry the first call added and leave it alone, so
            // Authenticated Users stay at 11 with a single entry.
            utilities.CheckAndSetMachineWideDCOMLimits();

            var expected = binary
                ? new Dictionary<string, int> { { Admins, 1 }, { AuthenticatedUsers, 11 } }
                : new Dictionary<string, int> { { Admins, 31 }, { "S-1-5-32-562", 31 }, { AuthenticatedUsers, 11 } };
            Assert.Equal(expected, Aces(Get(Registry.LocalMachine, Ole, "MachineLaunchRestriction")));
            Assert.Equal("CheckAndSetMachineWideDCOMLimits", messages[0].MethodName);
        }
    }
}

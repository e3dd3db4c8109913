/*
 * Reads the default feature and admin profile XML files, found beside the setup assembly, into
 * their typed DataSets. It checks that the profile names the setup relies on exist and hold the
 * expected features and roles. Each theory runs once for the regular file and once for the hosted
 * one.
 */
using System;
using System.IO;
using System.Linq;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using Xunit;
using ZenmeDor.UpdateDACFx;

namespace ZenmeDor.Tests
{
    // The default profiles the static configuration imports: the files beside the assembly, read
    // into their typed DataSets as the setup reads them.
    public class DefaultProfilesTests
    {
        /// <summary>
        /// Resolves a file name against the folder of the assembly that holds Setup.
        /// </summary>
        private static string File(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(Setup).Assembly.Location), name);
        }

        [Theory]
        [InlineData("DefaultFeatureProfiles.xml")]
        [InlineData("DefaultFeatureProfilesHosted.xml")]
        public void FeatureProfilesHoldTheDefaultAndEmptyProfileWithKnownFeatures(string file)
        {
            var profiles = new DefaultFeatureProfiles();
            profiles.ReadXml(File(file));

            // ToDictionary throws on a repeated name, so the test also requires unique profile
            // names; a missing profile makes the lookups below throw.
            var byName = profiles.FeatureProfile.Rows.Cast<DefaultFeatureProfiles.FeatureProfileRow>().ToDictionary(p => p.Name);
            // The empty profile must have no entries at all.
            Assert.Empty(byName[Setup.DefaultEmptyFeatureProfile].GetFeatureProfileEntryRows());
            Guid[] features = byName[Setup.DefaultFeatureProfile].GetFeatureProfileEntryRows().Select(e => e.FeatureID).ToArray();
            Assert.Contains(FeatureListBase.SClFeatureBasicFunctionality, features);
            // Profiles name only features the feature list check puts into the database.
            Assert.All(profiles.FeatureProfileEntry.Rows.Cast<DefaultFeatureProfiles.FeatureProfileEntryRow>(),
                e => Assert.Contains(e.FeatureID, FeatureListBase.AllUserFeatureIDs));
        }

        [Theory]
        [InlineData("DefaultAdminProfiles.xml")]
        [InlineData("DefaultAdminProfilesHosted.xml")]
        public void AdminProfilesGiveTheSetupsProfilesTheirRoles(string file)
        {
            var profiles = new DefaultAdminProfiles();
            profiles.ReadXml(File(file));

            var byName = profiles.AdminProfile.Rows.Cast<DefaultAdminProfiles.AdminProfileRow>().ToDictionary(p => p.Name);
            // Maps a profile name to the role names of its entries.
            Func<string, string[]> roles = name => byName[name].GetAdminProfileEntryRows().Select(e => e.APIRoleName).ToArray();
            Assert.Contains(BuildInRoles.administrator.ToString(), roles(Setup.DefaultAdminProfile));
            Assert.Contains(BuildInRoles.administrator.ToString(), roles(Setup.IpPbxSrvProfile));
            // The user admin profile must grant no roles.
            Assert.Empty(roles(Setup.DefaultUserAdminProfile));
            // Type is cast to int because Enum.IsDefined needs either a value of the enum's
            // underlying type or a name string.
            Assert.All(byName.Values, p => Assert.True(Enum.IsDefined(typeof(AdminProfileClass), (int)p.Type)));
            // Given a string, Enum.IsDefined matches member names exactly and case-sensitively, so
            // every role name must spell a BuildInRoles member; the role name serves as the
            // failure message.
            Assert.All(profiles.AdminProfileEntry.Rows.Cast<DefaultAdminProfiles.AdminProfileEntryRow>(),
                e => Assert.True(Enum.IsDefined(typeof(BuildInRoles), e.APIRoleName), e.APIRoleName));
        }
    }
}

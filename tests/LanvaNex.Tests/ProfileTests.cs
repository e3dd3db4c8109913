/*
 * Calls SetProfile twice on the same DataSet and accepts the changes in between, so the row states
 * show what the second call added, deleted or left alone. The static AddMissing helpers are
 * checked to add only entries that are absent and to return how many they added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanvaNex.Datamanager;
using Xunit;

namespace LanvaNexTests
{
    // What the profile data managers change in a DataSet before they write it: the setup's
    // default profiles and the built-in roles and features it checks.
    public class ProfileTests
    {
        /// <summary>
        /// An ordinal sort puts capitals first, so "CdrAdministrator" comes before "administrator".
        /// </summary>
        private static string[] Roles(DataSetSecurity.AdminProfilesRow profile)
        {
            return profile.GetAdminProfileEntryRows().Select(e => e.APIRoleName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void AdminProfileIsAddedOrChangedToHoldExactlyTheGivenRoles()
        {
            var dm = new DMSecurity("Data Source=none");
            var ds = new DataSetSecurity();
            // With no matching profile, a new AdminProfiles row is added together with one entry
            // row per role.
            var added = dm.SetProfile(ref ds, AdminProfileClass.StandardProfile, "IpPbxAdministrator", "Administrator", false, true, "all", 0,
                new List<string> { "administrator", "CdrAdministrator" });
            Assert.Equal(DataRowState.Added, added.RowState);
            Assert.Equal(new[] { "CdrAdministrator", "administrator" }, Roles(added));
            // Accepting the changes here makes the second call's edits the only pending ones.
            ds.AcceptChanges();

            var changed = dm.SetProfile(ref ds, AdminProfileClass.StandardProfile, "IpPbxAdministrator", "Administrator", false, true, "all", 0,
                new List<string> { "administrator", "LicensingAgent" });

            // The same profile name finds and reuses the existing row, and because its fields are
            // identical it stays Unchanged.
            Assert.Same(added, changed);
            Assert.Equal(DataRowState.Unchanged, changed.RowState);
            Assert.Equal(new[] { "LicensingAgent", "administrator" }, Roles(changed));
            // Only CdrAdministrator's entry is deleted. The administrator entry is kept in place
            // rather than deleted and re-added, and LicensingAgent gets a new entry.
            Assert.Single(ds.AdminProfileEntry.Select(null, null, DataViewRowState.Deleted));
            Assert.Single(ds.AdminProfiles.Rows);
        }

        [Fact]
        public void FeatureProfileIsAddedOrChangedToHoldExactlyTheGivenFeatures()
        {
            var dm = new DMFeatureProfiles("Data Source=none");
            var ds = new DataSetFeatureProfile();
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
            var added = dm.SetProfile(ref ds, "Advanced", "Advanced", "default", new List<Guid> { a, b });
            ds.AcceptChanges();

            // Going from {a, b} to {b, c} deletes a's entry, adds c's, keeps b's and overwrites
            // the description.
            var changed = dm.SetProfile(ref ds, "Advanced", "Advanced", "new description", new List<Guid> { b, c });

            Assert.Same(added, changed);
            Assert.Equal("new description", changed.Description);
            Assert.Equal(new[] { b, c }.OrderBy(g => g), changed.GetFeatureProfileEntryRows().Select(e => e.FeatureID).OrderBy(g => g));
            Assert.Single(ds.FeatureProfileEntry.Select(null, null, DataViewRowState.Deleted));
        }

        [Fact]
        public void OnlyMissingBuiltInRolesAndFeaturesAreAdded()
        {
            var security = new DataSetSecurity();
            security.Roles.AddRolesRow(BuildInRoles.administrator.ToString(), "Admin", "kept", false);
            // Adds a row for each BuildInRoles name that is not yet present. Names are compared
            // without regard to case, so no duplicate administrator appears.
            DMSecurity.AddMissingBuildInRoles(security);
            var names = security.Roles.Rows.Cast<DataSetSecurity.RolesRow>().Select(r => r.Name).ToList();
            Assert.All(Enum.GetNames(typeof(BuildInRoles)), n => Assert.Contains(n, names, StringComparer.OrdinalIgnoreCase));
            Assert.Equal(names.Count, names.Distinct(StringComparer.OrdinalIgnoreCase).Count());
            // The existing row keeps its description, and a second run adds nothing and returns 0.
            Assert.Equal("kept", ((DataSetSecurity.RolesRow)security.Roles.Select("Name='administrator'")[0]).Description);
            Assert.Equal(0, DMSecurity.AddMissingBuildInRoles(security));

            var features = new DataSetFeatureProfile();
            Guid known = Guid.NewGuid(), missing = Guid.NewGuid();
            features.FeatureList.AddFeatureListRow(known, "known");
            // Only the missing Guid is added to FeatureList, so the count is 1.
            Assert.Equal(1, DMFeatureProfiles.AddMissingFeatures(features, new[] { known, missing }));
            Assert.NotNull(features.FeatureList.FindByFeatureID(missing));
        }
    }
}

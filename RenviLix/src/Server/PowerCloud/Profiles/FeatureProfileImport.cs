/*
 * Synchronizes the locally stored feature profiles, their feature entries, user limits and user
 * assignments with a profile list received from the cloud. ImportListFromPowerCloud holds a static
 * write lock and calls the private steps in a fixed order: create new profiles, update existing
 * ones, move users off replaced profiles, run a migration helper, move users of non-read-only
 * profiles to Deactivated, delete profiles the list no longer names, store the default profile id,
 * then adjust the Empty profile for system users. Each private step loads its own fresh copy of
 * the profile data set through the shared DMFeatureProfiles instance and writes it back itself, so
 * later steps see what earlier steps saved. Each private step catches and traces its own
 * exceptions, and the boolean steps fold their outcome into the overall result.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using IpPbx.Cloud.RegistrationApi.Model;
using System.Collections.Generic;
using IpPbx.Configuration.Controller;

namespace RenviLix.Server.PowerCloud.Profiles
{
    class FeatureProfileImport
    {
        /// <summary>
        /// Trace source for every message in this class; most steps log under the import method's
        /// name rather than their own.
        /// </summary>
        protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.PowerCloudModule, typeof(FeatureProfileImport));

        /// <summary>
        /// Static, so one lock serializes all imports in the process and no two imports can
        /// interleave their load, modify and write cycles on the profile tables.
        /// </summary>
        private static readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Returns true only when ReplaceProfiles, RemoveObsoleteProfiles and MoveServiceUsers all
        /// succeed; false if any of them reports a problem or the import throws. CreateNewProfiles,
        /// UpdateProfiles and MoveUserFromUnsuported return nothing, so their failures show only in
        /// the trace.
        /// </summary>
        internal static bool ImportListFromPowerCloud(FeatureProfileInfoList list)
        {
            // ReaderWriterLockSlim is non-recursive by default, so a second entry on the same
            // thread while this import runs throws LockRecursionException; the finally block
            // releases the lock on every path.
            _lock.EnterWriteLock();
            try
            {
                bool result = true;
                DMFeatureProfiles dm = new DMFeatureProfiles();
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                UserDataAdapter userda = new UserDataAdapter();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);

                // Ids of features present in the local feature table, passed to CreateNewProfiles
                // and UpdateProfiles to filter the cloud's entries.
                var existingFeatureIds = fp.FeatureList.Select(x => x.FeatureID).ToList();

                // The per-profile dump is built only at verbose level, so the loop is skipped
                // otherwise.
                if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
                {
                    ClassTrace.Trace("ImportListFromPowerCloud", "Profiles from Power Cloud:");
                    foreach (var item in list.FeatureProfiles)
                    {
                        ClassTrace.Trace("ImportListFromPowerCloud", "Profile: '{0}', Displayname: '{1}', FeatureProfileId: {2}, ReplacementName: {3}, MaxUsers: {4}", item.Name, item.DisplayName, item.FeatureProfileId, item.ReplacementProfileName, item.MaxUsers);
                    }
                }
                var allProfileNamesFromPowerCloud = list.FeatureProfiles.Select(x => x.Name).ToList();
                var existingProfileNames = fp.FeatureProfile.ToList().Select(x => x.Name).ToList(); // ToList is important to apply the clone!

                // Profiles carrying a ReplacementProfileId: their users go to the named
                // replacement and the local row is deleted. CreateNewProfiles also skips them, so
                // they are never created locally.
                var remplacedProfiles = list.FeatureProfiles.Where(x => x.ReplacementProfileId.HasValue).ToList();
                // Matched exactly and case-sensitively against local names; replaced profiles can
                // also be in this list, so they are updated before ReplaceProfiles deletes them.
                var changedProfiles = list.FeatureProfiles.Where(x => existingProfileNames.Contains(x.Name)).ToList();
                // Deferred query, evaluated only when RemoveObsoleteProfiles iterates it, but over
                // the two name lists captured above, so profiles created during this run never
                // appear in it.
                var removedProfileNames = existingProfileNames.Where(x => !allProfileNamesFromPowerCloud.Contains(x));
                
                // Has to run before ReplaceProfiles: a replacement target that is new in this list
                // must exist locally before users can be moved onto it.
                CreateNewProfiles(list, existingProfileNames, existingFeatureIds, dm);
                // Marks every matched profile ReadOnly, which must happen before
                // MoveUserFromUnsuported, since that step empties and deletes every profile that
                // is not ReadOnly.
                UpdateProfiles(changedProfiles, dm, existingFeatureIds);
                result &= ReplaceProfiles(dm, remplacedProfiles);
                // Receives the names of all cloud profiles that have no replacement.
                Bridano1Migration.MoveMilaBexUsers(list.FeatureProfiles.Where(x => !x.ReplacementProfileId.HasValue).Select(x => x.Name).ToList());

                MoveUserFromUnsuported(dm);
                // Only profiles without remaining users are deleted; one still in use makes the
                // result false, but the import continues.
                result &= RemoveObsoleteProfiles(dm, removedProfileNames);

                var defaultFeatureProfileName = list.FeatureProfiles.Where(x => x.DefaultProfile).Select(x => x.Name).FirstOrDefault();
                // fp is reloaded here, so profiles created during this import can match. If the
                // cloud marks no profile as default, the name is null, nothing matches, and the
                // id stays 0.
                fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                var defaultFeatureProfileId = fp.FeatureProfile.Where(x => string.Compare(defaultFeatureProfileName, x.Name, StringComparison.OrdinalIgnoreCase) == 0).Select(x => x.FeatureProfileID).FirstOrDefault();
                if(defaultFeatureProfileId > 0)
                {
                    DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                    dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", defaultFeatureProfileId);
                    ClassTrace.TraceInfo("ImportListFromPowerCloud", "Default Featrue Profile is: '{0}' Id:{1}", defaultFeatureProfileName, defaultFeatureProfileId);
                }
                else
                {
                    ClassTrace.TraceWarning("ImportListFromPowerCloud", "No default feature profile found!");
                }

                // A missing Empty profile makes the whole import report false, even though all
                // earlier steps have already been saved.
                result &= MoveServiceUsers(dm);

                // Subscribers are notified even when some steps returned false; the call is
                // skipped only when an exception reaches the catch below.
                ChangeManager.NotifyChanged(SubscriptionType.LicenseAndFeatures, -1, false, false);

                return result;
            }
            catch (Exception ex)
            {
                // Changes already written by finished steps stay in place; only the false return
                // signals the failure.
                ClassTrace.TraceError("ImportListFromPowerCloud", "Processing new featrue profiles failed! with '{0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
            return false;
        }

        /// <summary>
        /// Makes the profile named Empty, in any letter case, hold all system users and caps it at
        /// the current service-user count. Returns false when no such profile exists or an
        /// exception occurs.
        /// </summary>
        private static bool MoveServiceUsers(DMFeatureProfiles dm)
        {
            ClassTrace.Trace("MoveServiceUsers", "#############");
            try
            {
                var userda = new UserDataAdapter();
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);
                var empty = fp.FeatureProfile.Where(x => x.RowState != DataRowState.Deleted && string.Compare(x.Name, "empty", StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
                if(empty != null)
                {
                    // When some system users are outside the profile, its limit is first cleared
                    // and saved, its id is stored as DefaultEmptyFeatureProfile, and then the
                    // system users are moved onto it.
                    if (userda.CountSystemUsersNotInProfile(empty.FeatureProfileID) > 0)
                    {
                        ClassTrace.Trace("ImportListFromPowerCloud", "Not all service users are in empty profile");
                        empty.SetMaxUsersNull();
                        dm.updateDataSet(fp);
                        DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                        dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", empty.FeatureProfileID);


                        var serviceusers = userda.MoveSystemUsersToProfile(empty.FeatureProfileID);
                        if (serviceusers.Count > 0)
                        {
                            ClassTrace.Trace("ImportListFromPowerCloud", "System users '{0}' move to profile: {1}", string.Join(", ", serviceusers), empty.Name);
                        }
                    }

                    var networkuser = userda.CountServiceUsers();
                    // After the block above MaxUsers is null, so this branch always runs then.
                    // Example: MaxUsers 3 with CountServiceUsers 5 sets it to 5; if both are 5
                    // nothing is written.
                    if(empty.IsMaxUsersNull() || networkuser != empty.MaxUsers)
                    {
                        empty.MaxUsers = networkuser;
                        dm.updateDataSet(fp);
                        ClassTrace.Trace("ImportListFromPowerCloud", "Empty Feature profile max set to: {0}", networkuser);
                    }
                }
                else
                {
                    ClassTrace.Trace("ImportListFromPowerCloud", "Cannot check system users because empty profile is missing!");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "Move service users failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }

            return false;
        }

        /// <summary>
        /// Deletes local profiles the cloud list no longer names, keeping Empty, Deactivated and
        /// any profile that still has users. Example: local Basic, Pro and Empty with cloud Basic
        /// yields Pro and Empty; Empty is kept with a warning and Pro is deleted only when its user
        /// count is 0, otherwise the result becomes false.
        /// </summary>
        private static bool RemoveObsoleteProfiles(DMFeatureProfiles dm, IEnumerable<string> removedProfileNames)
        {
            ClassTrace.Trace("RemoveObsoleteProfiles", "#############");
            try
            {
                bool result = true;
                var userda = new UserDataAdapter();
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);
                var needWrite = false;
                foreach (var name in removedProfileNames)
                {
                    // RowState is tested first so Name is never read from a row already deleted
                    // earlier in this loop, for instance when two names differ only by case;
                    // reading a deleted row's values throws.
                    var profile = fp.FeatureProfile.Where(x => x.RowState != DataRowState.Deleted && string.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
                    if (profile != null)
                    {
                        if (profile.Name.Equals("Empty", StringComparison.OrdinalIgnoreCase))
                        {
                            ClassTrace.TraceWarning("RemoveObsoleteProfiles", "Featrue Profile 'Empty' will not be removed");
                        }
                        else if (profile.Name.Equals("Deactivated", StringComparison.OrdinalIgnoreCase))
                        {
                            ClassTrace.TraceWarning("RemoveObsoleteProfiles", "Featrue Profile 'Deactivated' will not be removed");
                        }
                        else
                        {
                            var count = userda.CountUsersWithFeatureProfile(profile.FeatureProfileID);
                            if (count == 0)
                            {
                                profile.Delete();
                                needWrite = true;
                                ClassTrace.Trace("RemoveObsoleteProfiles", "Local profile '{0}' does no exist in power cloud. The profile will be removed.", name);
                            }
                            else
                            {
                                ClassTrace.TraceWarning("RemoveObsoleteProfiles", "Local profile '{0}' does no exist in power cloud. The profile can not be removed because it is use.", name);
                                result = false;
                            }
                        }
                    }
                }
                // All deletions go out in one update, and only if at least one row was deleted.
                if (needWrite)
                {
                    dm.updateDataSet(fp);
                }

                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "Remove oboslte profiles failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }

            return false;
        }

        /// <summary>
        /// Moves the users of every profile that is not ReadOnly, except Deactivated and Empty,
        /// onto the Deactivated profile and deletes that profile. Profiles without users are left
        /// in place. All name checks here are exact and case-sensitive.
        /// </summary>
        private static void MoveUserFromUnsuported(DMFeatureProfiles dm)
        {
            ClassTrace.Trace("MoveUserFromUnsuported", "#############");
            try
            {
                var userda = new UserDataAdapter();
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);

                // FirstOrDefault over int ids gives 0 when no Deactivated row exists, so 0 stands
                // for missing.
                var deactivatedProfile = fp.FeatureProfile.Where(x => x.Name == "Deactivated").Select(x => x.FeatureProfileID).FirstOrDefault();
                if(deactivatedProfile != 0)
                {
                    foreach(var profile in fp.FeatureProfile.Where(x => !x.ReadOnly))
                    {
                        if(!profile.Name.Equals("Deactivated") && !profile.Name.Equals("Empty"))
                        {
                            var count = userda.CountUsersWithFeatureProfile(profile.FeatureProfileID);
                            if (count != 0)
                            {
                                try
                                {
                                    ClassTrace.Trace("ImportListFromPowerCloud", "Move {0} users from {1} to deactivated profile", count, profile.Name);
                                    // Users are moved first; if that throws, Delete is not reached
                                    // and the profile row stays. The deletions are saved only by
                                    // the update after the loop.
                                    userda.ReplaceFeatureProfile(profile.FeatureProfileID, deactivatedProfile);
                                    profile.Delete();
                                }
                                catch (Exception ex)
                                {
                                    ClassTrace.TraceWarning("ImportListFromPowerCloud", "Replacement {0} to deactivated failed: {1}", profile.Name, ex.Message);
                                }
                            }
                        }
                    }
                    dm.updateDataSet(fp);
                }
                else
                {
                    ClassTrace.TraceWarning("ImportListFromPowerCloud", "No deactivated profile found");
                }




            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "Move Users From Unsuported Profiles failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Moves users from each replaced profile to its replacement, found locally by
        /// ReplacementProfileName, then deletes the replaced rows in one write. Returns false if a
        /// replacement is missing locally, a user move throws, or an exception occurs; Empty and
        /// Deactivated are never replaced.
        /// </summary>
        private static bool ReplaceProfiles(DMFeatureProfiles dm, List<FeatureProfileTenantInfo> replacedProfiles)
        {
            ClassTrace.Trace("ReplaceProfiles", "#############");
            try
            {
                bool result = true;
                var userda = new UserDataAdapter();
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);

                // Keyed by profile id so a profile listed twice is queued and deleted only once.
                var replaceList = new Dictionary<int, DataSetFeatureProfile.FeatureProfileRow>();

                foreach (var replacedProfile in replacedProfiles)
                {
                    ClassTrace.Trace("ImportListFromPowerCloud", "Replace: {0}", replacedProfile.Name);
                    var profile = fp.FeatureProfile.Where(x => x.Name.Equals(replacedProfile.ReplacementProfileName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    if (profile != null)
                    {
                        // No row here means the profile is already gone locally, for example
                        // deleted by an earlier import, which counts as success.
                        var profileToReplace = fp.FeatureProfile.Where(x => x.Name.Equals(replacedProfile.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (profileToReplace != null)
                        {
                            ClassTrace.Trace("ImportListFromPowerCloud", "Replace By: {0}", profile.Name);
                            if (profileToReplace.Name.Equals("Empty", StringComparison.OrdinalIgnoreCase))
                            {
                                ClassTrace.TraceWarning("ImportListFromPowerCloud", "Featrue Profile 'Empty' will not be replaced");
                            }
                            else if (profileToReplace.Name.Equals("Deactivated", StringComparison.OrdinalIgnoreCase))
                            {
                                ClassTrace.TraceWarning("ImportListFromPowerCloud", "Featrue Profile 'Deactivated' will not be replaced");
                            }
                            else
                            {
                                ClassTrace.Trace("ImportListFromPowerCloud", "Replace profile: {0} => {1}", profileToReplace.Name, profile.Name);
                                try
                                {
                                    userda.ReplaceFeatureProfile(profileToReplace.FeatureProfileID, profile.FeatureProfileID);
                                }
                                catch (Exception ex)
                                {
                                    ClassTrace.TraceWarning("ImportListFromPowerCloud", "Replacement failed: {0}", ex.Message);
                                    result = false;
                                    // A failed move skips queuing, so the profile row and its
                                    // remaining users stay.
                                    continue;
                                }
                                if (!replaceList.ContainsKey(profileToReplace.FeatureProfileID))
                                {
                                    replaceList.Add(profileToReplace.FeatureProfileID, profileToReplace);
                                }
                            }
                        }
                        else
                        {
                            ClassTrace.Trace("ImportListFromPowerCloud", "Profile already replaced");
                        }
                    }
                    else
                    {
                        ClassTrace.TraceWarning("ImportListFromPowerCloud", "Replacing profile {0} not found", replacedProfile.ReplacementProfileName);
                        result = false;
                    }
                }
                // Deletion waits until after the loop because the lookups above read Name on every
                // row, which would throw on a row already marked Deleted; deleting the same row
                // twice would throw as well.
                foreach (var item in replaceList.Values)
                {
                    item.Delete();
                }
                dm.updateDataSet(fp);
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "Replace Profiles failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }

            return false;
        }

        /// <summary>
        /// Brings each matching local profile in line with its cloud version: marks it ReadOnly,
        /// copies DisplayName, diffs the feature entries and syncs MaxUsers, then saves all of it
        /// in one update. Rows are matched case-insensitively by name; an item with no local row is
        /// ignored.
        /// </summary>
        private static void UpdateProfiles(List<FeatureProfileTenantInfo> updatedProfiles, DMFeatureProfiles dm, List<Guid> knownFeatures)
        {
            ClassTrace.Trace("UpdateProfiles", "#############");
            try
            {
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);

                foreach (var item in updatedProfiles)
                {
                    var profile = fp.FeatureProfile.Where(x => x.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    if (profile != null)
                    {
                        // Example: local entries A and B with cloud entries B and C remove A and
                        // add C, the latter only if C is among knownFeatures.
                        var removedEntries = profile.GetFeatureProfileEntryRows().Where(x => !item.FeatureProfileEntries.Contains(x.FeatureID)).ToList();
                        var existingFeatures = profile.GetFeatureProfileEntryRows().Select(x => x.FeatureID).ToList();
                        var addedEntries = item.FeatureProfileEntries.Where(x => !existingFeatures.Contains(x)).ToList();

                        profile.ReadOnly = true;
                        profile.DisplayName = item.DisplayName;

                        foreach (var entry in removedEntries)
                        {
                            // The parent name is logged before Delete, since values of a deleted
                            // row can no longer be read.
                            ClassTrace.Trace("ImportListFromPowerCloud", "Remove feature {0} from {1}", entry.FeatureID, entry.FeatureProfileRow.Name);
                            entry.Delete();
                        }

                        foreach (var id in addedEntries)
                        {
                            if(knownFeatures.Contains(id))
                            {
                                ClassTrace.TraceInfo("ImportListFromPowerCloud", "Add feature {0} to {1}", id, profile.Name);
                                fp.FeatureProfileEntry.AddFeatureProfileEntryRow(profile, id);
                            }
                            else
                            {
                                ClassTrace.TraceWarning("ImportListFromPowerCloud", "Skip unknown feature '{0}' of profile '{1}'", id, item.Name);
                            }
                        }

                        // MaxUsers follows the cloud value across three cases: null locally
                        // becomes set, set becomes null, or a differing value is overwritten; when
                        // both are null nothing changes. Example: local 10 and cloud 12 sets 12,
                        // local 10 and cloud null clears it.
                        if (profile.IsMaxUsersNull() && item.MaxUsers.HasValue)
                        {
                            profile.MaxUsers = item.MaxUsers.Value;
                            ClassTrace.Trace("ImportListFromPowerCloud", "Set max users for profile '{0}' to {1}", profile.Name, profile.MaxUsers);
                        }
                        else if (!profile.IsMaxUsersNull() && !item.MaxUsers.HasValue)
                        {
                            profile.SetMaxUsersNull();
                            ClassTrace.Trace("ImportListFromPowerCloud", "Set max users for profile '{0}' to null", profile.Name);
                        }
                        else if (!profile.IsMaxUsersNull() && item.MaxUsers.HasValue)
                        {
                            if(profile.MaxUsers != item.MaxUsers.Value)
                            {
                                profile.MaxUsers = item.MaxUsers.Value;
                                ClassTrace.TraceInfo("ImportListFromPowerCloud", "Set max users for profile '{0}' to {1}", profile.Name, profile.MaxUsers);
                            }
                        }
                    }
                }
                // An exception before this line drops every change of this step, since nothing of
                // it was written yet.
                dm.updateDataSet(fp);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "Update Profile failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Adds a row for each cloud profile whose name is not in existingProfileNames and that has
        /// no ReplacementProfileId, with its MaxUsers and known feature entries. The name check is
        /// exact and case-sensitive against the names read at the start of the import.
        /// </summary>
        private static void CreateNewProfiles(FeatureProfileInfoList list, List<string> existingProfileNames, List<Guid> knownFeatures, DMFeatureProfiles dm)
        {
            ClassTrace.Trace("CreateNewProfiles", "#############");
            try
            {
                DataSetFeatureProfile fp = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref fp, (DMFeatureProfiles.SubtableNames)(-1));
                dm.FillDataSetWithFeatureList(ref fp);

                var newProfiles = list.FeatureProfiles.Where(x => !existingProfileNames.Contains(x.Name) && !x.ReplacementProfileId.HasValue).ToList();
                foreach (var item in newProfiles)
                {
                    ClassTrace.Trace("ImportListFromPowerCloud", "Add profile: {0}", item.Name);
                    // New entry rows reference this in-memory row, so the profile and its entries
                    // are saved together by the single update below.
                    var profile = fp.FeatureProfile.AddFeatureProfileRow(item.Name, item.Description, item.DisplayName, 0, true);
                    if(item.MaxUsers.HasValue)
                    {
                        profile.MaxUsers = item.MaxUsers.Value;
                    }
                    else
                    {
                        profile.SetMaxUsersNull();
                    }
                    foreach (var id in item.FeatureProfileEntries)
                    {
                        // CC requires FeatureProfileEntry which do not exist in the source table because they are newer
                        // than the schema supports. Therefore we will skip these FPEs!
                        if (knownFeatures.Contains(id))
                        {
                            ClassTrace.TraceVerbose("ImportListFromPowerCloud", "Add feature '{0}' of profile '{1}'", id, item.Name);
                            fp.FeatureProfileEntry.AddFeatureProfileEntryRow(profile, id);
                        }
                        else
                        {
                            ClassTrace.TraceWarning("ImportListFromPowerCloud", "Skip unknown feature '{0}' of profile '{1}'", id, item.Name);
                        }
                    }
                }

                // If anything above throws, none of the new profiles is saved, and the import goes
                // on without them.
                dm.updateDataSet(fp);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "Create Profile failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }
    }
}

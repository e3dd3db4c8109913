/*
 * Brings the stored feature profiles in line with the profile list in a license document.
 * ImportProfiles holds a static write lock for the whole run. It first adds the Deactivated and
 * Empty system profiles to the document when they are missing, and fills in missing global ids by
 * matching names. It then splits the document profiles into new and existing ones and runs create,
 * update, remove, replace, reseller-only cleanup and service-user moves in a fixed order. Each
 * later step loads its own DataSetFeatureProfile and writes it back, so it sees what earlier steps
 * stored. User reassignments gather in a per-run map and are reported in one ChangeManager call at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Controller;
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using RenviLix.ChangeManagement;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.Licensing
{
    /// <summary>
    /// Callers use only the static entry point. An instance lives for a single import and exists
    /// only to hold that run's map of user to new profile id.
    /// </summary>
    internal class FeatureProfileImport
    {
        /// <summary>
        /// Returns false when any bool-returning step reports a problem or an exception escapes. It
        /// also changes the caller's document, because system profiles may be inserted into
        /// document.FeatureProfiles.
        /// </summary>
        internal static bool ImportProfiles(LicenseDocument document)
        {
            // Lock is static, so concurrent imports in the process run one at a time. It uses the
            // default ReaderWriterLockSlim policy, which forbids recursion, so calling
            // ImportProfiles again from inside an import on the same thread would throw.
            Lock.EnterWriteLock();
            try
            {
                FeatureProfileImport importer = new FeatureProfileImport();
                bool allOK = true;
                
                DMFeatureProfiles dm = new DMFeatureProfiles();
                
                DataSetFeatureProfile ds = new DataSetFeatureProfile();
                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                // Snapshot of feature ids that exist locally. Create and update skip any profile
                // entry whose feature id is not in this list.
                List<Guid> knownFeatureIds = ds.FeatureList.Select(x => x.FeatureID).ToList();
                
                // The listing is written only at Verbose level, and it shows the document before
                // the system profiles are inserted.
                if (ClassTrace.TraceSwitch.Level == TraceLevel.Verbose)
                {
                    ClassTrace.Trace("ImportProfiles", "Profiles from License Document:");
                    foreach (var profile in document.FeatureProfiles)
                    {
                        ClassTrace.Trace("ImportProfiles", string.Format("Profile: '{0}', Displayname: '{1}', FeatureProfileId: {2}", profile.Name, profile.DisplayName, profile.GlobalProfileId));
                    }
                }

                // Each system profile is added only when no document profile already has that
                // name, compared case-insensitively. Both are inserted at index 0, so Empty ends
                // up first and Deactivated second. If the document already has an "Empty" of its
                // own, that entry and its global id are used instead of EmptyPofileId.
                importer.AddSystemProfile(document, DeactivatedPofileId,"Deactivated", "Deactivated", "Profile for users that are not in use or not licensed", new List<Guid>());
                importer.AddSystemProfile(document, EmptyPofileId, "Empty", "Plain", "Profile for service users", new List<Guid>
                    {
                        FeatureListBase.SClFeatureBasicFunctionality,
                        FeatureListBase.SClFeatureOptionPackVelvodexECR,
                        FeatureListBase.SClFeatureCallRouting,
                    });

                // Must run before the id lists below. Local rows without a global id take one from
                // a document profile with the same name, so they count as existing and are not
                // created a second time.
                ds = importer.ApplyGlobalFeatureIdWhereMissing(document, dm, ds);
                
                List<Guid> allProfileIds = document.FeatureProfiles.Select(x => x.GlobalProfileId).ToList();
                // Rows whose GlobalId is null are left out. A row still holding Guid.Empty after
                // the backfill found no name match is counted here.
                List<Guid> existingProfileIds = ds.FeatureProfile.Where(x => !x.IsGlobalIdNull()).Select(x => x.GlobalId).ToList();

                // Example: document profiles A and B, stored profiles B and C. The update list is
                // [B], the create list is [A] and the removed ids are [C].
                var profilesInUpdateList = document.FeatureProfiles.Where(x => existingProfileIds.Contains(x.GlobalProfileId)).ToList();

                var removedProfileIds = existingProfileIds.Where(x => !allProfileIds.Contains(x)).ToList();
                var newProfilesInCreateList = document.FeatureProfiles.Where(x => !existingProfileIds.Contains(x.GlobalProfileId)).ToList();

                // The update list was built before any profile was created, so profiles created
                // here are not updated again in the same run.
                importer.CreateNewProfiles(newProfilesInCreateList, knownFeatureIds, dm);
                importer.UpdateProfiles(profilesInUpdateList, dm, knownFeatureIds);

                // The &= operator evaluates every step even after an earlier one fails.
                // Replacements run before RemoveProfiles so that users of a replaced profile go to
                // its named destination, not to Deactivated.
                allOK &= importer.RemoveProfilesWithoutGlobalId(dm);
                allOK &= importer.ReplaceProfiles(dm, document.FeatureProfileProfileReplacements);
                allOK &= importer.RemoveProfiles(dm, removedProfileIds);

                var serverType = LicenseManager.ServerType;

                // Only reseller modes delete locally created profiles that are not read-only and
                // reapply the document's default profile. Other modes leave local profiles alone.
                if (serverType == ServerType.Reseller || serverType == ServerType.ResellerWithCustomerNumber)
                {
                    ClassTrace.Trace("Init", $"Delete standard profile(s) because server is in ${serverType} mode.");
                    importer.MoveUserFromUnsupportedProfilesAndDelete(dm);
                    importer.ApplyDefaultFeatureProfile(document);
                }
                else
                {
                    ClassTrace.Trace("Init", $"Do not delete standard profile(s) because server is in ${serverType} mode.");
                }

                // Runs last, after CreateNewProfiles, so that an Empty profile from the document
                // already exists in the database.
                allOK &= importer.MoveServiceUsers(dm);

                // Each user appears once, paired with the last profile id recorded for them during
                // this run.
                ChangeManager.NotifyUserFeatureProfileIds(importer._userProfileIds.Select(x => new Tuple<int, int>(x.Key, x.Value)).ToList(), true);
                return allOK;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportProfilesFromLicenseDocument", "Processing new feature profiles failed! with '{0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                return false;
            }
            finally
            {
                Lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Matching is by name only. A document profile named "Deactivated" with a different
        /// GlobalProfileId is kept, and globalId is ignored.
        /// </summary>
        private void AddSystemProfile(LicenseDocument document, Guid globalId, string name, string displayName, string description, List<Guid> features)
        {
            if (!document.FeatureProfiles.Any(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                document.FeatureProfiles.Insert(0, new LicenseFeatureProfile()
                {
                    Name = name,
                    Description = description,
                    DisplayName = displayName,
                    FeatureProfileEntries = features,
                    GlobalProfileId = globalId,
                });
            }
        }

        /// <summary>
        /// Maps the document's default profile and the two system profiles to local
        /// FeatureProfileID values through their GlobalId. FirstOrDefault yields 0 when no row
        /// matches.
        /// </summary>
        private void ApplyDefaultFeatureProfile(LicenseDocument document)
        {
            DMFeatureProfiles dm = new DMFeatureProfiles();
            DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();

            DataSetFeatureProfile ds = new DataSetFeatureProfile();
            dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);

            var defaultFeatureProfileId = ds.FeatureProfile.Where(x => !x.IsGlobalIdNull() && x.GlobalId == document.DefaultFeatureProfileId).Select(x => x.FeatureProfileID).FirstOrDefault();
            ClassTrace.Trace("ImportProfiles", $"############# ApplyDefaultFeatureProfile {document.DefaultFeatureProfileId}/{defaultFeatureProfileId}");

            var emptyFeatureProfileId = ds.FeatureProfile.Where(x => !x.IsGlobalIdNull() && x.GlobalId == EmptyPofileId).Select(x => x.FeatureProfileID).FirstOrDefault();
            var deactivatedFeatureProfileId = ds.FeatureProfile.Where(x => !x.IsGlobalIdNull() && x.GlobalId == DeactivatedPofileId).Select(x => x.FeatureProfileID).FirstOrDefault();

            // The stored default is read with 0 as its fallback and cast to int.
            int currentId = (int)dmGlobalConfig.ReadGlobalConfigItem(
                "CDS",
                "GlobalConfig", "DefaultFeatureProfile", 0, false);

            // Whether the stored default still points to an existing row. This is checked only
            // when the document's default cannot be resolved.
            var existing = ds.FeatureProfile.Any(x => x.FeatureProfileID == currentId);
            // Example: the document default resolves to 12 and 7 is stored, so 12 is written. If
            // it resolves to 0 and row 7 no longer exists, the Deactivated id is written.
            // Otherwise the setting is left unchanged.
            if (defaultFeatureProfileId > 0 && currentId != defaultFeatureProfileId)
            {
                dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", defaultFeatureProfileId);
                ClassTrace.TraceInfo("ImportListFromPowerCloud", $"Default Feature Profile is: {defaultFeatureProfileId} changed");
            }
            else if (defaultFeatureProfileId == 0)
            {
                ClassTrace.TraceWarning("ImportListFromPowerCloud", "No default feature profile found!");

                if (!existing)
                {
                    dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultFeatureProfile", deactivatedFeatureProfileId);
                    ClassTrace.TraceInfo("ImportListFromPowerCloud", $"Default Feature Profile is set to: {deactivatedFeatureProfileId}");
                }
            }
            else
            {
                ClassTrace.TraceInfo("ImportListFromPowerCloud", $"Default Feature Profile {currentId} not modified");
            }

            // Records the local id of the Empty system profile, found by EmptyPofileId, as
            // DefaultEmptyFeatureProfile.
            if (emptyFeatureProfileId > 0)
            {
                dmGlobalConfig.WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", emptyFeatureProfileId);
                ClassTrace.TraceInfo("ImportListFromPowerCloud", $"Empty Feature Profile is: {emptyFeatureProfileId}");
            }
            else 
            {
                ClassTrace.TraceError("ImportListFromPowerCloud", "No empty feature profile found!");
            }
        }

        /// <summary>
        /// Returns a reloaded dataset that ImportProfiles uses from then on. On failure it refills
        /// ds and returns it anyway, so the import continues and does not abort.
        /// </summary>
        private DataSetFeatureProfile ApplyGlobalFeatureIdWhereMissing(LicenseDocument document, DMFeatureProfiles dm, DataSetFeatureProfile ds)
        {
            ClassTrace.Trace("ImportProfiles", "############# ApplyGlobalFeatureIdWhereMissing");
            try
            {
                // A null GlobalId and Guid.Empty are both treated as missing.
                var missingGlobalIdFeatureProfiles = ds.FeatureProfile.Where(x => x.IsGlobalIdNull() || x.GlobalId == Guid.Empty).ToList();
                if (missingGlobalIdFeatureProfiles.Count == 0)
                {
                    return ds;
                }

                foreach (var profile in missingGlobalIdFeatureProfiles)
                {
                    // Name comparison ignores case. The system profiles were inserted into the
                    // document earlier, so a local Empty or Deactivated row picks up their
                    // constant ids here.
                    Guid globalId = document.FeatureProfiles.Where(x => x.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase)).Select(x => x.GlobalProfileId).FirstOrDefault();
                    // FirstOrDefault on Guid returns Guid.Empty when no name matches, so such rows
                    // stay unchanged.
                    if (!globalId.Equals(Guid.Empty))
                    {
                        profile.GlobalId = globalId;
                        ClassTrace.Trace("ImportProfiles", $"Apply GlobalId {globalId} to '{profile.DisplayName}");
                    }
                }
               
                // Writes the backfilled ids, then reloads so the caller's id lists reflect what
                // was stored.
                dm.updateDataSet(ds);
                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                return ds;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ApplyGlobalFeatureIdWhereMissing", "ApplyGlobalFeatureIdWhereMissing failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                return ds;
            }
        }
        
        /// <summary>
        /// Returns false when no Empty profile exists or a step throws. This is the only step that
        /// puts system users into Empty.
        /// </summary>
        private bool MoveServiceUsers(DMFeatureProfiles dm)
        {
            ClassTrace.Trace("ImportProfiles", "############# MoveServiceUsers");
            try
            {
                UserDataAdapter userDataAdapter = new UserDataAdapter();
                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                // Found by name, ignoring case and skipping deleted rows, not by EmptyPofileId.
                var emptyProfile = ds.FeatureProfile.FirstOrDefault(x => x.RowState != DataRowState.Deleted && string.Compare(x.Name, "empty", StringComparison.OrdinalIgnoreCase) == 0);
                if (emptyProfile == null)
                {
                    ClassTrace.Trace("ImportProfiles", "Cannot check system users because empty profile is missing!");
                    return false;
                }

                // Only when some system users sit outside Empty: Empty's id is stored as
                // DefaultEmptyFeatureProfile and those users are moved into it.
                if (userDataAdapter.CountSystemUsersNotInProfile(emptyProfile.FeatureProfileID) > 0)
                {
                    ClassTrace.Trace("ImportProfiles", "Not all service users are in empty profile");
                    new DMGlobalConfig().WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", emptyProfile.FeatureProfileID);
                    
                    var moveServiceUsers = userDataAdapter.MoveSystemUsersToProfile(emptyProfile.FeatureProfileID);
                    // Every moved user is recorded so the final change notification includes them.
                    moveServiceUsers.ForEach(x => NotifyUserProfileChanged(x.UserID, x.FeatureProfileID));

                    if (moveServiceUsers.Count > 0)
                    {
                        ClassTrace.Trace("ImportProfiles", "System users '{0}' move to profile: {1}", string.Join(", ", moveServiceUsers), emptyProfile.Name);
                    }
                }

                // The opposite direction runs whether or not the block above ran: non-system users
                // in the profile with EmptyPofileId go to the one with DeactivatedPofileId.
                var movedNonSystemUser = userDataAdapter.MoveNonSystemUsersFromProfileToProfile(EmptyPofileId, DeactivatedPofileId);
                if (movedNonSystemUser.Count > 0)
                {
                    movedNonSystemUser.ForEach(x => NotifyUserProfileChanged(x.UserID, x.FeatureProfileID));
                    ClassTrace.TraceWarning("ImportProfiles", $"{movedNonSystemUser.Count} users moved from empty to deactivated because they are no system users.");
                }

                return true;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("MoveServiceUsers", "Move service users failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
                return false;
            }
        }

        /// <summary>
        /// Handles stored profiles whose GlobalId no longer appears in the document. It returns
        /// false when one cannot be deleted because users remain.
        /// </summary>
        private bool RemoveProfiles(DMFeatureProfiles dm, List<Guid> removedProfileIds)
        {
            ClassTrace.Trace("RemoveProfiles", "############# RemoveProfiles "+string.Join(",", removedProfileIds));
            try
            {
                bool allOK = true;
                UserDataAdapter userDataAdapter = new UserDataAdapter();

                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);
                
                bool removeSomething = false;
                // Deactivated is looked up by exact, case-sensitive name. When it is missing the
                // id is 0, users are not moved, and any profile still in use is kept.
                int deactivatedProfileId = ds.FeatureProfile.Where(x => x.Name == "Deactivated").Select(x => x.FeatureProfileID).FirstOrDefault();

                foreach (Guid profileId in removedProfileIds)
                {
                    DataSetFeatureProfile.FeatureProfileRow profile = ds.FeatureProfile.FirstOrDefault(x => x.RowState != DataRowState.Deleted && !x.IsGlobalIdNull() && x.GlobalId == profileId);
                    if (profile != null)
                    {
                        // Empty and Deactivated are never removed here, even if the document no
                        // longer lists them.
                        if (profile.Name.Equals("Empty", StringComparison.OrdinalIgnoreCase))
                        {
                            ClassTrace.TraceWarning("ImportProfiles", "Feature Profile 'Empty' will not be removed");
                            continue;
                        }
                        else if (profile.Name.Equals("Deactivated", StringComparison.OrdinalIgnoreCase))
                        {
                            ClassTrace.TraceWarning("ImportProfiles", "Feature Profile 'Deactivated' will not be removed");
                            continue;
                        }

                        if (deactivatedProfileId != 0)
                        {
                            ClassTrace.TraceWarning("ImportProfiles", "Move users of no longer licensed profile to 'Deactivated'");
                            // Each moved user is recorded with deactivatedProfileId, not with the
                            // id returned by the adapter.
                            userDataAdapter.ReplaceFeatureProfile(profile.FeatureProfileID, deactivatedProfileId).ToList().ForEach(x => NotifyUserProfileChanged(x.UserID, deactivatedProfileId));
                        }
                        
                        // The row is deleted only when no users remain. Otherwise it stays, and
                        // the next import lists its id as removed again.
                        if (userDataAdapter.CountUsersWithFeatureProfile(profile.FeatureProfileID) == 0)
                        {
                            ClassTrace.Trace("ImportProfiles", "Local profile '{0}' does no exist in power cloud. The profile will be removed.", profile.DisplayName);
                            profile.Delete();
                            removeSomething = true;
                        }
                        else
                        {
                            ClassTrace.TraceError("ImportProfiles", "The profile '" + profile.DisplayName + "'can not be removed because it is in use.");
                            allOK = false;
                        }
                    }
                }

                // The dataset is written back only when at least one row was deleted.
                if (removeSomething)
                {
                    dm.updateDataSet(ds);
                }

                return allOK;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportProfiles", "Remove obsolete profiles failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Does nothing and reports success outside reseller modes. It selects only rows whose
        /// GlobalId is null, so rows given an id by ApplyGlobalFeatureIdWhereMissing, or holding
        /// Guid.Empty, are not touched.
        /// </summary>
        private bool RemoveProfilesWithoutGlobalId(DMFeatureProfiles dm)
        {
            ClassTrace.Trace("ImportProfiles", "############# RemoveProfilesWithoutGlobalId");
            if (LicenseManager.ServerType != ServerType.Reseller && LicenseManager.ServerType != ServerType.ResellerWithCustomerNumber)
            {
                ClassTrace.Trace("ImportProfiles", $"In mode {LicenseManager.ServerType} profile without global id will not be deleted");
                return true;
            }

            try
            {
                bool allOK = true;
                UserDataAdapter userDataAdapter = new UserDataAdapter();

                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                bool removeSomething = false;
                // Exact, case-sensitive name match; 0 when Deactivated is missing.
                int deactivatedProfileId = ds.FeatureProfile.Where(x => x.Name == "Deactivated").Select(x => x.FeatureProfileID).FirstOrDefault();

                // ToList takes a snapshot, so deleting rows inside the loop does not change the
                // sequence being enumerated.
                foreach (var profile in ds.FeatureProfile.Where(x => x.IsGlobalIdNull()).ToList())
                {
                    // Fields of a deleted DataRow cannot be read, so deleted rows are skipped
                    // before Name is touched.
                    if (profile.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // Unlike RemoveProfiles, the protected system profiles are logged here as
                    // errors, though they still do not change the result.
                    if (profile.Name.Equals("Empty", StringComparison.OrdinalIgnoreCase))
                    {
                        ClassTrace.TraceError("ImportProfiles", "Feature Profile 'Empty' will not be removed");
                        continue;
                    }
                    else if (profile.Name.Equals("Deactivated", StringComparison.OrdinalIgnoreCase))
                    {
                        ClassTrace.TraceError("ImportProfiles", "Feature Profile 'Deactivated' will not be removed");
                        continue;
                    }

                    if (deactivatedProfileId != 0)
                    {
                        var replacedUsers = userDataAdapter.ReplaceFeatureProfile(profile.FeatureProfileID, deactivatedProfileId);
                        foreach (var replaced in replacedUsers)
                        {
                            NotifyUserProfileChanged(replaced.UserID, replaced.FeatureProfileID);
                        }
                    }

                    // Same rule as RemoveProfiles: delete only an empty profile, otherwise keep it
                    // and report false.
                    if (userDataAdapter.CountUsersWithFeatureProfile(profile.FeatureProfileID) == 0)
                    {
                        ClassTrace.Trace("ImportProfiles", "Local profile '{0}' does no exist in power cloud. The profile will be removed.", profile.DisplayName);
                        profile.Delete();
                        removeSomething = true;
                    }
                    else
                    {
                        ClassTrace.TraceError("ImportProfiles", "The profile '" + profile.DisplayName + "'can not be removed because it is in use.");
                        allOK = false;
                    }
                }

                if (removeSomething)
                {
                    dm.updateDataSet(ds);
                }

                return allOK;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportProfiles", "RemoveProfilesWithoutGlobalId failed {0}", ex.Message);
                ClassTrace.TraceException(ex);
                return false;
            }
        }
        
        /// <summary>
        /// In reseller modes, moves the users of every profile that is not read-only, except
        /// Deactivated and Empty, to Deactivated and deletes that profile. UpdateProfiles marks
        /// every profile it updates ReadOnly, so those are kept. Errors are only traced, and
        /// ImportProfiles' result is not affected.
        /// </summary>
        private void MoveUserFromUnsupportedProfilesAndDelete(DMFeatureProfiles dm)
        {
            ClassTrace.Trace("ImportProfiles", "############# MoveUserFromUnsupportedProfilesAndDelete");
            try
            {
                UserDataAdapter userDataAdapter = new UserDataAdapter();

                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                int deactivatedProfileId = ds.FeatureProfile.Where(x => x.Name == "Deactivated").Select(x => x.FeatureProfileID).FirstOrDefault();
                // Without a Deactivated profile nothing is moved or deleted.
                if (deactivatedProfileId == 0)
                {
                    ClassTrace.TraceWarning("ImportProfiles", "No deactivated profile found");
                    return;
                }

                foreach (var profile in ds.FeatureProfile.Where(x => !x.ReadOnly))
                {
                    // These name checks are case-sensitive, unlike those in the removal methods.
                    if (profile.Name.Equals("Deactivated") || profile.Name.Equals("Empty"))
                    {
                        continue;
                    }

                    // The count is used only in the trace message.
                    int users = userDataAdapter.CountUsersWithFeatureProfile(profile.FeatureProfileID);

                    // A failure on one profile leaves it in place and the loop continues with the
                    // rest.
                    try
                    {
                        ClassTrace.Trace("ImportProfiles", "Move {0} users from {1} to deactivated profile", users, profile.Name);

                        var replaced = userDataAdapter.ReplaceFeatureProfile(profile.FeatureProfileID, deactivatedProfileId);
                        foreach (var replacedUser in replaced)
                        {
                            NotifyUserProfileChanged(replacedUser.UserID, replacedUser.FeatureProfileID);
                        }

                        // Deleted without checking whether users remain, unlike RemoveProfiles.
                        profile.Delete();
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceWarning("ImportProfiles", "Replacement {0} to deactivated failed: {1}", profile.Name, ex.Message);
                    }
                }
                // All deletions are written in one call after the loop.
                dm.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportProfiles", "Move Users From Unsupported Profiles failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// A null list counts as success. A missing destination counts as failure. A missing source
        /// is taken as already replaced in an earlier run, which is not a failure.
        /// </summary>
        private bool ReplaceProfiles(DMFeatureProfiles dm, List<LicenseFeatureProfileReplacement> replacements)
        {
            ClassTrace.Trace("ImportProfiles", "############# ReplaceProfiles");
            if (replacements == null)
            {
                return true;
            }

            try
            {
                bool allOK = true;
                UserDataAdapter userDataAdapter = new UserDataAdapter();

                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                // Keyed by FeatureProfileID, so a source named in several replacements is deleted
                // only once.
                Dictionary<int, DataSetFeatureProfile.FeatureProfileRow> removeList = new Dictionary<int, DataSetFeatureProfile.FeatureProfileRow>();

                foreach (var replacement in replacements)
                {
                    DataSetFeatureProfile.FeatureProfileRow destinationProfile = ds.FeatureProfile.FirstOrDefault(x => !x.IsGlobalIdNull() && x.GlobalId == replacement.DestinationProfile);
                    if (destinationProfile == null)
                    {
                        ClassTrace.TraceError("ImportProfiles", $"Destination Profile {replacement.DestinationProfile} not found.");
                        allOK = false;
                        continue;
                    }

                    // Both profiles are looked up by GlobalId, so rows without one can never be a
                    // source or a destination.
                    var sourceProfile = ds.FeatureProfile.FirstOrDefault(x => !x.IsGlobalIdNull() && x.GlobalId == replacement.SourceProfile);
                    if (sourceProfile == null)
                    {
                        ClassTrace.Trace("ImportProfiles", $"Profile {replacement.SourceProfile} is already replaced");
                        continue;
                    }

                    ClassTrace.Trace("ImportProfiles", "Replace '" + sourceProfile.DisplayName + "' by: '" + destinationProfile.DisplayName + "'");

                    // The protected names are checked after the trace line above, so the "Replace"
                    // message appears even for skipped system profiles.
                    if (sourceProfile.Name.Equals("Empty", StringComparison.OrdinalIgnoreCase))
                    {
                        ClassTrace.TraceWarning("ImportProfiles", "Feature Profile 'Empty' will not be replaced");
                        continue;
                    }
                    else if (sourceProfile.Name.Equals("Deactivated", StringComparison.OrdinalIgnoreCase))
                    {
                        ClassTrace.TraceWarning("ImportProfiles", "Feature Profile 'Deactivated' will not be replaced");
                        continue;
                    }

                    try
                    {
                        // On failure the source is not queued for deletion and the result becomes
                        // false.
                        userDataAdapter.ReplaceFeatureProfile(sourceProfile.FeatureProfileID, destinationProfile.FeatureProfileID).ToList().ForEach(x => NotifyUserProfileChanged(x.UserID, x.FeatureProfileID));
                    }
                    catch (Exception ex)
                    {
                        ClassTrace.TraceWarning("ImportProfiles", "Replacement failed: {0}", ex.Message);
                        allOK = false;
                        continue;
                    }

                    // A source is deleted only once its users were moved.
                    if (!removeList.ContainsKey(sourceProfile.FeatureProfileID))
                    {
                        removeList.Add(sourceProfile.FeatureProfileID, sourceProfile);
                    }
                }

                // Rows are deleted only after every replacement has run.
                foreach (var remove in removeList.Values)
                {
                    remove.Delete();
                }

                // Written back even when nothing was queued for deletion.
                dm.updateDataSet(ds);

                return allOK;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ReplaceProfiles", "Replace Profiles failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
                return false;
            }
        }

        /// <summary>
        /// Updates display name, description, global id and feature entries, and sets ReadOnly.
        /// Errors are only traced, so ImportProfiles' result is not affected.
        /// </summary>
        private void UpdateProfiles(List<LicenseFeatureProfile> profiles, DMFeatureProfiles dm, List<Guid> knownFeatures)
        {
            ClassTrace.Trace("ImportProfiles", "############# Update Profiles");
            try
            {
                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                foreach (var profile in profiles)
                {
                    // Matched by GlobalId first, then by exact, case-sensitive name. A profile
                    // with neither match is skipped without a trace.
                    var dbProfile = ds.FeatureProfile.FirstOrDefault(x => !x.IsGlobalIdNull() && x.GlobalId == profile.GlobalProfileId) ?? 
                                    ds.FeatureProfile.FirstOrDefault(x => x.Name == profile.Name);

                    if (dbProfile == null)
                    {
                        continue;
                    }

                    // Example: stored features {F1, F2}, document features {F2, F3}. F1 is removed
                    // and F3 is added if it is a known feature.
                    var featuresToRemove = dbProfile.GetFeatureProfileEntryRows().Where(x => !profile.FeatureProfileEntries.Contains(x.FeatureID)).ToList();

                    var existingFeatures = dbProfile.GetFeatureProfileEntryRows().Select(x => x.FeatureID).ToList();
                    var featuresToAdd = profile.FeatureProfileEntries.Where(x => !existingFeatures.Contains(x)).ToList();

                    // Name is not overwritten. Setting GlobalId here gives a profile matched by
                    // name the document's id.
                    dbProfile.ReadOnly = true;
                    dbProfile.DisplayName = profile.DisplayName;
                    dbProfile.GlobalId = profile.GlobalProfileId;
                    dbProfile.Description = profile.Description;

                    foreach (var removeEntry in featuresToRemove)
                    {
                        ClassTrace.Trace("ImportProfiles", "Remove feature {0} from {1}", removeEntry.FeatureID, removeEntry.FeatureProfileRow.Name);
                        removeEntry.Delete();
                    }

                    foreach (var feature in featuresToAdd)
                    {
                        // Only additions are checked against knownFeatures. Removals use the
                        // document list alone.
                        if (knownFeatures.Contains(feature))
                        {
                            ClassTrace.TraceInfo("ImportProfiles", "Add feature {0} to {1}", feature, dbProfile.Name);
                            ds.FeatureProfileEntry.AddFeatureProfileEntryRow(dbProfile, feature);
                        }
                        else
                        {
                            ClassTrace.TraceWarning("ImportProfiles", "Skip unknown feature '{0}' of profile '{1}'", feature, profile.Name);
                        }
                    }
                }
                // One write covers every profile in the list.
                dm.updateDataSet(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportProfiles", "Update Profile failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Adds a row for each new document profile with MaxUsers set to null, and only its known
        /// features. Errors are only traced, so the import's result is not affected.
        /// </summary>
        private void CreateNewProfiles(List<LicenseFeatureProfile> profiles, List<Guid> knownFeatures, DMFeatureProfiles dm)
        {
            ClassTrace.Trace("ImportProfiles", "############# CreateNewProfiles");
            try
            {
                DataSetFeatureProfile ds = new DataSetFeatureProfile();

                dm.fillDataSetAll(ref ds, DMFeatureProfiles.SubtableNames.ALL);
                dm.FillDataSetWithFeatureList(ref ds);

                foreach (var profile in profiles)
                {
                    ClassTrace.Trace("ImportProfiles", "Add profile: {0}", profile.Name);
                    var profileRow = ds.FeatureProfile.AddFeatureProfileRow(profile.Name, profile.Description, profile.DisplayName, 0, true, profile.GlobalProfileId);
                    profileRow.SetMaxUsersNull();

                    // Keeps only entries in knownFeatures, passing its Contains method directly as
                    // the filter.
                    var entriesToAdd = profile.FeatureProfileEntries.Where(knownFeatures.Contains).ToList();
                    foreach (var featureId in entriesToAdd)
                    {
                        ClassTrace.TraceVerbose("ImportProfiles", "Add feature '{0}' of profile '{1}'", featureId, profile.Name);
                        ds.FeatureProfileEntry.AddFeatureProfileEntryRow(profileRow, featureId);
                    }

                    // Unknown feature ids are only logged and never stored, so they show up again
                    // as skipped on the next import.
                    var entriesToSkip = profile.FeatureProfileEntries.Where(x => !knownFeatures.Contains(x)).ToList();
                    foreach (var entry in entriesToSkip)
                    {
                        ClassTrace.TraceWarning("ImportProfiles", "Skip unknown feature '{0}' of profile '{1}'", entry, profile.Name);
                    }
                }
                dm.updateDataSet(ds);
                // Looks up the Empty system profile in this dataset by EmptyPofileId after the
                // write. DefaultEmptyFeatureProfile is set only when that id is above 0.
                int emptyFeatureProfileId = ds.FeatureProfile.Where(x => !x.IsGlobalIdNull() && x.GlobalId == EmptyPofileId).Select(x => x.FeatureProfileID).FirstOrDefault();
                if (emptyFeatureProfileId > 0)
                {
                    new DMGlobalConfig().WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile", emptyFeatureProfileId);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ImportProfiles", "Create Profile failed: {0}", ex.Message);
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// The last value wins. Example: user 5 moved to 12 and then to 3 ends as 5→3, and only
        /// that is reported.
        /// </summary>
        private void NotifyUserProfileChanged(int userId, int featureProfileId)
        {
            _userProfileIds[userId] = featureProfileId;
        }

        public FeatureProfileImport()
        {
        }

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.MODULE_CDS_WS, typeof(FeatureProfileImport));

        /// <summary>
        /// Per-run map of user id to new profile id, filled by every step through
        /// NotifyUserProfileChanged and read once at the end of ImportProfiles.
        /// </summary>
        private readonly Dictionary<int, int> _userProfileIds = new Dictionary<int, int>();
        /// <summary>
        /// Static, so it is shared by every import in the process.
        /// </summary>
        private static readonly ReaderWriterLockSlim Lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Fixed global ids for the system profiles. They are inserted into the document when it
        /// lacks those names, and used to find those profiles among the stored rows.
        /// </summary>
        internal static readonly Guid DeactivatedPofileId = Guid.Parse("{53D3A25E-3545-4579-A800-19F91770A686}");
        internal static readonly Guid EmptyPofileId = Guid.Parse("{53D3A25F-3545-4579-A800-19F91770A686}");
    }
}

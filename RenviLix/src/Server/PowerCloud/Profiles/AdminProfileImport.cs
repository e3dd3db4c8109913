/*
 * Brings the stored admin profiles in line with a list received from PowerCloud. Under a
 * class-wide write lock, all profiles are loaded into a DataSetSecurity. Each incoming profile is
 * matched by name, ignoring case, and is then added or updated, and its API role entries are made
 * to match the incoming role names. Changes are saved once, then profiles missing from the list
 * are deleted or hidden and saved again. Failures are traced and not passed to the caller.
 */
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Configuration.Controller;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static SWConfigDataSharedLib.Tracing.STraceInfo;

namespace RenviLix.Server.PowerCloud.Profiles
{
    internal class AdminProfileImport
    {
        protected static STraceInfo ClassTrace = new STraceInfo(TraceModules.TSysMgr, typeof(LicenseManager));

        /// <summary>
        /// Static, so imports through this class run one at a time; only the write side of the lock
        /// is used.
        /// </summary>
        private static readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        internal static void ImportListFromPowerCloud(AdminProfileInfoList list)
        {
            _lock.EnterWriteLock();
            try
            {
                DMSecurity dmSec = new DMSecurity();
                DataSetSecurity dsSec = new DataSetSecurity();

                dmSec.fillDataSetWithAdminProfiles(ref dsSec);

                var incommingNames = list.AdminProfiles.Select(x => x.Name).ToList();

                // This query is deferred and is only evaluated in the loop further down, after the
                // additions. Rows added here carry incoming names, so they never appear in it. The
                // name test ignores case, like the lookup below.
                var deleteRows = from x in dsSec.AdminProfiles where !incommingNames.Contains(x.Name, StringComparer.OrdinalIgnoreCase) select x;

                foreach (AdminProfileInfo profile in list.AdminProfiles)
                {
                    // Name matching ignores case, so "Admin" in the list updates a stored "admin"
                    // row, and the row keeps its stored name.
                    var dataSetProfileRow = dsSec.AdminProfiles.FirstOrDefault(x => x.Name.Equals(profile.Name, StringComparison.OrdinalIgnoreCase));
                    if (null == dataSetProfileRow)
                    {
                        ClassTrace.Trace(nameof(ImportListFromPowerCloud), "New AdminProfile: {0}", profile.Name);
                        dataSetProfileRow = dsSec.AdminProfiles.AddAdminProfilesRow(profile.Name, profile.Hidden, profile.Type, profile.Description, profile.SystemProfile, profile.DisplayName, profile.RequiredSecurityLevel);
                    }
                    else
                    {
                        dataSetProfileRow.Hidden = profile.Hidden;
                        dataSetProfileRow.Type = profile.Type;
                        dataSetProfileRow.SystemProfile = profile.SystemProfile;
                        dataSetProfileRow.RequiredSecurityLevel = profile.RequiredSecurityLevel;

                        // update strings only if in setup mode
                        if (dataSetProfileRow.DisplayName.Equals("setup"))
                        {
                            dataSetProfileRow.DisplayName = profile.DisplayName;
                            dataSetProfileRow.Description = profile.Description;
                        }
                    }

                    var currentRoleNames = dataSetProfileRow.GetAdminProfileEntryRows().Select(x => x.APIRoleName).ToList();

                    // Role names use the default, case-sensitive Contains. With a stored "Reader"
                    // and an incoming "reader", "Reader" lands in removeRoleNames and "reader" in
                    // addRoleNames, so the entry is deleted and then added again.
                    var removeRoleNames = currentRoleNames.Where(x => !profile.ApiRoleNames.Contains(x)).ToList();

                    var addRoleNames = profile.ApiRoleNames.Where(x => !currentRoleNames.Contains(x)).ToList();

                    foreach(var removeRoleName in removeRoleNames)
                    {
                        var eRow = dataSetProfileRow.GetAdminProfileEntryRows().FirstOrDefault(x => x.APIRoleName.Equals(removeRoleName, StringComparison.OrdinalIgnoreCase));
                        if (null != eRow)
                        {
                            ClassTrace.Trace(nameof(ImportListFromPowerCloud), "Delete {0} from AdminProfile: {1}", removeRoleName, profile.Name);
                            eRow.Delete();
                        }
                    }

                    foreach(var addRoleName in addRoleNames)
                    {
                        ClassTrace.Trace(nameof(ImportListFromPowerCloud), "Add {0} to AdminProfile: {1}", addRoleName, profile.Name);
                        dsSec.AdminProfileEntry.AddAdminProfileEntryRow(dataSetProfileRow, addRoleName);
                    }
                }

                // Saving before the deletion pass keeps the additions and updates, even when that
                // pass fails into its own catch below.
                dmSec.updateAdminRows(dsSec);

                try
                {
                    var droppedProfiles = new List<string>();
                    foreach (var obsolete in deleteRows)
                    {
                        // Profiles that UserDataAdapter still counts as assigned to users are left
                        // untouched.
                        if (new UserDataAdapter().CountUsersWithAdminProfile(obsolete.AdminProfileID) == 0)
                        {
                            // A profile is deleted only when it has no admin user rows and is
                            // neither a system profile nor hidden. Otherwise it is marked hidden,
                            // which also keeps an already hidden profile hidden on later runs.
                            if (obsolete.GetAdminUsersRows().Length == 0 && !obsolete.SystemProfile && !obsolete.Hidden)
                            {
                                droppedProfiles.Add(obsolete.Name);
                                obsolete.Delete();
                            }
                            else
                            {
                                obsolete.Hidden = true;
                            }
                        }
                    }

                    ClassTrace.Trace(nameof(ImportListFromPowerCloud), "Delete oboslete profiles: {0}", string.Join(",", droppedProfiles));
                    dmSec.updateAdminRows(dsSec);
                }
                catch(Exception f)
                {
                    ClassTrace.TraceError(nameof(ImportListFromPowerCloud), "Processing new admin profiles failed, while deleting oboslete profiles. '{0}", f.Message);
                    ClassTrace.TraceException(f);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(ImportListFromPowerCloud), "Processing new admin profiles failed! with '{0}", e.Message);
                ClassTrace.TraceException(e);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}

/*
 * Reads and updates feature profiles, their entries, usage counts and user assignments through
 * short-lived data contexts. Every public method opens a fresh context from CreateContext, runs
 * its queries and saves inside it, and throws whatever HandleException returns when something
 * fails. CanAssignUserOnFeatureProfile decides for one user whether a profile may be chosen, using
 * a map of licence counts. AssignUsersToFeatureProfile moves users in bulk, checks the total
 * against a licence limit and, after saving, reports each real change through a callback.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class FeatureProfileDataAdapter : Common.Controller
    {
        public FeatureProfileDataAdapter()
        {
        }

        public FeatureProfileDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public void RemoveFeaturesFromListAndProfiles(ICollection<Guid> obsoleteFeatureGuids)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    // First remove from all Profiles
                    foreach (Guid featureGuid in obsoleteFeatureGuids)
                    {
                        // Profile entries for the obsolete features are removed and saved first,
                        // so no entry still points at a feature when its list row is deleted
                        // below.
                        ctx.FeatureProfileEntries.RemoveRange(
                            ctx.FeatureProfileEntries.Where(x => x.FeatureID == featureGuid));
                    }
                    ctx.SaveChanges();

                    // Remove from database List
                    foreach (Guid featureGuid in obsoleteFeatureGuids)
                    {
                        ctx.FeatureList.RemoveRange(
                            ctx.FeatureList.Where(x => x.FeatureID == featureGuid));
                    }
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public List<FeatureProfile> GetAllFeatureProfiles()
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    // Include loads the entries eagerly, so each profile's FeatureProfileEntries
                    // is already filled when the context is disposed on return.
                    return ctx.FeatureProfiles.Include(x => x.FeatureProfileEntries).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public List<FeatureProfileUsage> GetFeatureProfileUsage()
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    return ctx.FeatureProfileUsages.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match decides: staying on the current
        /// profile, the profile named Deactivated, the profile named Empty, a profile with no usage
        /// row or global id, and last the licence count. Both name tests ignore case.
        /// </summary>
        public bool CanAssignUserOnFeatureProfile(int userId, int featureProfileId,
            Dictionary<Guid, int> licensedMap, bool isServiceUser)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    // Allow all users to remain on the same Profile
                    if (ctx.Users.Any(x => (x.UserID == userId) && (x.FeatureProfileID == featureProfileId)))
                    {
                        return true;
                    }

                    // Loaded before the name checks but only used for the licence test further
                    // down; it holds the profile's global id and current user count.
                    FeatureProfileUsage featureProfileUsage = ctx.FeatureProfileUsages.FirstOrDefault(x => x.FeatureProfileID == featureProfileId);

                    // Always allow to deactivate a user
                    if (ctx.FeatureProfiles.Any(x => (x.FeatureProfileID == featureProfileId) && x.Name.Equals("Deactivated", StringComparison.OrdinalIgnoreCase)))
                    {
                        return true;
                    }

                    // Check if the user is a service user
                    if (ctx.FeatureProfiles.Any(x => (x.FeatureProfileID == featureProfileId) && x.Name.Equals("Empty", StringComparison.OrdinalIgnoreCase)))
                    {
                        // For the Empty profile a true isServiceUser flag is enough; otherwise the
                        // answer comes from UserDataAdapter.IsServiceUserUser for this user,
                        // within the same context.
                        return isServiceUser ? true : UserDataAdapter.IsServiceUserUser(ctx, userId);
                    }

                    // Always allow to use not existing Profiles, Profiles without a global ID or
                    // profiles that are no longer used but still existing in the database
                    if ((featureProfileUsage == null) ||
                        (featureProfileUsage.GlobalId == null) ||
                        (featureProfileUsage.GlobalId == Guid.Empty))
                    {
                        return true;
                    }

                    if (licensedMap.TryGetValue(featureProfileUsage.GlobalId.Value, out int licenses))
                    {
                        // At least one licence must remain free: with 5 licences and a UserCount
                        // of 5 the result is false, and with 4 it is true.
                        return (licenses - featureProfileUsage.UserCount) > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }

            // Reached when the profile's global id has no entry in licensedMap, so the request is
            // refused.
            return false;
        }

        public List<int> GetUsersWithFeatureProfile(int featureProfileId)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    return ctx.Users.Where(x => x.FeatureProfileID == featureProfileId).Select(x => x.UserID).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public bool AssignUsersToFeatureProfile(int featureProfileId, List<int> userIds, int amountLicensed, Action<ChangeInfo> onChange)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    var changes = new List<ChangeInfo>();

                    // Current members are merged with the requested ids and duplicates dropped, so
                    // the limit counts the profile's whole membership. For example, 3 requested
                    // ids plus 4 existing members, one of them shared, give 6, which is refused if
                    // amountLicensed is 5.
                    var oldUserIds = ctx.Users.Where(x => x.FeatureProfileID == featureProfileId).Select(x => x.UserID).ToList();
                    userIds.AddRange(oldUserIds);
                    userIds = userIds.Distinct().ToList();

                    if (userIds.Count > amountLicensed)
                    {
                        return false;
                    }

                    foreach (int userId in userIds)
                    {
                        User user = ctx.Users.FirstOrDefault(x => x.UserID == userId);
                        // Unknown ids and users already on this profile produce no change record
                        // and no update.
                        if ((user != null) && (user.FeatureProfileID != featureProfileId))
                        {
                            changes.Add(new ChangeInfo
                            {
                                ItemAttributeName = "FeatureProfile",
                                OldValue = ctx.FeatureProfiles.Where(x => x.FeatureProfileID == user.FeatureProfileID)
                                    .Select(x => x.DisplayName).FirstOrDefault(),
                                NewValue = ctx.FeatureProfiles.Where(x => x.FeatureProfileID == featureProfileId)
                                    .Select(x => x.DisplayName).FirstOrDefault(),
                                ItemName = user.Name,
                                ItemId = user.UserID,
                                Type = KindOfChange.Modified
                            });

                            user.FeatureProfileID = featureProfileId;
                        }
                    }
                    ctx.SaveChanges();

                    // onChange runs only after SaveChanges has succeeded, once for each user that
                    // was actually moved.
                    changes.ForEach(onChange);

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public Guid? GetGlobalId(int featureProfileId)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    // Null when no profile has this id or when its GlobalId is null.
                    return ctx.FeatureProfiles.Where(x => x.FeatureProfileID == featureProfileId).Select(x => x.GlobalId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public int GetGlobalId(Guid globalId)
        {
            try
            {
                using (var ctx = CreateContext())
                {
                    // Maps a global id back to the local FeatureProfileID; the result is 0 when no
                    // profile carries that global id.
                    return ctx.FeatureProfiles.Where(x => x.GlobalId == globalId).Select(x => x.FeatureProfileID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}

/*
 * Reads and changes which add-on features (by Guid) are assigned to which users (by int id), using
 * the UserAddOnFeatures set of a context from CreateContext. Each public method opens its own
 * context in a using block, so no state is shared between calls, and it rethrows whatever
 * HandleException returns for any exception. All methods that change assignments except
 * DeleteAddOnFeatureOnDefinedAmountOfUsers report each added or removed assignment through a
 * caller-supplied onChange callback. Each report is a ChangeInfo carrying the user's name and the
 * feature's localized name. AssignAddOnFeature also lets the caller refuse an assignment based on
 * how many users already hold the feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;
using IpPbx.Configuration.Controller.Model.Extensions;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class AddOnFeatureDataAdapter : Common.Controller
    {
        public AddOnFeatureDataAdapter()
            : base()
        {
        }

        public AddOnFeatureDataAdapter(string connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public List<Guid> GetAddOnFeatures(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns an empty list when the user has no assignments.
                    return context.UserAddOnFeatures.Where(x => x.UserId == userId).Select(x => x.FeatureId).ToList();
                }
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        /// <summary>
        /// Assigns one feature to one user if the tryAssignAddOnFeature callback allows it, and
        /// returns whether the assignment exists afterwards.
        /// </summary>
        public bool AssignAddOnFeature(int userId, Guid featureId, Func<Guid, int, bool> tryAssignAddOnFeature, Action<ChangeInfo> onChange)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // An existing assignment counts as success, so this returns true without
                    // consulting the callback or raising onChange.
                    if (context.UserAddOnFeatures.Any(x => x.UserId == userId && x.FeatureId == featureId))
                        return true;
                    // The callback gets the feature id and the number of users holding it now,
                    // e.g. (featureId, 3) when three users have it; a false answer stores nothing
                    // and returns false.
                    if (tryAssignAddOnFeature(featureId, context.UserAddOnFeatures.Count(x => x.FeatureId == featureId)))
                    {
                        context.UserAddOnFeatures.Add(new UserAddOnFeature() { UserId = userId, FeatureId = featureId });
                        var result = context.SaveChanges() > 0;
                        // onChange fires only when the row was actually saved; the user name is
                        // looked up afterwards and is null if no user row matches.
                        if (result) onChange(new ChangeInfo
                        {
                            ItemName = context.Users.Where(x => x.UserID == userId).Select(x => x.Name).FirstOrDefault(),
                            ItemAttributeName = string.Empty,
                            Type = KindOfChange.GeneralCreated,
                            NewValue = new SWConfigDataSharedLib.Config.Feature(featureId).NameLocalized,
                            OldValue = string.Empty
                        });
                        return result;
                    }
                    else return false;
                }
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        public int DeleteAddOnFeatures(int userId, List<Guid> featureIDs, Action<ChangeInfo> onChange)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // RemoveRange returns the entities it marked, and ToList keeps them so each
                    // can be reported after the save; an empty featureIDs list matches nothing, so
                    // 0 is returned.
                    var addOnFeatures = context.UserAddOnFeatures.RemoveRange(context.UserAddOnFeatures.Where(x => x.UserId == userId && featureIDs.Contains(x.FeatureId))).ToList();
                    var deletedRows = context.SaveChanges();
                    if (deletedRows > 0)
                    {
                        var userName = context.Users.Where(x => x.UserID == userId).Select(x => x.Name).FirstOrDefault();
                        // One Deleted notification per removed assignment, all sharing the single
                        // user name lookup.
                        addOnFeatures.ForEach(d => onChange(new ChangeInfo
                        {
                            ItemName = userName,
                            ItemAttributeName = string.Empty,
                            Type = KindOfChange.GeneralDeleted,
                            OldValue = new SWConfigDataSharedLib.Config.Feature(d.FeatureId).NameLocalized,
                            NewValue = string.Empty
                        }));
                    }
                    return deletedRows;
                }
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        /// <summary>
        /// Removes featureId from at most amount users and returns those users' info; no onChange
        /// is raised here.
        /// </summary>
        public List<UserInfo> DeleteAddOnFeatureOnDefinedAmountOfUsers(Guid featureId, int amount)
        {
            try
            {
                var users = new List<UserInfo>();
                using (var context = CreateContext())
                {
                    // Highest user ids lose the feature first: with holders 5, 9 and 12 and amount
                    // 2, users 12 and 9 are removed. ToList loads the rows before the loop removes
                    // them from the set.
                    foreach (var addOnFeature in context.UserAddOnFeatures.Where(x => x.FeatureId == featureId).OrderByDescending(x => x.UserId).Take(amount).ToList())
                    {
                        users.Add(context.Users.FirstOrDefault(y => y.UserID == addOnFeature.UserId).ToInfo());
                        context.UserAddOnFeatures.Remove(addOnFeature);
                    }
                    // All removals are written in this one save.
                    context.SaveChanges();
                    return users;
                }
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        public Dictionary<Guid, int> GetUserAddOnFeatureUsages()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts holders per feature; features that nobody holds do not appear in the
                    // dictionary.
                    return context.UserAddOnFeatures.GroupBy(x => x.FeatureId).Select(g => new { FeatureId = g.Key, Count = g.Count() }).ToDictionary(x => x.FeatureId, y => y.Count);
                }
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        public List<int> GetUsersWithAddOnFeature(Guid featureId)
        {
            try
            {
                using (var context = CreateContext())
                    return context.UserAddOnFeatures.Where(x => x.FeatureId == featureId).Select(x => x.UserId).ToList();
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        public List<UserAddOnFeature> GetUserAddOnFeatures(int userId)
        {
            try
            {
                // A userId of 0 returns the assignments of all users.
                using (var context = CreateContext())
                    return context.UserAddOnFeatures.Where(x => userId == 0 || x.UserId == userId).ToList();
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }

        /// <summary>
        /// Makes the holders of featureId exactly the users in userIds: holders not listed lose it
        /// and listed users without it gain it.
        /// </summary>
        public bool AssignFeatureToUsers(Guid featureId, List<int> userIds, Action<ChangeInfo> onChange)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var addOnFeatures = context.UserAddOnFeatures.Where(x => x.FeatureId == featureId).ToList();

                    var existingUserIds = addOnFeatures.Select(x => x.UserId).ToList();

                    var removedAddOnFeatures = addOnFeatures.Where(x => !userIds.Contains(x.UserId)).ToList();
                    // Example: holders {1, 2} and userIds {2, 3} give removed = user 1 and added =
                    // user 3, while user 2 is left alone.
                    var addedUserIds = userIds.Where(x => !existingUserIds.Contains(x)).ToList();

                    // When there is nothing to change, this counts as success without saving.
                    if (removedAddOnFeatures.Count == 0 && addedUserIds.Count == 0) return true;

                    foreach (var removedFeature in removedAddOnFeatures)
                    {
                        // Notifications are raised while the changes are only staged; they are
                        // written by the single SaveChanges at the end.
                        onChange(new ChangeInfo
                        {
                            ItemName = context.Users.Where(x => x.UserID == removedFeature.UserId).Select(x => x.Name).FirstOrDefault(),
                            ItemAttributeName = string.Empty,
                            Type = KindOfChange.GeneralDeleted, 
                            OldValue = new SWConfigDataSharedLib.Config.Feature(featureId).NameLocalized,
                            NewValue = string.Empty
                        });
                        context.UserAddOnFeatures.Remove(removedFeature);
                    }
                    foreach (var userId in addedUserIds)
                    {
                        context.UserAddOnFeatures.Add(new UserAddOnFeature() { UserId = userId, FeatureId = featureId });
                        onChange(new ChangeInfo
                        {
                            ItemName = context.Users.Where(x => x.UserID == userId).Select(x => x.Name).FirstOrDefault(),
                            ItemAttributeName = string.Empty,
                            Type = KindOfChange.GeneralCreated, 
                            NewValue = new SWConfigDataSharedLib.Config.Feature(featureId).NameLocalized,
                            OldValue = string.Empty
                        });
                    }
                    // Returns true when that save wrote at least one row.
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception exc)
            {
                throw HandleException(exc);
            }
        }
    }
}
